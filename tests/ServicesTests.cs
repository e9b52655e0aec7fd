/*
 * Tests the PlayerPrefs-backed services for fields, stables, machines, decorations and shop items.
 * Every test starts with PlayerPrefs.DeleteAll because all services share the engine's store, and
 * a value seeded by an earlier test would hide the JSON defaults. Each test reads an item, checks
 * the defaults and the seeded keys, saves new values for that item and for an id the JSON lacks,
 * then reads again. Keys are a GlobalData variable name followed by the id in decimal, so the key
 * for id 5 ends in "5".
 */
using System.Collections.Generic;
using Core.DataObject;
using Core.Logical;
using Core.Services;
using UnityEngine;
using Xunit;

/// <summary>
/// Each service seeds PlayerPrefs from its JSON on the first read, returns the saved values
/// afterwards, and saves only for ids the JSON lists.
/// </summary>
[Collection("engine")]
public class ServicesTests
{
    [Fact]
    public void FieldIsSeededFromJsonThenReadFromSaves()
    {
        PlayerPrefs.DeleteAll();
        FieldServices services = new FieldServices();

        // The first read both returns the JSON values and writes them to PlayerPrefs; the stored
        // "False" shows that flags are kept as text.
        Field first = services.getFieldById(5);
        Assert.Equal(5, first.IdField);
        Assert.Equal(0, first.IdStatusField);
        Assert.Equal(-1.5f, first.PosXField);
        Assert.Equal(-1f, first.PosYField);
        Assert.Equal(0, first.IdPlant);
        Assert.False(first.ActivePlant);
        Assert.Equal(-1.5f, PlayerPrefs.GetFloat(GlobalData.FieldVariables.posxfield + "5"));
        Assert.Equal("False", PlayerPrefs.GetString(GlobalData.FieldVariables.activeplant + "5"));

        services.SaveFieldActived(5, 2, 7, true);
        services.SaveFieldPosition(5, 3.25f, -0.5f);
        // Id 99 is not in the field JSON, so both saves must write nothing, as the HasKey checks
        // below confirm.
        services.SaveFieldActived(99, 2, 7, true);
        services.SaveFieldPosition(99, 3.25f, -0.5f);

        Field later = services.getFieldById(5);
        Assert.Equal(2, later.IdStatusField);
        Assert.Equal(7, later.IdPlant);
        Assert.True(later.ActivePlant);
        Assert.Equal(3.25f, later.PosXField);
        Assert.Equal(-0.5f, later.PosYField);
        Assert.False(PlayerPrefs.HasKey(GlobalData.FieldVariables.idplant + "99"));
        Assert.False(PlayerPrefs.HasKey(GlobalData.FieldVariables.posxfield + "99"));
    }

    [Fact]
    public void ActiveFieldsAreTheStartingOnesUnlessAFlagIsSaved()
    {
        PlayerPrefs.DeleteAll();
        FieldServices services = new FieldServices();

        // With nothing saved, the active ids are the starting ones, 0 to 3.
        Assert.Equal(new List<int> { 0, 1, 2, 3 }, services.getIdFieldActive());

        // A saved "False" removes id 1 and a saved "True" adds id 6, which is not among the
        // starting ones; the result stays in ascending order.
        PlayerPrefs.SetString(GlobalData.FieldVariables.activefield + "1", "False");
        PlayerPrefs.SetString(GlobalData.FieldVariables.activefield + "6", "True");

        Assert.Equal(new List<int> { 0, 2, 3, 6 }, services.getIdFieldActive());
    }

    [Fact]
    public void StableIsSeededFromJsonThenReadFromSaves()
    {
        PlayerPrefs.DeleteAll();
        StableServices services = new StableServices();

        Stable first = services.getStableByID(2);
        Assert.Equal(2, first.IdStable);
        Assert.False(first.ActiveStable);
        Assert.Equal(-3.75f, first.PosXStable);
        Assert.Equal(-4.5f, first.PosYStable);
        Assert.Equal(0, first.IdStatusStable);
        Assert.Equal(0, first.NumberPet);
        Assert.Equal("False", PlayerPrefs.GetString(GlobalData.StableVariables.activestable + "2"));

        // SaveStablePosition also sets the active flag. Ids 0 and 10 are missing from the stable
        // JSON, so their saves leave no keys.
        services.SaveStablePosition(2, true, 1.5f, 2.5f);
        services.SaveStableActived(2, 1, 3);
        services.SaveStablePosition(0, true, 1.5f, 2.5f);
        services.SaveStableActived(10, 1, 3);

        Stable later = services.getStableByID(2);
        Assert.True(later.ActiveStable);
        Assert.Equal(1.5f, later.PosXStable);
        Assert.Equal(2.5f, later.PosYStable);
        Assert.Equal(1, later.IdStatusStable);
        Assert.Equal(3, later.NumberPet);
        Assert.False(PlayerPrefs.HasKey(GlobalData.StableVariables.activestable + "0"));
        Assert.False(PlayerPrefs.HasKey(GlobalData.StableVariables.numberpet + "10"));
    }

