/*
 * Drives the game through the StandIn harness and checks levels, the wallet, language switching,
 * the Home menu, the shop, the tutorial, the exit popup and timed effects. Each test calls
 * Game.Start, sometimes with key/value pairs that use the same PlayerPrefs keys the assertions
 * later read back, then feeds Game.Run command strings such as tap, ui, press, move, release, wait
 * and key. Results are read from scene objects, singleton fields and saved PlayerPrefs.
 * Game.Restart is used to check which values survive a reload. The engine collection keeps these
 * tests from running in parallel with other engine-bound classes, because they share static state
 * such as Driver.Language and MyAdvertisement.FullShown.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class BasicJobsTests
{
    /// <summary>
    /// Returns the name of the sprite on the UI Image at the path, or null when the Image has no
    /// sprite assigned.
    /// </summary>
    static string Sprite(string path)
    {
        return Game.Find(path).GetComponent<Image>().sprite?.name;
    }

    /// <summary>
    /// activeSelf is the object's own flag, so a popup counts as shown even if a parent object were
    /// hidden.
    /// </summary>
    static bool Active(string path)
    {
        return Game.Find(path).activeSelf;
    }

    /// <summary>
    /// Names the clip last played by the AudioSource under ControllerSound, or null when nothing
    /// has played on that source.
    /// </summary>
    static string Played(string source)
    {
        return Game.Find("ControllerSound/" + source).GetComponent<AudioSource>().lastPlayed?.name;
    }

    [Fact]
    public void WalletStartsFullFollowsSpendsAndIsSaved()
    {
        // A start with no saved values shows the default wallet of 5000 coins and 500 diamonds.
        Game.Start();
        Assert.Equal("5000", Game.Text("Canvas/TxtCoin"));
        Assert.Equal("500", Game.Text("Canvas/TxtDiamond"));

        // Level 2 with a 100-exp threshold makes Tree0 usable, and one axe cut costs 50, so 5000 -
        // 50 = 4950 on the label and under the saved coin key.
        Game.Start(("LevelManagernumberLevel", 2), ("LevelManagernumberExpUp", 100));
        Game.Run("tap Tree0", "tap Tree0/Axe");
        Assert.Equal("4950", Game.Text("Canvas/TxtCoin"));
        Assert.Equal(4950, PlayerPrefs.GetInt("CoinManagernumberCoin"));

        // After a reload the saved 4950 is shown again, while diamonds keep their untouched
        // default.
        Game.Restart();
        Assert.Equal("4950", Game.Text("Canvas/TxtCoin"));
        Assert.Equal("500", Game.Text("Canvas/TxtDiamond"));
    }

    [Fact]
    public void TestLevelRaisesLevelWithPopupEffectSoundAdAndIsSaved()
    {
        Game.Start();
        Game.Run("ui Canvas/BtnTestLevel TestLevel", "release");

        // Reaching level 2 resets exp to 0 with a threshold of 100. 515 diamonds is 500 + 5·2 + 5,
        // the same level-up payout LevelUpRewards checks.
        Assert.Equal("02", Game.Text("Canvas/DialogLevel/TxtLevel"));
        Assert.Equal("(0/100)", Game.Text("Canvas/DialogLevel/TxtExp"));
        Assert.Equal("105150", Game.Text("Canvas/TxtCoin"));
        Assert.Equal("515", Game.Text("Canvas/TxtDiamond"));
        // The level-up popup names the new level and lists the items unlocked at that level.
        Assert.True(Active("Canvas/PopupLevelUp"));
        Assert.Equal("2", Game.Text("Canvas/PopupLevelUp/Txt0"));
        Assert.Equal("New Item :", Game.Text("Canvas/PopupLevelUp/Txt1"));
        Assert.Equal("+ Hencoop", Game.Text("Canvas/PopupLevelUp/Txt2"));
        Assert.Equal("+ Bean", Game.Text("Canvas/PopupLevelUp/Txt5"));
        Assert.Equal("levelup_name_0", Sprite("Canvas/PopupLevelUp/ImgName"));
        Assert.Equal("sound2_2", Played("Source2"));
        // One level-up leaves MyAdvertisement.FullShown at 1.
        Assert.Equal(1, MyAdvertisement.FullShown);
        // The level-up effect is spawned as a child of Main Camera and sits at (0, -5, 0).
        var effect = Game.Find("Main Camera/EffectLevelUp(Clone)");
        Assert.Equal(new Vector3(0, -5, 0), effect.transform.position);

        // The new level and the reset exp are both saved, so they come back after a reload.
        Game.Restart();
        Assert.Equal("02", Game.Text("Canvas/DialogLevel/TxtLevel"));
        Assert.Equal("(0/100)", Game.Text("Canvas/DialogLevel/TxtExp"));
    }

    [Fact]
    public void ThresholdIsNineThenFiftyTimesLevelAndOneLevelPerAddExp()
    {
        Game.Start();
        var level = LevelManager.Instance;
        // Level 1 needs 9 exp, so 8 leaves (1, 8, 9). One more reaches level 2, resets exp to 0
        // and sets the threshold to 50·2 = 100.
        level.AddExp(8);
        Assert.Equal((1, 8, 9), (level.numberLevel, level.numberExp, level.numberExpUp));
        level.AddExp(1);
        Assert.Equal((2, 0, 100), (level.numberLevel, level.numberExp, level.numberExpUp));
        // 99 of 100 is still short, so the level does not change.
        level.AddExp(99);
        Assert.Equal((2, 99), (level.numberLevel, level.numberExp));
        // A gain far above the threshold still raises only one level and drops the surplus: exp
        // ends at 0 and the threshold is 50·3 = 150, not several levels higher.
        level.AddExp(100000);
        Assert.Equal((3, 0, 150), (level.numberLevel, level.numberExp, level.numberExpUp));
        Assert.Equal("03", Game.Text("Canvas/DialogLevel/TxtLevel"));
        Assert.Equal("(0/150)", Game.Text("Canvas/DialogLevel/TxtExp"));
        Assert.Equal(150, PlayerPrefs.GetInt("LevelManagernumberExpUp"));

        // From level 9 with threshold 450, adding 450 reaches level 10 with threshold 500. The
        // label pads single digits, so "03" but "10".
        Game.Start(("LevelManagernumberLevel", 9), ("LevelManagernumberExpUp", 450));
        LevelManager.Instance.AddExp(450);
        Assert.Equal("10", Game.Text("Canvas/DialogLevel/TxtLevel"));
        Assert.Equal("(0/500)", Game.Text("Canvas/DialogLevel/TxtExp"));
    }

    [Fact]
    public void LevelUpCoinsAndDiamondsAreShownAndSaved()
    {
        // Starting at 98/100, each tree cut gives 1 exp, so the second cut reaches level 3. Coins
        // are 1000 - 2·50 + (50·3 + 50) = 1100 and diamonds 100 + 5·3 + 5 = 120.
        Game.Start(("LevelManagernumberLevel", 2), ("LevelManagernumberExp", 98), ("LevelManagernumberExpUp", 100),
            ("CoinManagernumberCoin", 1000), ("CoinManagernumberDiamond", 100));
        Game.Run("tap Tree0", "tap Tree0/Axe", "tap Tree1", "tap Tree1/Axe");
        Assert.Equal("03", Game.Text("Canvas/DialogLevel/TxtLevel"));
        Assert.Equal(("1100", "120"), (Game.Text("Canvas/TxtCoin"), Game.Text("Canvas/TxtDiamond")));

        // The level-up payout is saved along with the cut costs.
        Game.Restart();
        Assert.Equal(("1100", "120"), (Game.Text("Canvas/TxtCoin"), Game.Text("Canvas/TxtDiamond")));
    }

    [Theory]
    [InlineData(2, 2, 2, 0)]
    [InlineData(5, 5, 5, 1)]
    [InlineData(20, 20, -1, 4)]
    [InlineData(21, 20, 20, -1)]
    [InlineData(34, 31, -1, -1)]
    [InlineData(40, 34, -1, 8)]
    [InlineData(46, 37, -1, -1)]
    [InlineData(48, 37, 37, -1)]
    [InlineData(51, 37, -1, -1)]
    public void LevelUpRewards(int reached, int cropsBelow, int extraCrop, int goods)
    {
        // Each row starts one level below reached with a threshold of 1, so AddExp(1) lands
        // exactly on it from the default 5000 coins and 500 diamonds.
        Game.Start(("LevelManagernumberLevel", reached - 1), ("LevelManagernumberExpUp", 1));
        LevelManager.Instance.AddExp(1);

        Assert.Equal(reached, LevelManager.Instance.numberLevel);
        // The payout is 50·reached + 50 coins and 5·reached + 5 diamonds. For reached 20 that is
        // 1050 coins and 105 diamonds.
        Assert.Equal(5000 + 50 * reached + 50, CoinManager.Instance.numberCoin);
        Assert.Equal(500 + 5 * reached + 5, CoinManager.Instance.numberDiamond);
        // Across the 38 crop slots, every slot below cropsBelow holds 2 and slot extraCrop holds
        // 10 more, with -1 meaning no extra. For the row (21, 20, 20, -1), slots 0-19 hold 2 and
        // slot 20 holds 10. The saved key for each slot must match its field.
        for (int i = 0; i < 38; i++)
        {
            int crops = (i < cropsBelow ? 2 : 0) + (i == extraCrop ? 10 : 0);
            Assert.Equal(crops, CropStoreManager.Instance.numberSeed[i]);
            Assert.Equal(crops, PlayerPrefs.GetInt("CropStoreManagernumberSeed" + i));
        }
        // Across the 54 goods slots, only index goods holds 10. -1 means no goods are given.
        for (int i = 0; i < 54; i++)
        {
            Assert.Equal(i == goods ? 10 : 0, GoodsStoreManager.Instance.numberGoods[i]);
        }
        Assert.Equal(1, MyAdvertisement.FullShown);
    }

    [Fact]
    public void LanguageButtonTogglesLabelAndSprite()
    {
        Game.Start();
        Assert.Equal("Level", Game.Text("Canvas/DialogLevel/TxtLevelLabel"));

        // ChangeLanguage flips the Vietnamese flag and relabels existing texts. The settings
        // button sprite alternates between setting_4 for Vietnamese and setting_5 for English.
        Game.Run("ui Canvas/Settings/Btn2 ChangeLanguage", "release");
        Assert.True(LanguageManager.Instance.checkLanguageVietNamese);
        Assert.Equal("Cấp độ", Game.Text("Canvas/DialogLevel/TxtLevelLabel"));
        Assert.Equal("setting_4", Sprite("Canvas/Settings/Btn2"));

        Game.Run("ui Canvas/Settings/Btn2 ChangeLanguage", "release");
        Assert.False(LanguageManager.Instance.checkLanguageVietNamese);
        Assert.Equal("Level", Game.Text("Canvas/DialogLevel/TxtLevelLabel"));
        Assert.Equal("setting_5", Sprite("Canvas/Settings/Btn2"));
    }

    [Fact]
    public void VietnameseDeviceGivesVietnameseTexts()
    {
        Game.Start(("LevelManagernumberLevel", 4), ("LevelManagernumberExpUp", 1));
        // Setting Driver.Language before Restart makes the game start in Vietnamese without the
        // settings button being pressed.
        Driver.Language = SystemLanguage.Vietnamese;
        Game.Restart();
        Assert.Equal("Cấp độ", Game.Text("Canvas/DialogLevel/TxtLevelLabel"));

        // Level 4 with threshold 1 reaches level 5, so the popup shows the Vietnamese item name
        // and the second name sprite.
        LevelManager.Instance.AddExp(1);
        Assert.Equal("Vật phẩm mới:", Game.Text("Canvas/PopupLevelUp/Txt1"));
        Assert.Equal("+ Cây Táo", Game.Text("Canvas/PopupLevelUp/Txt2"));
        Assert.Equal("levelup_name_1", Sprite("Canvas/PopupLevelUp/ImgName"));

        // Each Home menu button needs its own tap on Home first, because opening one popup hides
        // the menu.
        Game.Run("tap Home", "ui Home/PopupUI BtnInformations", "release", "tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release");
        Assert.Equal("Thông Tin", Game.Text("Home/PopupInfor/Txt0"));
        Assert.Equal("Nông dân", Game.Text("Home/PopupInfor/Txt4"));
        Assert.Equal("Cấp độ tiếp: ", Game.Text("Home/PopupNextLevel/Txt0"));
        Assert.Equal("+ Cà Chua", Game.Text("Home/PopupNextLevel/Txt3"));

        Game.Run("ui Canvas/BtnShop BtnShop", "release");
        Assert.Equal("Chuồng bò", Game.Text("Canvas/Shop/Item2/TxtName"));
        Assert.Equal("Giá: 500", Game.Text("Canvas/Shop/Item2/TxtPrice"));
        Assert.Equal("Cấp độ: 5", Game.Text("Canvas/Shop/Item2/TxtLevel"));
        Assert.Equal("Khóa", Game.Text("Canvas/Shop/Item3/TxtLock"));

        // The tutorial popup is shown directly, without going through its step logic, to read its
        // title.
        TutorialManager.Instance.ShowPopup(1);
        Assert.Equal("Quá Trình Cây Lớn", Game.Text("TutorialManager/Popup/TxtName"));

        Game.Run("key Escape");
        Assert.Equal("Bạn Có Muốn Thoát không?", Game.Text("PopupExit/Popup/TxtChat"));
    }

    /// <summary>
    /// 0.6 s after tapping Home, it has played the click sound, fired its click trigger, switched
    /// to home_1 and moved the camera to (0, 4.8, -10), and its menu is shown.
    /// </summary>
    [Fact]
    public void HomeTapOpensMenuInfoAndNextLevelAndTapElsewhereCloses()
    {
        Game.Start();
        Game.Run("tap Home", "wait 0.6");
        Assert.Equal("sound1_5", Played("Source1"));
        Assert.Contains("click", Game.Find("Home").GetComponent<Animator>().triggers);
        Assert.Equal("home_1", Game.Find("Home").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new Vector3(0, 4.8f, -10), Game.Find("Main Camera").transform.position);
        Assert.True(Active("Home/PopupUI"));

        // After 0.5 s the info popup is fully scaled to 1, while the menu and the level dialog are
        // hidden.
        Game.Run("ui Home/PopupUI BtnInformations", "release", "wait 0.5");
        Assert.True(Active("Home/PopupInfor"));
        Assert.False(Active("Home/PopupUI"));
        Assert.False(Active("Canvas/DialogLevel"));
        Assert.Equal(new Vector3(1, 1, 1), Game.Find("Home/PopupInfor").transform.localScale);
        Assert.Equal("1", Game.Text("Home/PopupInfor/Txt2"));
        Assert.Equal("Farmer", Game.Text("Home/PopupInfor/Txt4"));

        // A press-and-release at (0, -6), away from any building, closes the info popup and brings
        // the level dialog back.
        Game.Run("press 0 -6", "release");
        Assert.False(Active("Home/PopupInfor"));
        Assert.True(Active("Canvas/DialogLevel"));

        // At level 1 the next-level popup describes level 2 and its first new item.
        Game.Run("tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release");
        Assert.True(Active("Home/PopupNextLevel"));
        Assert.Equal("2", Game.Text("Home/PopupNextLevel/Txt1"));
        Assert.Equal("+ Hencoop", Game.Text("Home/PopupNextLevel/Txt3"));
    }

    [Fact]
    public void HomePopupsStayForBuildingsAndCloseElsewhere()
    {
        Game.Start();
        // A tap on another building (Crane) does not count as tapping elsewhere, so both the info
        // popup and the level-up popup stay open.
        Game.Run("ui Canvas/BtnTestLevel TestLevel", "release", "tap Home", "ui Home/PopupUI BtnInformations", "release", "tap Crane");
        Assert.True(Active("Home/PopupInfor"));
        Assert.True(Active("Canvas/PopupLevelUp"));

        // A press at (12, -6) closes both popups at once and restores the level dialog.
        Game.Run("press 12 -6", "release");
        Assert.False(Active("Home/PopupInfor"));
        Assert.False(Active("Canvas/PopupLevelUp"));
        Assert.True(Active("Canvas/DialogLevel"));

        // A drag from (0, 3) to (3, 3) leaves the Home menu hidden.
        Game.Run("press 0 3", "move 3 3", "release");
        Assert.False(Active("Home/PopupUI"));
    }

    [Theory]
    [InlineData(9, "Farmer", "Nông dân")]
    [InlineData(10, "Rick", "Phú Hộ")]
    [InlineData(19, "Rick", "Phú Hộ")]
    [InlineData(20, "Super Rick", "Đại Phú Hộ")]
    [InlineData(29, "Super Rick", "Đại Phú Hộ")]
    [InlineData(30, "LandLord", "Địa Chủ")]
    [InlineData(39, "LandLord", "Địa Chủ")]
    [InlineData(40, "Super LandLord", "Đại Địa Chủ")]
    [InlineData(49, "Super LandLord", "Đại Địa Chủ")]
    [InlineData(50, "King Farmer", "Lãnh Chúa")]
    public void RankTitleBounds(int level, string english, string vietnamese)
    {
        // The title changes at each multiple of ten. Each pair of rows tests the lower and upper
        // edge of one band, and 50 gives the last title.
        Game.Start(("LevelManagernumberLevel", level));
        Game.Run("tap Home", "ui Home/PopupUI BtnInformations", "release");
        Assert.Equal(english, Game.Text("Home/PopupInfor/Txt4"));

        // Reopening after ChangeLanguage checks that the same band picks the Vietnamese title.
        Game.Run("ui Canvas/Settings/Btn2 ChangeLanguage", "release", "tap Home", "ui Home/PopupUI BtnInformations", "release");
        Assert.Equal(vietnamese, Game.Text("Home/PopupInfor/Txt4"));
    }

    [Fact]
    public void NextLevelTableClearsUnusedSlotsAndDefaultsBeyondFifty()
    {
        Game.Start();
        // The popup is filled first at level 1, then at level 2. The empty Txt6 shows that a row
        // filled for the shorter or longer earlier list is cleared rather than left stale.
        Game.Run("tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release", "ui Canvas/BtnTestLevel TestLevel", "release",
            "tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release");
        Assert.Equal("3", Game.Text("Home/PopupNextLevel/Txt1"));
        Assert.Equal("+ Cane", Game.Text("Home/PopupNextLevel/Txt3"));
        Assert.Equal("", Game.Text("Home/PopupNextLevel/Txt6"));

        // Level 49 shows the next-level entry for level 50.
        Game.Start(("LevelManagernumberLevel", 49));
        Game.Run("tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release");
        Assert.Equal("+ Fairy tail", Game.Text("Home/PopupNextLevel/Txt4"));

        // The field is set directly, with no save or level-up, to reach the level past the last
        // table entry. Level 51 shows "..." in the first item row and blanks the rest, in both
        // languages.
        LevelManager.Instance.numberLevel = 50;
        Game.Run("tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release");
        Assert.Equal("51", Game.Text("Home/PopupNextLevel/Txt1"));
        Assert.Equal("...", Game.Text("Home/PopupNextLevel/Txt3"));
        Assert.Equal("", Game.Text("Home/PopupNextLevel/Txt4"));

        Game.Run("ui Canvas/Settings/Btn2 ChangeLanguage", "release", "tap Home", "ui Home/PopupUI BtnInformationsNextLevel", "release");
        Assert.Equal("...", Game.Text("Home/PopupNextLevel/Txt3"));
    }

    [Fact]
    public void ShopEntriesShowTheirDataAndLockBelowTheirLevel()
    {
        // At level 2 the Hencoop entry is open, while a high entry such as Mermaid shows its lock
        // label and lock sprite.
        Game.Start(("LevelManagernumberLevel", 2));
        Game.Run("ui Canvas/BtnShop BtnShop", "release");
        Assert.True(Active("Canvas/Shop"));
        Assert.Equal("Hencoop", Game.Text("Canvas/Shop/Item1/TxtName"));
        Assert.Equal("Product: Egg", Game.Text("Canvas/Shop/Item1/TxtProduct"));
        Assert.Equal("Price: 300", Game.Text("Canvas/Shop/Item1/TxtPrice"));
        Assert.Equal("Level: 2", Game.Text("Canvas/Shop/Item1/TxtLevel"));
        Assert.Equal("(0/1)", Game.Text("Canvas/Shop/Item1/TxtNumber"));
        Assert.False(Active("Canvas/Shop/Item1/TxtLock"));
        Assert.Equal("item_1", Sprite("Canvas/Shop/Item1/Img"));
        Assert.Equal("Mermaid", Game.Text("Canvas/Shop/Item40/TxtName"));
        Assert.Equal("Lock", Game.Text("Canvas/Shop/Item40/TxtLock"));
        Assert.Equal("item_lock_40", Sprite("Canvas/Shop/Item40/Img"));

        // The shop button toggles, so a second press closes the shop.
        Game.Run("ui Canvas/BtnShop BtnShop", "release");
        Assert.False(Active("Canvas/Shop"));
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    [InlineData(6, false)]
    public void UnlockLevelIsOpenAtEqual(int level, bool locked)
    {
        // Item2 unlocks exactly at level 5: it is locked at 4 and open at 5 and 6. A locked image
        // also stops receiving raycasts, so it cannot be pressed.
        Game.Start(("LevelManagernumberLevel", level));
        Game.Run("ui Canvas/BtnShop BtnShop", "release");
        Assert.Equal(locked, Active("Canvas/Shop/Item2/TxtLock"));
        Assert.Equal(locked ? "item_lock_2" : "item_2", Sprite("Canvas/Shop/Item2/Img"));
        Assert.Equal(!locked, Game.Find("Canvas/Shop/Item2/Img").GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void TutorialOkThenGrowUpAtLevelTwoIsSaved()
    {
        // At step 2, OK advances the tutorial to 3 and saves the new step.
        Game.Start(("tutorialManageridStep", 2));
        TutorialManager.Instance.ShowPopup(0);
        Game.Run("ui TutorialManager/Popup BtnOk", "release", "wait 0.5");
        Assert.Equal(3, PlayerPrefs.GetInt("tutorialManageridStep"));

        // Reaching level 2 at step 3 moves the tutorial to step 4, saves it and shows the Grow Up
        // popup with tutorial_1.
        Game.Run("ui Canvas/BtnTestLevel TestLevel", "release", "wait 0.5");
        Assert.Equal(4, TutorialManager.Instance.idStep);
        Assert.Equal(4, PlayerPrefs.GetInt("tutorialManageridStep"));
        Assert.True(Active("TutorialManager/Popup"));
        Assert.Equal("Grow Up", Game.Text("TutorialManager/Popup/TxtName"));
        Assert.Equal("tutorial_1", Sprite("TutorialManager/Popup/ImgPopup"));

        // After a reload the saved step 4 is kept and the Grow Up popup does not open again.
        Game.Restart();
        Game.Run("wait 0.1");
        Assert.Equal(4, TutorialManager.Instance.idStep);
        Assert.False(Active("TutorialManager/Popup"));
    }

    [Theory]
    [InlineData(2, 3, false)]
    [InlineData(4, 5, true)]
    [InlineData(6, 7, true)]
    [InlineData(8, 9, false)]
    [InlineData(11, 12, false)]
    [InlineData(13, 13, false)]
    [InlineData(0, 0, false)]
    [InlineData(3, 3, false)]
    [InlineData(5, 5, false)]
    [InlineData(7, 7, false)]
    [InlineData(9, 9, false)]
    [InlineData(10, 10, false)]
    [InlineData(12, 12, false)]
    [InlineData(14, 14, false)]
    public void TutorialOkStepTable(int step, int next, bool hand)
    {
        // Only these steps react to OK. They move to next and save it, while every other step
        // keeps idStep, writes nothing and leaves the popup open.
        bool reacts = step == 2 || step == 4 || step == 6 || step == 8 || step == 11 || step == 13;
        Game.Start(("tutorialManageridStep", step));
        TutorialManager.Instance.ShowPopup(0);
        // Deleting the key after start makes a save visible: GetInt returns the -1 fallback only
        // if OK wrote nothing.
        PlayerPrefs.DeleteKey("tutorialManageridStep");
        Game.Run("ui TutorialManager/Popup BtnOk", "release", "wait 0.5");

        Assert.Equal(next, TutorialManager.Instance.idStep);
        Assert.Equal(reacts ? next : -1, PlayerPrefs.GetInt("tutorialManageridStep", -1));
        Assert.Equal(!reacts, Active("TutorialManager/Popup"));
        // The hand pointer appears only after OK on steps 4 and 6.
        Assert.Equal(hand, Active("TutorialManager/Hand"));
    }

    [Fact]
    public void GrowUpNeedsStepThreeAndLevelTwo()
    {
        // At step 3, 8 exp stays under the 9 needed for level 2, so Grow Up does not fire.
        Game.Start(("tutorialManageridStep", 3));
        LevelManager.Instance.AddExp(8);
        Game.Run("wait 0.2");
        Assert.Equal(3, TutorialManager.Instance.idStep);
        Assert.False(Active("TutorialManager/Popup"));

        // At step 5, 9 exp does reach level 2, but Grow Up only fires at step 3, so the step and
        // the popup are unchanged.
        Game.Start(("tutorialManageridStep", 5));
        LevelManager.Instance.AddExp(9);
        Game.Run("wait 0.2");
        Assert.Equal(5, TutorialManager.Instance.idStep);
        Assert.False(Active("TutorialManager/Popup"));
    }

    [Fact]
    public void ExitPopupAsksNoHidesAfterShrinkYesQuits()
    {
        Game.Start();
        // Escape shows the exit popup, which is at half scale 0.5 s later.
        Game.Run("key Escape", "wait 0.5");
        Assert.True(Active("PopupExit/Popup"));
        Assert.Equal("Do you want exit?", Game.Text("PopupExit/Popup/TxtChat"));
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Game.Find("PopupExit/Popup").transform.localScale);

        // No keeps the popup active while it shrinks for 0.3 s, hides it by 0.5 s and requests no
        // quit.
        Game.Run("ui PopupExit/Popup BtnNo", "release", "wait 0.3");
        Assert.True(Active("PopupExit/Popup"));
        Game.Run("wait 0.2");
        Assert.False(Active("PopupExit/Popup"));
        Assert.False(Driver.QuitRequested);

        // Yes on the hidden popup does nothing. Quit is requested only after Escape has reopened
        // it.
        Game.Run("ui PopupExit/Popup BtnYes");
        Assert.False(Driver.QuitRequested);
        Game.Run("key Escape", "ui PopupExit/Popup BtnYes");
        Assert.True(Driver.QuitRequested);
    }

    [Theory]
    [InlineData("Home", true)]
    [InlineData("Menu", true)]
    [InlineData("Space", false)]
    public void ExitKeys(string key, bool shows)
    {
        // Home and Menu open the exit popup like Escape, while an unrelated key such as Space does
        // not.
        Game.Start();
        Game.Run("key " + key);
        Assert.Equal(shows, Active("PopupExit/Popup"));
    }

    [Fact]
    public void ShadowHidesAfterThreeSecondsAndEffectsRemoveThemselves()
    {
        Game.Start();
        // Two presses on the shadow fire the hide trigger only once. The shadow is still active at
        // 2.8 s and off by 3 s.
        Game.Run("ui Canvas/Shadow HideShadow", "release", "ui Canvas/Shadow HideShadow", "release", "wait 2.8");
        Assert.Equal(new[] { "hide" }, Game.Find("Canvas/Shadow").GetComponent<Animator>().triggers);
        Assert.True(Active("Canvas/Shadow"));
        Game.Run("wait 0.2");
        Assert.False(Active("Canvas/Shadow"));

        // The level-up effect is the camera's only child and removes itself between 1.8 s and 2.1
        // s.
        Game.Run("ui Canvas/BtnTestLevel TestLevel", "release", "wait 1.8");
        Assert.Equal(1, Game.Find("Main Camera").transform.childCount);
        Game.Run("wait 0.3");
        Assert.Equal(0, Game.Find("Main Camera").transform.childCount);
    }
}
