/*
 * Exercises the farm's shop, placement, menus and drag tools through a scripted driver. Each test
 * seeds saved values with Game.Start, feeds pointer and UI steps to Game.Run, then checks scene
 * objects, the coin counter and PlayerPrefs. Game.Restart reloads the scene from what was saved,
 * so a value checked after it proves it persisted. The small helpers turn scene paths into the
 * active flag, position, root presence or last sound being checked.
 */
using System.Linq;
using BitBenderGames;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The collection puts every test in one xUnit group so they never run in parallel, since they
/// share static state such as CoinManager.Instance, PlayerPrefs and
/// MobileTouchCamera.checkCamFollow.
/// </summary>
[Collection("engine")]
public class FarmJobsTests
{
    /// <summary>
    /// Pen id 1 sits under Slot1, so the shop's Item1 and the saved keys ending in 1 all refer to
    /// this object.
    /// </summary>
    const string Pen = "StableManager/Slot1/Pen1(Clone)";
    const string Crop = "FieldManager/Field1/CropMenu/PopupCrop";

    /// <summary>
    /// A level-2 save with pen 1 already built at (6, -2), one pen and two animals bought, and two
    /// pets living in it; several tests start from here.
    /// </summary>
    static readonly (string, object)[] OwnedPen =
    {
        ("LevelManagernumberLevel", 2), ("activestable1", "True"), ("posxstable1", 6f), ("posystable1", -2f),
        ("numberitemshop1", 1), ("numberpet1", 2), ("numberitemshop10", 2)
    };

    /// <summary>
    /// Only scene roots are searched, so spawned clones like Ghost, Seed or FeedX are expected at
    /// the top level, not under a parent.
    /// </summary>
    static bool Has(string root)
    {
        return Driver.Roots.Any(r => r.name == root);
    }

    /// <summary>
    /// activeSelf reads the object's own flag, so a child can count as active while a parent is
    /// hidden.
    /// </summary>
    static bool Active(string path)
    {
        return Game.Find(path).activeSelf;
    }

    /// <summary>
    /// Casting to Vector2 drops z, so positions compare by x and y only.
    /// </summary>
    static Vector2 At(string path)
    {
        return Game.Find(path).transform.position;
    }

    /// <summary>
    /// Yields null when the source has played nothing yet, so an assertion fails with a clear
    /// mismatch rather than an exception.
    /// </summary>
    static string Played(string source)
    {
        return Game.Find("ControllerSound/" + source).GetComponent<AudioSource>().lastPlayed?.name;
    }

    [Fact]
    public void DraggedPenIsPaidPlacedSavedAndBackAfterRestart()
    {
        // Default coins are 5000 here; the pen costs 300, which gives the 4700 checked below.
        Game.Start(("LevelManagernumberLevel", 2));
        // While dragging, the ghost follows the pointer and the shop closes so the map is visible.
        Game.Run("wait 1", "ui Canvas/BtnShop BtnShop", "release", "ui Canvas/Shop/Item1 DragX", "move 5 -2");
        Assert.Equal(new Vector2(5, -2), At("Ghost(Clone)"));
        Assert.False(Active("Canvas/Shop"));
        Game.Run("move 6 -2", "release", "wait 0.2");

        // The release point becomes the pen's position, and its id is 1 because it came from
        // Item1.
        Assert.Equal(new Vector2(6, -2), At(Pen));
        Assert.Equal(1, Game.Find(Pen).GetComponent<StableController>().idStable);
        Assert.Equal("4700", Game.Text("Canvas/TxtCoin"));
        // The counter reads owned/limit; at level 2 one pen fills the limit.
        Assert.Equal("(1/1)", Game.Text("Canvas/Shop/Item1/TxtNumber"));
        Assert.Equal(1, PlayerPrefs.GetInt("numberitemshop1"));
        Assert.Equal("True", PlayerPrefs.GetString("activestable1"));
        Assert.False(Has("Ghost(Clone)"));
        // Camera touch control must be switched back on after the drag, or the map could no longer
        // be panned.
        Assert.True(Game.Find("Main Camera").GetComponent<TouchInputController>().enabled);

        Game.Restart();
        Assert.Equal(new Vector2(6, -2), At(Pen));
        Assert.Equal("4700", Game.Text("Canvas/TxtCoin"));
    }

