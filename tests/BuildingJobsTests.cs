/*
 * Checks the town buildings through the StandIn harness: tree cutting, unlock levels, telling a
 * tap from a drag, the quest board and its delivery car, the garage's car shop and move mode, the
 * seaport's ships and orders, and the click animation cooldown. Small helpers read labels, saved
 * PlayerPrefs, sprites, animator triggers and the last sound. OpenQuest walks the board menus to
 * one quest and returns its required amount, parsed from the popup text, which later assertions
 * use to work out stock and bonus changes. Tests seed state with Game.Start pairs, act with
 * Game.Run commands and then check scene and saved values, often again after Game.Restart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class BuildingJobsTests
{
    static bool Active(string path)
    {
        return Game.Find(path).activeSelf;
    }

    /// <summary>
    /// Reads the text of a spawned effect clone. The default is EffectText, and the car shop passes
    /// EffectFullStore.
    /// </summary>
    static string Effect(string name = "EffectText")
    {
        return Game.Text(name + "(Clone)/Canvas/Text");
    }

    static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    static string Coins()
    {
        return Game.Text("Canvas/TxtCoin");
    }

    /// <summary>
    /// Works for both UI Images and world SpriteRenderers. An Image with no sprite gives null,
    /// while a SpriteRenderer is expected to have a sprite.
    /// </summary>
    static string Sprite(string path)
    {
        var image = Game.Find(path).GetComponent<Image>();
        return image != null ? image.sprite?.name : Game.Find(path).GetComponent<SpriteRenderer>().sprite.name;
    }

    static List<string> Triggers(string path)
    {
        return Game.Find(path).GetComponent<Animator>().triggers;
    }

    static string Played()
    {
        return Game.Find("ControllerSound/Source1").GetComponent<AudioSource>().lastPlayed?.name;
    }

    /// <summary>
    /// Uses the invariant culture so fractional coordinates such as 7.5 are written with a dot
    /// whatever the current culture is.
    /// </summary>
    static string At(string command, float x, float y)
    {
        return FormattableString.Invariant($"{command} {x} {y}");
    }

    /// <summary>
    /// Each step needs the one before it: tap the board, open the list, then open quest id. The
    /// quest popup is left open so its labels can be read.
    /// </summary>
    static int OpenQuest(int id)
    {
        Game.Run("tap NoteBroad", "ui NoteBroad/PopupUI BtnBroadNote", "release", $"ui NoteBroad/PopupNoteBroad/Quest{id} BtnDialogBroad {id}", "release");
        return Require();
    }

    /// <summary>
    /// Takes the number after the "Require: -" prefix, so "Require: -12" gives 12. Any other label
    /// layout makes int.Parse throw.
    /// </summary>
    static int Require()
    {
        return int.Parse(Game.Text("NoteBroad/PopupNoteQuest/Txt1").Substring("Require: -".Length));
    }

    static void Yes()
    {
        Game.Run("ui NoteBroad/PopupNoteQuest BtnYesDialogQuest", "release");
    }

    [Fact]
    public void TreeCutCostsFiftyGivesExpAndStaysGone()
    {
        // Level 2 makes trees usable. Tapping Tree0 shows the axe, and cutting costs 50 coins and
        // gives 1 exp toward the threshold of 100.
        Game.Start(("LevelManagernumberLevel", 2), ("LevelManagernumberExpUp", 100));
        Game.Run("tap Tree0");
        Assert.True(Active("Tree0/Axe"));
        Game.Run("tap Tree0/Axe", "wait 0.3");
        Assert.Equal("4950", Coins());
        Assert.Equal("(1/100)", Game.Text("Canvas/DialogLevel/TxtExp"));
        // The tree is shrinking 0.3 s after the cut and gone by 0.6 s. Game.Find throws
        // ArgumentException for a missing object.
        Assert.InRange(Game.Find("Tree0").transform.localScale.x, 0f, 0.9f);
        Game.Run("wait 0.3");
        Assert.Throws<ArgumentException>(() => Game.Find("Tree0"));

        // The removal is saved, so Tree0 stays gone after a reload while other trees remain.
        Game.Restart();
        Assert.Throws<ArgumentException>(() => Game.Find("Tree0"));
        Assert.True(Active("Tree1"));
    }

    [Fact]
    public void AxeHidesTwoSecondsAfterItShows()
    {
        Game.Start(("LevelManagernumberLevel", 2));
        // The axe is still up at 1.9 s and hidden by 2.1 s, and the tree itself is left in place.
        Game.Run("tap Tree1", "wait 1.9");
        Assert.True(Active("Tree1/Axe"));
        Game.Run("wait 0.2");
        Assert.False(Active("Tree1/Axe"));
        Assert.True(Active("Tree1"));
    }

    [Fact]
    public void TreeNeedsFiftyCoins()
    {
        // With 49 coins the cut fails with a message, and nothing is charged or saved under
        // treeController0.
        Game.Start(("LevelManagernumberLevel", 2), ("CoinManagernumberCoin", 49));
        Game.Run("tap Tree0", "tap Tree0/Axe");
        Assert.Equal("Not enough money!", Effect());
        Assert.Equal("49", Coins());
        Assert.Equal(0, Pref("treeController0"));

        // After AddCoin(0, 1) the cut spends exactly 50, leaving 0, and saves 1 for the tree.
        CoinManager.Instance.AddCoin(0, 1);
        Game.Run("tap Tree0/Axe");
        Assert.Equal("0", Coins());
        Assert.Equal(1, Pref("treeController0"));
    }

    [Theory]
    [InlineData("Tree0", 2, "Tree0/Axe", null, null, null)]
    [InlineData("NoteBroad", 7, "NoteBroad/PopupUI", "Unlock level 7", "Mở khóa cấp độ 7", "BtnBroadNote")]
    [InlineData("Gara", 18, "Gara/PopupUI", "Unlock level 18", "Mở khóa cấp độ 18", "ClickBtnShopCar")]
    [InlineData("Seaport", 38, "Seaport/PopupUI", "Unlock level 38!", "Cấp độ 38 mở khóa!", "BtnShipShop")]
    public void LockedBelowItsLevel(string building, int level, string opened, string english, string vietnamese, string menu)
    {
        // One level below the building's unlock, the tap opens nothing. Pressing a menu button on
        // the hidden PopupUI returns the harness's error text.
        Game.Start(("LevelManagernumberLevel", level - 1));
        Game.Run("tap " + building);
        Assert.False(Active(opened));
        if (menu != null)
        {
            Assert.Equal($"error: ui {opened} {menu}: PopupUI takes no press\n", Game.Run($"ui {opened} {menu}").ReplaceLineEndings("\n"));
        }
        // Trees show no lock message, while the other buildings name their unlock level.
        if (english == null)
        {
            Assert.Throws<ArgumentException>(() => Game.Find("EffectText(Clone)"));
        }
        else
        {
            Assert.Equal(english, Effect());
            // The same tap after restarting with a Vietnamese device shows the translated lock
            // message.
            Driver.Language = SystemLanguage.Vietnamese;
            Game.Restart();
            Game.Run("tap " + building);
            Assert.Equal(vietnamese, Effect());
        }

        // At exactly the unlock level the same tap opens the building.
        Game.Start(("LevelManagernumberLevel", level));
        Game.Run("tap " + building);
        Assert.True(Active(opened));
    }

    [Theory]
    [InlineData(4, 3, "NoteBroad/PopupUI")]
    [InlineData(6, 7.5f, "Gara/PopupUI")]
    [InlineData(-8, 6, "Seaport/PopupUI")]
    [InlineData(-10, 9, "Seaport/Ship0/PopupOrder")]
    [InlineData(-4, 3, null)]
    public void OnlyATapUnderFifteenPixelsOpens(float x, float y, string opened)
    {
        // Offsets are in pixels and are divided by 32 into world units. 15 along one axis cancels
        // the tap, but 14 on both axes, about 19.8 straight-line, still counts, so the limit is
        // not on straight-line distance.
        foreach (var (dx, dy, tap) in new[] { (15, 0, false), (0, 15, false), (14, 14, true) })
        {
            // Level 38 and a saved active ship0 make every building and ship0 respond. The point
            // (-4, 3) opens nothing and only checks the sound.
            Game.Start(("LevelManagernumberLevel", 38), ("activeseftship0", "true"));
            Game.Run(At("press", x, y), At("move", x + dx / 32f, y + dy / 32f), "release");
            Assert.Equal(tap ? "sound1_5" : null, Played());
            if (opened != null)
            {
                Assert.Equal(tap, Active(opened));
            }
        }
    }

    [Fact]
    public void QuestDeliveryTakesItemsPaysAndSendsCar()
    {
        // Level 8 opens quest 0, which asks for crop 4, and 20 seeds of it are enough for any
        // required amount.
        Game.Start(("LevelManagernumberLevel", 8), ("LevelManagernumberExpUp", 400), ("CropStoreManagernumberSeed4", 20));
        Game.Run("tap NoteBroad", "ui NoteBroad/PopupUI BtnInformations", "release");
        Assert.Equal("Questions Board", Game.Text("NoteBroad/PopupInfor/Txt0"));
        int n = OpenQuest(0);
        // Quest 0 pays 8 per required item, so an amount of 5 shows "Bonus: +40".
        Assert.Equal("Bonus: +" + 8 * n, Game.Text("NoteBroad/PopupNoteQuest/Txt2"));
        Yes();
        Game.Run("wait 0.4");
        // Delivery removes n seeds, adds 8·n coins and 5 exp, closes the quest popup and sends the
        // car out.
        Assert.Equal(20 - n, Pref("CropStoreManagernumberSeed4"));
        Assert.Equal((5000 + 8 * n).ToString(), Coins());
        Assert.Equal("(5/400)", Game.Text("Canvas/DialogLevel/TxtExp"));
        Assert.False(Active("NoteBroad/PopupNoteQuest"));
        Assert.Equal("car_blue_go", Sprite("Car"));
    }

    [Fact]
    public void QuestsUnlockByTheirLevels()
    {
        // These are the unlock levels of the 15 quests in order. One level below an entry shows
        // only the earlier quests, and at the entry that quest appears too. For example, level 12
        // shows quests 0-2.
        int[] unlock = { 7, 8, 12, 14, 17, 21, 22, 24, 27, 29, 31, 34, 37, 41, 44 };
        for (int q = 0; q < unlock.Length; q++)
        {
            foreach (int level in new[] { unlock[q] - 1, unlock[q] })
            {
                Game.Start(("LevelManagernumberLevel", level));
                Game.Run("tap NoteBroad", "ui NoteBroad/PopupUI BtnBroadNote", "release");
                int open = level == unlock[q] ? q + 1 : q;
                for (int i = 0; i < unlock.Length; i++)
                {
                    Assert.True(i < open == Active("NoteBroad/PopupNoteBroad/Quest" + i), $"level {level} quest {i}");
                }
            }
        }
    }

    [Fact]
    public void NoClosesAndReadyMarkersCompareEachQuestItemWithTheLastAmount()
    {
        // The item each quest asks for, as a crop id or a goods id. Quests 5 and 9 both ask for
        // goods 13.
        var items = new (bool crop, int id)[] { (true, 4), (true, 7), (true, 11), (true, 5), (true, 16), (false, 13), (false, 21),
            (false, 10), (false, 11), (false, 13), (false, 24), (false, 30), (false, 38), (false, 48), (false, 53) };
        for (int q = 0; q < items.Length; q++)
        {
            var (crop, id) = items[q];
            Action<int> add = crop ? v => CropStoreManager.Instance.AddStoreCrop(id, v) : v => GoodsStoreManager.Instance.AddStoreGoods(id, v);
            Game.Start(("LevelManagernumberLevel", 44));
            // Adds exactly the amount the quest asks for.
            add(OpenQuest(q));
            Game.Run("ui NoteBroad/PopupNoteQuest BtnNoDialogQuest", "release", "wait 0.4");
            Assert.False(Active("NoteBroad/PopupNoteQuest"));
            Game.Run("tap NoteBroad", "ui NoteBroad/PopupUI BtnBroadNote", "release");
            for (int j = 0; j < items.Length; j++)
            {
                // After No, Ready shows on every quest whose item matches this one, including the
                // shared goods 13, and on no other.
                Assert.True(items[j] == items[q] == Active($"NoteBroad/PopupNoteBroad/Quest{j}/Ready"), $"quest {q} marker {j}");
            }
            // One item below the required amount clears the marker again.
            add(-1);
            Game.Run("tap NoteBroad", "ui NoteBroad/PopupUI BtnBroadNote", "release");
            Assert.False(Active($"NoteBroad/PopupNoteBroad/Quest{q}/Ready"));
        }
    }

    [Fact]
    public void AmountIsOneToTwentyAndBonusTwiceBaseTimesAmount()
    {
        // These are the base bonus per quest. 450 openings, 30 per quest, should hit every amount
        // from 1 to 20. The bonus is 2·base·amount, so quest 2 asking for 3 shows 13·3·2 = 78.
        int[] bonus = { 4, 8, 13, 15, 18, 48, 26, 88, 118, 208, 300, 350, 400, 450, 500 };
        Game.Start(("LevelManagernumberLevel", 44));
        var seen = new HashSet<int>();
        for (int i = 0; i < 450; i++)
        {
            int q = i % 15;
            int n = OpenQuest(q);
            seen.Add(n);
            Assert.Equal("Bonus: +" + bonus[q] * n * 2, Game.Text("NoteBroad/PopupNoteQuest/Txt2"));
            Assert.Equal("quest_" + q, Sprite("NoteBroad/PopupNoteQuest/Icon"));
        }
        // The amounts seen must be exactly 1 to 20, with none outside that range.
        Assert.Equal(Enumerable.Range(1, 20), seen.OrderBy(n => n));
    }

    [Theory]
    [InlineData(0, true, 4, 4)]
    [InlineData(4, true, 16, 18)]
    [InlineData(5, false, 13, 48)]
    [InlineData(14, false, 53, 500)]
    public void YesNeedsTheAmountOfTheQuestItem(int quest, bool crop, int item, int bonus)
    {
        string key = crop ? "CropStoreManagernumberSeed" + item : "GoodsStoreManagernumberGoods" + item;
        Action<int> add = crop ? v => CropStoreManager.Instance.AddStoreCrop(item, v) : v => GoodsStoreManager.Instance.AddStoreGoods(item, v);
        Game.Start(("LevelManagernumberLevel", 44));
        int n = OpenQuest(quest);
        // One item short: Yes shows the message and leaves stock, coins, the open popup and the
        // parked car unchanged.
        add(n - 1);
        Yes();
        Assert.Equal("No enough condition..", Effect());
        Assert.Equal(n - 1, Pref(key));
        Assert.Equal("5000", Coins());
        Assert.True(Active("NoteBroad/PopupNoteQuest"));
        Assert.Equal("car_blue", Sprite("Car"));

        // With exactly n items the stock drops to 0 and the coins rise by bonus·n·2.
        add(1);
        Yes();
        Assert.Equal(0, Pref(key));
        Assert.Equal((5000 + bonus * n * 2).ToString(), Coins());
        Assert.Equal("car_blue_go", Sprite("Car"));
    }

    [Fact]
    public void CarIsBusyForThreeHundredSeconds()
    {
        // 60 seeds cover two deliveries of any amount up to 20 each.
        Game.Start(("LevelManagernumberLevel", 8), ("LevelManagernumberExpUp", 400), ("CropStoreManagernumberSeed4", 60));
        OpenQuest(0);
        Yes();
        // At 299 s the car is still away, so a second Yes fails with "Not Car!" and changes no
        // stock, coins or exp. Its triggers so far are go, back, go.
        Game.Run("wait 299");
        int n = OpenQuest(0);
        int seeds = Pref("CropStoreManagernumberSeed4");
        string coins = Coins();
        Yes();
        Assert.Equal("Not Car!", Effect());
        Assert.Equal(seeds, Pref("CropStoreManagernumberSeed4"));
        Assert.Equal(coins, Coins());
        Assert.Equal(5, Pref("LevelManagernumberExp"));
        Assert.True(Active("NoteBroad/PopupNoteQuest"));
        Assert.Equal(new[] { "go", "back", "go" }, Triggers("Car"));

        // By 300.5 s the car has gone idle, so the second delivery goes through, adds another 5
        // exp and starts a new trip.
        Game.Run("wait 1.5");
        Yes();
        Assert.Equal(seeds - n, Pref("CropStoreManagernumberSeed4"));
        Assert.Equal(10, Pref("LevelManagernumberExp"));
        Assert.Equal(new[] { "go", "back", "go", "idle", "go" }, Triggers("Car"));
    }

    [Fact]
    public void DeliveredQuestSendsTheCarOnAThreeHundredSecondTrip()
    {
        // A saved car type of 1 shows the red sprite, with a _go variant while it is driving.
        Game.Start(("LevelManagernumberLevel", 8), ("CropStoreManagernumberSeed4", 20), ("carcontrolleridType", 1));
        Assert.Equal("car_red", Sprite("Car"));
        OpenQuest(0);
        Yes();
        Assert.Equal("car_red_go", Sprite("Car"));
        // The trip lasts between 299.5 and 300.5 s: status 1 while driving, 0 once it is parked
        // again at (8, 0, 0).
        Game.Run("wait 299.5");
        Assert.Equal(1, Game.Find("Car").GetComponent<CarController>().idStatus);
        Game.Run("wait 1");
        Assert.Equal(0, Game.Find("Car").GetComponent<CarController>().idStatus);
        Assert.Equal("car_red", Sprite("Car"));
        Assert.Equal(new Vector3(8, 0, 0), Game.Find("Car").transform.position);
    }

    [Fact]
    public void CarTripFollowsItsRouteAndIgnoresNewTrips()
    {
        // RunCar is called directly, so no quest or stock is involved.
        Game.Start(("carcontrolleridType", 2));
        var car = Game.Find("Car").GetComponent<CarController>();
        car.RunCar(0);
        Assert.Equal("car_yellow_go", Sprite("Car"));
        // 15.5 s in, the car has reached (14, 0, 0) and shows its back sprite. A second RunCar
        // during the trip adds no trigger.
        Game.Run("wait 15.5");
        Assert.Equal(new Vector3(14, 0, 0), car.transform.position);
        Assert.Equal("car_yellow_back", Sprite("Car"));
        car.RunCar(0);
        Assert.Equal(new[] { "go", "back" }, Triggers("Car"));
        // At 265.5 s it is at y -2. At 285.5 s it is at x 8 and climbing, and at 300.5 s it is
        // parked at (8, 0, 0) with the idle trigger.
        Game.Run("wait 250");
        Assert.Equal(-2, car.transform.position.y);
        Game.Run("wait 20");
        Assert.Equal(8, car.transform.position.x);
        Assert.InRange(car.transform.position.y, -2f, -1.5f);
        Game.Run("wait 15");
        Assert.Equal(new Vector3(8, 0, 0), car.transform.position);
        Assert.Equal("car_yellow", Sprite("Car"));
        Assert.Equal(new[] { "go", "back", "go", "idle" }, Triggers("Car"));
    }

    [Fact]
    public void GarageSellsACarThatIsKeptAfterRestart()
    {
        // Level 18 opens the garage. Buying car 1 switches the town car to red and closes the
        // shop.
        Game.Start(("LevelManagernumberLevel", 18));
        Game.Run("tap Gara", "ui Gara/PopupUI ClickBtnInformations", "release");
        Assert.Equal("Gara", Game.Text("Gara/PopupInfor/Txt0"));
        Game.Run("tap Gara", "ui Gara/PopupUI ClickBtnShopCar", "release");
        Assert.False(Active("Gara/PopupInfor"));
        Assert.Equal("Buy", Game.Text("Gara/PopupShopCar/BtnBuy1/Txt"));
        Game.Run("ui Gara/PopupShopCar/BtnBuy1 ClickBtnBuy 1", "release");
        Assert.Equal("car_red", Sprite("Car"));
        Assert.False(Active("Gara/PopupShopCar"));

        // The bought car is saved, so it is still shown after a reload and its button reads
        // "Owned".
        Game.Restart();
        Assert.Equal("car_red", Sprite("Car"));
        Game.Run("tap Gara", "ui Gara/PopupUI ClickBtnShopCar", "release");
        Assert.Equal("Owned", Game.Text("Gara/PopupShopCar/BtnBuy1/Txt"));
    }

    [Fact]
    public void GarageMoveIsSavedAndRestored()
    {
        Game.Start(("LevelManagernumberLevel", 18));
        // Move mode lets a drag from the garage's spot at (6, 7.5) to (1, 7) place it there, and
        // the new x and y are saved.
        Game.Run("tap Gara", "wait 0.6", "ui Gara/PopupUI ClickBtnMove", "release", "press 6 7.5", "wait 0.2", "move 1 7", "release");
        Assert.Equal(1f, PlayerPrefs.GetFloat("GaraposX"));
        Assert.Equal(7f, PlayerPrefs.GetFloat("GaraposY"));

        Game.Restart();
        Assert.Equal(new Vector3(1, 7, 0), Game.Find("Gara").transform.position);
    }

    [Theory]
    [InlineData(27, 1, false, "Car Shop", "Buy", "Owned", "")]
    [InlineData(28, 2, false, "Car Shop", "Buy", "Buy", "Owned")]
    [InlineData(28, 0, true, "Cửa Hàng Ô tô", "Đã Sở Hữu", "Mua", "Mua")]
    public void CarShopLabelsFollowLevelAndOwnedCar(int level, int car, bool vietnamese, string title, string first, string second, string third)
    {
        // "Owned" marks the saved car type. Car 2's button, icon and sprite are enabled only from
        // level 28, and below that its label is empty.
        Game.Start(("LevelManagernumberLevel", level), ("carcontrolleridType", car));
        Driver.Language = vietnamese ? SystemLanguage.Vietnamese : SystemLanguage.English;
        Game.Restart();
        Game.Run("tap Gara", "ui Gara/PopupUI ClickBtnShopCar", "release");
        Assert.Equal(title, Game.Text("Gara/PopupShopCar/TxtName"));
        Assert.Equal(new[] { first, second, third }, new[] { 0, 1, 2 }.Select(i => Game.Text($"Gara/PopupShopCar/BtnBuy{i}/Txt")));
        Assert.Equal(level >= 28, Game.Find("Gara/PopupShopCar/BtnBuy2").GetComponent<Button>().enabled);
        Assert.Equal(level >= 28, Active("Gara/PopupShopCar/BtnBuy2/Icon"));
        Assert.Equal(level >= 28 ? "btn_buy_0" : "btn_buy_1", Sprite("Gara/PopupShopCar/BtnBuy2"));
    }

    [Theory]
    [InlineData(0, 1000, "car_blue")]
    [InlineData(1, 5000, "car_red")]
    [InlineData(2, 10000, "car_yellow")]
    public void CarNeedsItsPriceAndWarnsOnceAtATime(int car, int price, string sprite)
    {
        // Another car is owned first, so the car under test is not already marked Owned.
        int other = car == 0 ? 1 : 0;
        Game.Start(("LevelManagernumberLevel", 28), ("CoinManagernumberCoin", price - 1), ("carcontrolleridType", other));
        string buy = $"ui Gara/PopupShopCar/BtnBuy{car} ClickBtnBuy {car}";
        // One coin short, two presses show the warning only once and keep the owned car.
        Game.Run("tap Gara", "ui Gara/PopupUI ClickBtnShopCar", "release", buy, "release", buy, "release");
        Assert.Equal("Not Enough Money!!!", Effect("EffectFullStore"));
        Assert.Single(Driver.Roots, r => r.name == "EffectFullStore(Clone)");
        Assert.Equal(other, Pref("carcontrolleridType"));
        // A press 2 s later still leaves a single warning clone.
        Game.Run("wait 2", buy, "release");
        Assert.Single(Driver.Roots, r => r.name == "EffectFullStore(Clone)");

        // With exactly the price the car is bought, the type is saved and the coins drop to 0.
        CoinManager.Instance.AddCoin(0, 1);
        Game.Run(buy, "release");
        Assert.Equal(sprite, Sprite("Car"));
        Assert.Equal(car, Pref("carcontrolleridType"));
        Assert.Equal("0", Coins());
        Assert.Equal(0, Pref("CoinManagernumberCoin"));
    }

    [Fact]
    public void SeaportSellsAShipThatTakesAnOrder()
    {
        // Buying ship 0 costs the whole 5000 default coins, and the ship stays active after a
        // reload.
        Game.Start(("LevelManagernumberLevel", 38), ("GoodsStoreManagernumberGoods39", 10), ("GoodsStoreManagernumberGoods40", 10),
            ("GoodsStoreManagernumberGoods41", 10));
        Game.Run("tap Seaport", "ui Seaport/PopupUI BtnShipShop", "release", "ui Seaport/PopupShopShip/BtnBuy0 BtnBuy 0", "release");
        Assert.True(Active("Seaport/Ship0"));
        Assert.Equal("0", Coins());

        Game.Restart();
        Assert.True(Active("Seaport/Ship0"));
        Game.Run("tap Seaport/Ship0");
        Assert.Equal("Order", Game.Text("Seaport/Ship0/PopupOrder/TxtName"));
        // The order takes all 10 of goods 39-41, pays 500, closes the popup and starts the run
        // animation. A tap 1 s later does not reopen the order while the ship is out.
        Game.Run("ui Seaport/Ship0/PopupOrder BtnYesPopupOrder", "release");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { 39, 40, 41 }.Select(g => Pref("GoodsStoreManagernumberGoods" + g)));
        Assert.Equal("500", Coins());
        Assert.False(Active("Seaport/Ship0/PopupOrder"));
        Assert.Equal(new[] { "run" }, Triggers("Seaport/Ship0"));
        Game.Run("wait 1", "tap Seaport/Ship0");
        Assert.False(Active("Seaport/Ship0/PopupOrder"));
    }

    [Theory]
    [InlineData(0, 5000)]
    [InlineData(1, 10000)]
    [InlineData(2, 15000)]
    public void ShipCostsItsPriceOnce(int ship, int price)
    {
        // One coin short, the purchase fails and the ship stays hidden.
        Game.Start(("LevelManagernumberLevel", 38), ("CoinManagernumberCoin", price - 1));
        string buy = $"ui Seaport/PopupShopShip/BtnBuy{ship} BtnBuy {ship}";
        Game.Run("tap Seaport", "ui Seaport/PopupUI BtnShipShop", "release", buy, "release");
        Assert.Equal("Not enough money!", Effect());
        Assert.False(Active("Seaport/Ship" + ship));

        // Adding price + 1 makes the balance 2·price, so a purchase leaves exactly price. The
        // purchase is saved as the string "true".
        CoinManager.Instance.AddCoin(0, price + 1);
        Game.Run(buy, "release");
        Assert.True(Active("Seaport/Ship" + ship));
        Assert.Equal(price.ToString(), Coins());
        Assert.Equal("true", PlayerPrefs.GetString("activeseftship" + ship));
        // A second buy charges nothing, and the reopened shop shows "Owned" with its button
        // disabled.
        Game.Run(buy, "release", "tap Seaport", "ui Seaport/PopupUI BtnShipShop", "release");
        Assert.Equal(price.ToString(), Coins());
        Assert.Equal("Owned", Game.Text($"Seaport/PopupShopShip/BtnBuy{ship}/Txt"));
        Assert.False(Game.Find($"Seaport/PopupShopShip/BtnBuy{ship}").GetComponent<Button>().enabled);
    }

    [Theory]
    [InlineData(0, 39, 500, 80, "Frozen Pork: 10")]
    [InlineData(1, 42, 1000, 80, "Tea Box: 10")]
    [InlineData(2, 46, 1500, 140, "Dry Papaya: 10")]
    public void ShipOrderTakesTenOfEachPaysAndSailsItsRoute(int ship, int good, int reward, float seconds, string first)
    {
        string path = "Seaport/Ship" + ship;
        // The third good is one short, at 9, to test that the order checks all three goods.
        Game.Start(("LevelManagernumberLevel", 38), ("activeseftship" + ship, "true"), ("GoodsStoreManagernumberGoods" + good, 10),
            ("GoodsStoreManagernumberGoods" + (good + 1), 10), ("GoodsStoreManagernumberGoods" + (good + 2), 9));
        Game.Run("tap " + path);
        Assert.Equal(first, Game.Text(path + "/PopupOrder/TxtRequire0"));
        Assert.Equal("Bonus: " + reward, Game.Text(path + "/PopupOrder/TxtBonus"));
        // Each ship's order icons are numbered in groups of three, so ship 2's first icon is
        // ship_icon_6.
        Assert.Equal("ship_icon_" + 3 * ship, Sprite(path + "/PopupOrder/Icon0"));
        Game.Run("ui " + path + "/PopupOrder BtnYesPopupOrder", "release");
        // A shortfall in any good leaves the others untaken, as the first good still holds 10.
        Assert.Equal("Not enough raw!", Effect());
        Assert.Equal(10, Pref("GoodsStoreManagernumberGoods" + good));

        // With all three at 10 each, the order empties them, pays the reward, and the trip ends
        // between seconds - 0.5 and seconds + 0.5, back at listPos[0].
        GoodsStoreManager.Instance.AddStoreGoods(good + 2, 1);
        Game.Run("ui " + path + "/PopupOrder BtnYesPopupOrder", "release");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { good, good + 1, good + 2 }.Select(g => Pref("GoodsStoreManagernumberGoods" + g)));
        Assert.Equal((5000 + reward).ToString(), Coins());
        var controller = Game.Find(path).GetComponent<ShipController>();
        Game.Run(FormattableString.Invariant($"wait {seconds - 0.5f}"));
        Assert.Equal(1, controller.idStatusShip);
        Game.Run("wait 1");
        Assert.Equal(0, controller.idStatusShip);
        Assert.Equal(controller.listPos[0].position, controller.transform.position);
        Assert.Equal(new[] { "run", "idle" }, Triggers(path));
    }

    [Fact]
    public void ShipLeavesFromThePointItsRoutineJumpedTo()
    {
        Game.Start(("LevelManagernumberLevel", 38), ("activeseftship0", "true"), ("GoodsStoreManagernumberGoods39", 10),
            ("GoodsStoreManagernumberGoods40", 10), ("GoodsStoreManagernumberGoods41", 10));
        // 50 s after the order, ship 0 is within 0.1 of the point a quarter of the way from
        // listPos[2] toward listPos[0].
        Game.Run("tap Seaport/Ship0", "ui Seaport/Ship0/PopupOrder BtnYesPopupOrder", "release", "wait 50");
        var ship = Game.Find("Seaport/Ship0").GetComponent<ShipController>();
        Assert.InRange(Vector3.Distance(ship.listPos[2].position + (ship.listPos[0].position - ship.listPos[2].position) * 0.25f, ship.transform.position), 0, 0.1f);
    }

    [Fact]
    public void CraneTapAnimatesAndPlaysItsSound()
    {
        Game.Start();
        // A Crane tap fires its click trigger and plays sound1_5, like the other buildings.
        Game.Run("tap Crane");
        Assert.Equal(new[] { "click" }, Triggers("Crane"));
        Assert.Equal("sound1_5", Played());
    }

    [Theory]
    [InlineData("Crane")]
    [InlineData("NoteBroad")]
    [InlineData("Gara")]
    [InlineData("Seaport")]
    public void ClickAnimationPlaysOncePerSevenTenths(string building)
    {
        Game.Start();
        // A second tap straight away and a third at 0.4 s add no trigger. By 0.6 s a tap triggers
        // again, so the cooldown ends between those two times.
        Game.Run("tap " + building, "tap " + building, "wait 0.4", "tap " + building);
        Assert.Single(Triggers(building));
        Game.Run("wait 0.2", "tap " + building);
        Assert.Equal(new[] { "click", "click" }, Triggers(building));
    }
}