    [Fact]
    public void MachineIsSeededFromJsonThenReadFromSaves()
    {
        PlayerPrefs.DeleteAll();
        MachineServices services = new MachineServices();

        Machine first = services.getMachineByID(2);
        Assert.Equal(2, first.IdMachine);
        Assert.False(first.ActiveMachine);
        Assert.Equal(-3f, first.PosXMachine);
        Assert.Equal(4f, first.PosYMachine);
        Assert.Equal(0, first.IdStatusMachine);
        Assert.Equal(0, first.IdFood);
        Assert.Equal(-3f, PlayerPrefs.GetFloat(GlobalData.MachineVariables.posxmachine + "2"));

        // As with stables, the position save carries the active flag, and both saves for the
        // unlisted id 11 are dropped.
        services.SaveMachinePosition(2, true, 0.5f, 1.5f);
        services.SaveMachineActived(2, 1, 4);
        services.SaveMachinePosition(11, true, 0.5f, 1.5f);
        services.SaveMachineActived(11, 1, 4);

        Machine later = services.getMachineByID(2);
        Assert.True(later.ActiveMachine);
        Assert.Equal(0.5f, later.PosXMachine);
        Assert.Equal(1.5f, later.PosYMachine);
        Assert.Equal(1, later.IdStatusMachine);
        Assert.Equal(4, later.IdFood);
        Assert.False(PlayerPrefs.HasKey(GlobalData.MachineVariables.activemachine + "11"));
        Assert.False(PlayerPrefs.HasKey(GlobalData.MachineVariables.idfood + "11"));
    }

    [Fact]
    public void DecorationIsSeededFromJsonThenReadFromSaves()
    {
        PlayerPrefs.DeleteAll();
        DecorationServices services = new DecorationServices();

        Decoration first = services.getDecorationByID(3);
        Assert.Equal(3, first.IdDecoration);
        Assert.False(first.ActiveDecoration);
        Assert.Equal(-2f, first.PosXDecoration);
        Assert.Equal(5f, first.PosYDecoration);
        Assert.Equal(5f, PlayerPrefs.GetFloat(GlobalData.DecorationVariables.posydecoration + "3"));

        // The position save also sets the active flag; id 11 is unlisted, so its save writes
        // nothing.
        services.SaveDecorationPosition(3, true, -1.5f, 2f);
        services.SaveDecorationPosition(11, true, -1.5f, 2f);

        Decoration later = services.getDecorationByID(3);
        Assert.True(later.ActiveDecoration);
        Assert.Equal(-1.5f, later.PosXDecoration);
        Assert.Equal(2f, later.PosYDecoration);
        Assert.False(PlayerPrefs.HasKey(GlobalData.DecorationVariables.activedecoration + "11"));
    }

    /// <summary>
    /// Price and unlock level always come from the JSON; the counts are seeded once and saved.
    /// </summary>
    [Fact]
    public void ShopItemCountsAreSeededFromJsonThenReadFromSaves()
    {
        PlayerPrefs.DeleteAll();
        ItemShopServices services = new ItemShopServices();

        // Id 10 starts with count 0 and the JSON maximum of 5, and the first read seeds that
        // maximum into PlayerPrefs.
        ItemShop first = services.getItemShopById(10);
        Assert.Equal(10, first.IdItemShop);
        Assert.Equal(100, first.PriceItemShop);
        Assert.Equal(2, first.LevelOpenItemShop);
        Assert.Equal(0, first.NumberItemShop);
        Assert.Equal(5, first.NumberMaxItemShop);
        Assert.Equal(5, PlayerPrefs.GetInt(GlobalData.ItemShopVariables.numbermaxitemshop + "10"));

        // The arguments are the id, the count and the maximum. Id 41 is unlisted, so its save
        // leaves no count key.
        services.SaveItemShopActive(10, 3, 5);
        services.SaveItemShopActive(41, 3, 5);

        ItemShop later = services.getItemShopById(10);
        Assert.Equal(3, later.NumberItemShop);
        Assert.Equal(5, later.NumberMaxItemShop);
        Assert.Equal(100, later.PriceItemShop);
        Assert.False(PlayerPrefs.HasKey(GlobalData.ItemShopVariables.numberitemshop + "41"));
    }
}