    /// <summary>
    /// Rows: no move, a move then a flick onto Home, and a drop at (-7, -1.8) all leave the field
    /// unbought; 299 coins is one short of the 300 price, 300 is exact and buys, and an
    /// already-owned pen is refused because the level-2 limit is one.
    /// </summary>
    [Theory]
    [InlineData(0, "", false, 5000, 0, false)]
    [InlineData(0, "move 6 -2", true, 5000, 0, false)]
    [InlineData(0, "move -7 -1.8", false, 5000, 0, false)]
    [InlineData(1, "move 6 -2", false, 299, 0, false)]
    [InlineData(1, "move 6 -2", false, 300, 0, true)]
    [InlineData(1, "move 6 -2", false, 5000, 1, false)]
    public void DropIsBoughtOnlyWhenMovedFreePaidAndNotFull(int id, string move, bool flickOntoHome, int coins, int owned, bool bought)
    {
        Game.Start(("LevelManagernumberLevel", 2), ("CoinManagernumberCoin", coins), ("numberitemshop" + id, owned));
        Game.Run("wait 1", "ui Canvas/BtnShop BtnShop", "release", "ui Canvas/Shop/Item" + id + " DragX", move);
        // The pointer is moved straight onto Home's screen position, skipping scripted steps, to
        // check that a drop there is cancelled.
        if (flickOntoHome)
        {
            Driver.PointerMove(Driver.WorldToScreen(At("Home")));
        }
        Game.Run("release", "wait 0.2");

        // FieldManager already holds four fields, and the stable slot starts empty, so a purchase
        // adds exactly one child to either base.
        var parent = id == 0 ? "FieldManager" : "StableManager/Slot1";
        Assert.Equal((id == 0 ? 4 : 0) + (bought ? 1 : 0), Game.Find(parent).transform.childCount);
        Assert.Equal(bought ? coins - 300 : coins, CoinManager.Instance.numberCoin);
        Assert.Equal(owned + (bought ? 1 : 0), PlayerPrefs.GetInt("numberitemshop" + id));
        Assert.False(Has("Ghost(Clone)"));
        // Whatever the outcome, the item's drag flag must be cleared so the next drag can spawn a
        // new ghost.
        Assert.False(Game.Find("Canvas/Shop/Item" + id).GetComponent<ItemShopController>().checkInstance);
        Assert.True(Game.Find("Main Camera").GetComponent<TouchInputController>().enabled);
    }

    /// <summary>
    /// Rows show how the shop index maps: 0 is a new field taking id 4, 1-9 are pens with id equal
    /// to the index in the same slot, 19-29 are machines with id index minus 19, and 30-40 are
    /// decorations with id index minus 30 placed in slot id plus 1; for example item 29 gives
    /// machine 10 in Slot10.
    /// </summary>
    [Theory]
    [InlineData(0, "FieldManager/FieldNew(Clone)", 4, "posxfield4")]
    [InlineData(9, "StableManager/Slot9/Pen9(Clone)", 9, "posxstable9")]
    [InlineData(19, "MachineManager/Slot0/Machine0(Clone)", 0, "posxmachine0")]
    [InlineData(29, "MachineManager/Slot10/Machine10(Clone)", 10, "posxmachine10")]
    [InlineData(30, "Decorations/Slot1/Decoration0(Clone)", 0, "posxdecoration0")]
    [InlineData(40, "Decorations/Slot11/Decoration10(Clone)", 10, "posxdecoration10")]
    public void ItemIdGivesParentAndId(int item, string path, int id, string savedX)
    {
        // Level 50 unlocks every tested item, so only the index decides the result.
        Game.Start(("LevelManagernumberLevel", 50));
        Game.Run("wait 1", "ui Canvas/BtnShop BtnShop", "release", "ui Canvas/Shop/Item" + item + " DragX", "move 6 -2", "release");

        var placed = Game.Find(path);
        // The controller type is picked by the same index ranges, so each row reads the id field
        // of the type it placed.
        int placedId = item == 0 ? placed.GetComponent<FieldController>().idField
            : item < 10 ? placed.GetComponent<StableController>().idStable
            : item < 30 ? placed.GetComponent<MachineController>().idMachine
            : placed.GetComponent<DecorationController>().idDecoration;
        Assert.Equal(id, placedId);
        // The saved x key uses the id, not the shop index, as in posxmachine10 for item 29.
        Assert.Equal(6f, PlayerPrefs.GetFloat(savedX));
    }

    [Fact]
    public void ClickedAnimalGoesIntoItsPenAndTutorialMovesOn()
    {
        // Starting at tutorial step 7 lets the test check that this purchase advances it.
        Game.Start(OwnedPen.Append(("tutorialManageridStep", 7)).ToArray());
        Game.Run("wait 1", "ui Canvas/BtnShop BtnShop", "release", "ui Canvas/Shop/Item10 ClickX 1", "release");

        // Two pets were living in the pen, so the third pet object appears and the fourth stays
        // hidden.
        Assert.True(Active(Pen + "/Pet3"));
        Assert.False(Active(Pen + "/Pet4"));
        // An animal costs 100, so 5000 becomes 4900, and the counter goes from 2 to 3 of a limit
        // of 5.
        Assert.Equal("4900", Game.Text("Canvas/TxtCoin"));
        Assert.Equal("(3/5)", Game.Text("Canvas/Shop/Item10/TxtNumber"));
        Assert.Equal(3, PlayerPrefs.GetInt("numberitemshop10"));
        Assert.Equal(3, PlayerPrefs.GetInt("numberpet1"));
        Assert.Equal(8, PlayerPrefs.GetInt("tutorialManageridStep"));
        Assert.False(Active("Canvas/Shop"));
    }

    /// <summary>
    /// Rows: without an owned pen nothing is bought; 99 coins is one short of 100, 100 buys, and
    /// five pets already fill the pen.
    /// </summary>
    [Theory]
    [InlineData(false, 5000, 0, false)]
    [InlineData(true, 99, 0, false)]
    [InlineData(true, 100, 0, true)]
    [InlineData(true, 5000, 5, false)]
    public void AnimalNeedsOwnedPenCoinsAndRoom(bool penOwned, int coins, int pets, bool bought)
    {
        Game.Start(("LevelManagernumberLevel", 2), ("activestable1", penOwned ? "True" : "False"), ("numberitemshop1", penOwned ? 1 : 0),
            ("numberitemshop10", pets), ("numberpet1", pets), ("CoinManagernumberCoin", coins), ("tutorialManageridStep", 9));
        Game.Run("wait 1", "ui Canvas/BtnShop BtnShop", "release", "ui Canvas/Shop/Item10 ClickX 1", "release");

        Assert.Equal(bought ? coins - 100 : coins, CoinManager.Instance.numberCoin);
        Assert.Equal(pets + (bought ? 1 : 0), PlayerPrefs.GetInt("numberitemshop10"));
        Assert.Equal(pets + (bought ? 1 : 0), PlayerPrefs.GetInt("numberpet1"));
        // At step 9 a purchase leaves the tutorial step alone, unlike step 7 above.
        Assert.Equal(9, PlayerPrefs.GetInt("tutorialManageridStep"));
    }

    [Fact]
    public void SavedPensAndMachinesComeBackWithStatusFoodAndPets()
    {
        // Only pen 3 and machine 4 are saved, so loading must place them in their own slots with
        // their saved status, pet count and food.
        Game.Start(("activestable3", "True"), ("posxstable3", 7f), ("posystable3", -2.5f), ("idstatusstable3", 2),
            ("numberpet3", 4), ("activemachine4", "True"), ("posxmachine4", 5f), ("posymachine4", -1.5f),
            ("idstatusmachine4", 1), ("idfood4", 6));

        var pen = Game.Find("StableManager/Slot3/Pen3(Clone)");
        var stable = pen.GetComponent<StableController>();
        Assert.Equal(new Vector2(7, -2.5f), (Vector2)pen.transform.position);
        Assert.Equal((3, 2, 4), (stable.idStable, stable.idStatusStable, stable.numberPet));
        // Four saved pets show Pet4 but not Pet5, so pet objects are turned on up to the saved
        // count.
        Assert.True(Active("StableManager/Slot3/Pen3(Clone)/Pet4"));
        Assert.False(Active("StableManager/Slot3/Pen3(Clone)/Pet5"));
        var machine = Game.Find("MachineManager/Slot4/Machine4(Clone)").GetComponent<MachineController>();
        Assert.Equal(new Vector2(5, -1.5f), (Vector2)machine.transform.position);
        Assert.Equal((4, 1, 6), (machine.idMachine, machine.idStatusMachine, machine.idFood));
        // Empty unsaved slots prove nothing is spawned for ids without a save.
        Assert.Equal(0, Game.Find("StableManager/Slot1").transform.childCount);
        Assert.Equal(0, Game.Find("MachineManager/Slot0").transform.childCount);
    }

    [Fact]
    public void TappedPenOpensMenuAndFeedFollowsThePointer()
    {
        Game.Start(OwnedPen);
        Game.Run("wait 1", "tap " + Pen);
        Assert.True(Active(Pen + "/PopupUI"));
        // A tap plays a sound on each of two sources.
        Assert.Equal("sound1_5", Played("Source1"));
        Assert.Equal("sound2_6", Played("Source2"));

        // The wait lets the popup finish opening before its drag button is used.
        Game.Run("wait 0.6", "ui " + Pen + "/PopupUI DragX 3", "move 2 2");
        // The drag index picks the feed sprite, so index 3 gives feed_3, and the feed tracks the
        // pointer.
        Assert.Equal("feed_3", Game.Find("FeedX(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new Vector2(2, 2), At("FeedX(Clone)"));
        Game.Run("wait 0.1");
        // The popup hides shortly after the drag begins and the feed is removed on release.
        Assert.False(Active(Pen + "/PopupUI"));
        Game.Run("release");
        Assert.False(Has("FeedX(Clone)"));

        Game.Run("tap " + Pen, "ui " + Pen + "/PopupUI DragY 4", "move 1 1");
        Assert.Equal("feed_4", Game.Find("FeedY(Clone)").GetComponent<SpriteRenderer>().sprite.name);
        Game.Run("release", "tap " + Pen, "ui " + Pen + "/PopupUI BtnMove", "release");
        Assert.False(Active(Pen + "/PopupUI"));
        // The move button closes the menu and puts the pen in move mode, which the next test uses.
        Assert.True(Game.Find(Pen).GetComponent<MoveController>().onMove);
    }

    [Fact]
    public void MovedPenAndFieldAreSavedAndABlockedDropGoesBack()
    {
        Game.Start(OwnedPen);
        Game.Run("wait 1", "tap " + Pen, "wait 0.6", "ui " + Pen + "/PopupUI BtnMove", "release");
        // In move mode, pressing on the pen and holding starts the drag, and PopupMove shows while
        // dragging.
        Game.Run("press 6 -2", "wait 0.2", "move 7 -4");
        Assert.True(Active(Pen + "/PopupMove"));
        Game.Run("release", "wait 0.2");
        Assert.Equal(new Vector2(7, -4), At(Pen));
        // Release saves the new x and y and leaves move mode.
        Assert.Equal((7f, -4f), (PlayerPrefs.GetFloat("posxstable1"), PlayerPrefs.GetFloat("posystable1")));
        Assert.False(Game.Find(Pen).GetComponent<MoveController>().onMove);

        // Fields need no menu: a 0.4 s hold on Field0 at (-8, -1) is enough to drag it to (5, -1).
        Game.Run("press -8 -1", "wait 0.4", "move 5 -1", "release", "wait 0.2");
        Assert.Equal(new Vector2(5, -1), At("FieldManager/Field0"));
        Assert.Equal((5f, -1f), (PlayerPrefs.GetFloat("posxfield0"), PlayerPrefs.GetFloat("posyfield0")));

        // A drop near Field1 at (-6, -1) is refused, so the field returns to (5, -1) and the saved
        // x is unchanged.
        Game.Run("press 5 -1", "wait 0.4", "move -6.5 -1.2", "wait 0.1", "release", "wait 0.2");
        Assert.Equal(new Vector2(5, -1), At("FieldManager/Field0"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("posxfield0"));

        Game.Restart();
        Assert.Equal(new Vector2(5, -1), At("FieldManager/Field0"));
        Assert.Equal(new Vector2(-6, -1), At("FieldManager/Field1"));
    }

    [Fact]
    public void TappedMachineOpensItsMenuAndItsMoveButtonMovesIt()
    {
        const string machine = "MachineManager/Slot0/Machine0(Clone)";
        Game.Start(("activemachine0", "True"), ("posxmachine0", 4f), ("posymachine0", -3f));
        Game.Run("wait 1", "tap " + machine, "wait 0.6");
        Assert.True(Active(machine + "/PopupUI"));
        // Tapping a machine centres the camera on it, keeping z at -10.
        Assert.Equal(new Vector3(4, -3, -10), Game.Find("Main Camera").transform.position);
        // A press elsewhere closes the machine's popup.
        Game.Run("press 0 -6", "release");
        Assert.False(Active(machine + "/PopupUI"));

        Game.Run("tap " + machine, "ui " + machine + "/PopupUI BtnMove", "release", "press 4 -3", "wait 0.2", "move 6 -2", "release");
        Assert.False(Active(machine + "/PopupUI"));
        Assert.Equal((6f, -2f), (PlayerPrefs.GetFloat("posxmachine0"), PlayerPrefs.GetFloat("posymachine0")));
        Game.Restart();
        Assert.Equal(new Vector2(6, -2), At(machine));
    }

    [Fact]
    public void TappedFieldOpensItsCropMenuAndABoughtFieldsSeedClearsItsOwnFlag()
    {
        const string field = "FieldManager/FieldNew(Clone)";
        Game.Start(("LevelManagernumberLevel", 2));
        Game.Run("wait 1", "ui Canvas/BtnShop BtnShop", "release", "ui Canvas/Shop/Item0 DragX", "move 6 -2", "release", "wait 0.2");
        // The bought field's crop menu starts closed and only a tap opens it, hiding the level
        // dialog until the menu closes.
        Assert.False(Active(field + "/CropMenu"));
        Game.Run("tap " + field);
        Assert.True(Active(field + "/CropMenu"));
        Assert.False(Active("Canvas/DialogLevel"));
        Game.Run("press 0 -6", "release");
        Assert.False(Active(field + "/CropMenu"));
        Assert.True(Active("Canvas/DialogLevel"));

        // A seed drag on the newly bought field must leave no seed behind, clear that field's own
        // PopupCrop flag and close its menu.
        Game.Run("tap " + field, "press 5.5 -0.8", "wait 0.2", "ui " + field + "/CropMenu/PopupCrop DragX 5", "release", "wait 0.2");
        Assert.False(Has("Seed(Clone)"));
        Assert.False(Game.Find(field + "/CropMenu/PopupCrop").GetComponent<PopupCrop>().checkInstance);
        Assert.False(Active(field + "/CropMenu"));
    }

    [Fact]
    public void HoldTimesStartMovesAndSeeds()
    {
        Game.Start(OwnedPen);
        Game.Run("wait 1");
        var pen = Game.Find(Pen).GetComponent<MoveController>();
        // Without move mode, holding on a pen never starts a drag.
        Game.Run("press 6 -2", "wait 0.2", "release", "wait 0.5");
        Assert.False(pen.moving);
        Game.Run("ui " + Pen + "/PopupUI BtnMove", "release");
        // In move mode the hold threshold falls between 0.07 s and 0.14 s.
        Game.Run("press 6 -2", "wait 0.07");
        Assert.False(pen.moving);
        Game.Run("wait 0.07");
        Assert.True(pen.moving);
        Game.Run("release");

        var field = Game.Find("FieldManager/Field0").GetComponent<MoveController>();
        // A field starts dragging after a hold between 0.25 s and 0.35 s.
        Game.Run("press -8 -1", "wait 0.25");
        Assert.False(field.moving);
        Game.Run("wait 0.1");
        Assert.True(field.moving);
        // Moving the pointer before the hold time cancels the drag, so Field1 stays put.
        Game.Run("move -8 -1", "release", "press -6 -1", "move -5 -1", "wait 0.5");
        Assert.False(Game.Find("FieldManager/Field1").GetComponent<MoveController>().moving);
        Game.Run("release", "tap FieldManager/Field1");

        // A drag only 0.13 s after pressing spawns no seed; a later drag does, and a third drag
        // still leaves a single seed.
        Game.Run("press -6.5 0.2", "wait 0.13", "ui " + Crop + " DragX 5");
        Assert.False(Has("Seed(Clone)"));
        Game.Run("ui " + Crop + " DragX 5");
        Assert.True(Has("Seed(Clone)"));
        Game.Run("ui " + Crop + " DragX 6");
        Assert.Single(Driver.Roots, r => r.name == "Seed(Clone)");
    }

    /// <summary>
    /// Rows are 10 sorting steps per unit of height: dropping 12 units from 0.05 to -11.95 adds
    /// 120, from 279 to 399.
    /// </summary>
    [Theory]
    [InlineData(0.05f, 279)]
    [InlineData(-11.95f, 399)]
    [InlineData(11.85f, 161)]
    public void SortingOrderFallsWithHeight(float y, int order)
    {
        Game.Start(OwnedPen);
        var pen = Game.Find(Pen);
        pen.transform.position = new Vector3(6, y, 0);
        pen.GetComponent<MoveController>().setOrderLayer();

        Assert.Equal(order, pen.GetComponent<SpriteRenderer>().sortingOrder);
        // Children keep fixed offsets above the pen: shadow +1, pet +2, roof +3, and a field's
        // crop +5.
        Assert.Equal(order + 3, Game.Find(Pen + "/Roof").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(order + 2, Game.Find(Pen + "/Pet5").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(order + 1, Game.Find(Pen + "/Pet5/Shadow").GetComponent<SpriteRenderer>().sortingOrder);

        var field = Game.Find("FieldManager/Field0");
        field.transform.position = new Vector3(0, y, 0);
        field.GetComponent<MoveController>().setOrderLayer();
        Assert.Equal(order + 5, Game.Find("FieldManager/Field0/Crop").GetComponent<SpriteRenderer>().sortingOrder);

        // A height of 13 lies outside the rows' range, and the order is expected to stay as it
        // was.
        pen.transform.position = new Vector3(6, 13, 0);
        pen.GetComponent<MoveController>().setOrderLayer();
        Assert.Equal(order, pen.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void CropMenuSwitchesTabsAndHeldDragSpawnsSeed()
    {
        Game.Start();
        // BtnChange swaps Bar0 for Bar1, showing Tab3 and marking its button with the selected
        // icon.
        Game.Run("wait 1", "tap FieldManager/Field1", "ui " + Crop + " BtnChange");
        Assert.False(Active(Crop + "/Bar0"));
        Assert.True(Active(Crop + "/Bar1"));
        Assert.True(Active(Crop + "/Tab3"));
        Assert.Equal("tab_icon_1", Game.Find(Crop + "/BtnTab3").GetComponent<Image>().sprite.name);

        // Choosing tab 2 shows only Tab2 and swaps the selected icon from BtnTab3 to BtnTab2.
        Game.Run("ui " + Crop + " BtnTab 2");
        Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(0, 5).Select(i => Active(Crop + "/Tab" + i)));
        Assert.Equal("tab_icon_1", Game.Find(Crop + "/BtnTab2").GetComponent<Image>().sprite.name);
        Assert.Equal("tab_icon_0", Game.Find(Crop + "/BtnTab3").GetComponent<Image>().sprite.name);

        // Switching back shows Bar0 and Tab0 again.
        Game.Run("ui " + Crop + " BtnChange");
        Assert.True(Active(Crop + "/Bar0"));
        Assert.True(Active(Crop + "/Tab0"));
        Assert.False(Active(Crop + "/Tab2"));
        Game.Run("release");

        // The drag index picks the seed sprite, so index 5 gives harvest_5, and the seed follows
        // the pointer.
        Game.Run("press -6.5 0.2", "wait 0.2", "ui " + Crop + " DragX 5", "move 3 3");
        var seed = Game.Find("Seed(Clone)");
        Assert.Equal("harvest_5", seed.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new Vector2(3, 3), At("Seed(Clone)"));
        Game.Run("wait 0.1");
        Assert.False(Active("FieldManager/Field1/CropMenu"));
        Game.Run("release");
        Assert.False(Has("Seed(Clone)"));
        // Release removes the seed, clears the menu's drag flag and turns camera touch control
        // back on.
        Assert.False(Game.Find(Crop).GetComponent<PopupCrop>().checkInstance);
        Assert.True(Game.Find("Main Camera").GetComponent<TouchInputController>().enabled);
    }

    [Fact]
    public void ScytheSpawnsFollowsAndGoesOnRelease()
    {
        Game.Start();
        const string menu = "FieldManager/Field2/CropMenu/PopupSycther";
        // Dragging the scythe hides its menu at once and turns on camera following while the
        // scythe moves.
        Game.Run("wait 1", "tap FieldManager/Field2", "ui " + menu + " DragX", "move 3 3");
        Assert.False(Active(menu));
        Assert.Equal(new Vector2(3, 3), At("Sycther(Clone)"));
        Assert.True(MobileTouchCamera.checkCamFollow);

        // Release removes the scythe and clears both flags, so a later tap reopens the menu.
        Game.Run("release");
        Assert.False(Has("Sycther(Clone)"));
        Assert.False(Game.Find(menu).GetComponent<PopupSycther>().checkInstance);
        Assert.False(MobileTouchCamera.checkCamFollow);
        Game.Run("tap FieldManager/Field2");
        Assert.True(Active(menu));
    }
}
