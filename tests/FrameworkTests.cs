/*
 * Tests the framework helpers against the StandIn engine driver: text parsing and money formatting
 * in Utils, screen-scaled sizes, UI text and hierarchy helpers, loading sprites from Resources,
 * logging, and the name-keyed dispatch in UIController, ViewScript and DialogHandler. Tests that
 * build GameObjects or start tweens call Driver.Reset first. Driver.Run advances simulated time so
 * tweens finish and fire their callbacks. Every class in the "engine" collection shares static
 * engine state (screen size, PlayerPrefs, the logger flag, SceneBase.Instance), so xUnit runs them
 * one at a time, and each test puts back what it changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Adapter;
using Core.Controller;
using Core.Dialog;
using Core.Model;
using Core.Util;
using Core.View;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Logger = Core.Util.Logger;

[Collection("engine")]
public class FrameworkTests
{
    /// <summary>
    /// The constructor registers OnBuy once, so Again is a second registration of the same handler,
    /// which the dispatch test expects to throw, and Drop removes it; Got records the "id" of every
    /// call that reached OnBuy.
    /// </summary>
    private class Ctl : UIController
    {
        public List<object> Got = new List<object>();

        public Ctl()
        {
            RegisterHandlerEvent(OnBuy);
        }

        private void OnBuy(Dictionary<string, object> p)
        {
            Got.Add(p["id"]);
        }

        public void Again()
        {
            RegisterHandlerEvent(OnBuy);
        }

        public void Drop()
        {
            UnRegisterHandlerEvent(OnBuy);
        }
    }

    /// <summary>
    /// Refresh is handed to ViewScript as a delegate; Got records the "n" value of each dispatch
    /// this instance actually received.
    /// </summary>
    private class Panel
    {
        public List<object> Got = new List<object>();

        public void Refresh(Dictionary<string, object> p)
        {
            Got.Add(p["n"]);
        }
    }

    /// <summary>
    /// Resized counts ResizeCamera calls so the scene test can check that waking the component
    /// resizes exactly once.
    /// </summary>
    private class Scn : SceneBase
    {
        public int Resized;

        public override void ResizeCamera()
        {
            Resized++;
        }
    }

    /// <summary>
    /// Swaps Console.Error for a StringWriter while action runs and returns what was written, which
    /// is where the logger output checked by these tests appears; the finally restores the old
    /// writer even when action throws, so later tests never write into a discarded buffer.
    /// </summary>
    private static string CaptureError(Action action)
    {
        TextWriter old = Console.Error;
        var err = new StringWriter();
        Console.SetError(err);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(old);
        }
        return err.ToString();
    }

    /// <summary>
    /// Rows give the input, then the expected IsInt, GetInt, GetLong, IsFloat, GetFloat, IsDouble
    /// and IsBool results. Null, empty and non-numeric input give false and zero, " 12 " shows that
    /// surrounding spaces are accepted, and 99999999999 overflows int (IsInt false, GetInt 0) while
    /// long and float still parse it. IsBool is true only for text reading true, so "false" gives
    /// false just like unparsable text.
    /// </summary>
    [Theory]
    [InlineData(null, false, 0, 0L, false, 0f, false, false)]
    [InlineData("", false, 0, 0L, false, 0f, false, false)]
    [InlineData("abc", false, 0, 0L, false, 0f, false, false)]
    [InlineData(" 12 ", true, 12, 12L, true, 12f, true, false)]
    [InlineData("1.5", false, 0, 0L, true, 1.5f, true, false)]
    [InlineData("99999999999", false, 0, 99999999999L, true, 1e11f, true, false)]
    [InlineData(" True ", false, 0, 0L, false, 0f, false, true)]
    [InlineData("false", false, 0, 0L, false, 0f, false, false)]
    public void Parse(string s, bool isInt, int i, long l, bool isFloat, float f, bool isDouble, bool b)
    {
        Assert.Equal(isInt, Utils.IsInt(s));
        Assert.Equal(i, Utils.GetInt(s));
        Assert.Equal(l, Utils.GetLong(s));
        Assert.Equal(isFloat, Utils.IsFloat(s));
        Assert.Equal(f, Utils.GetFloat(s));
        Assert.Equal(isDouble, Utils.IsDouble(s));
        // Only rows marked as double are parsed here for the expected value; the others expect
        // GetDouble to return 0.
        Assert.Equal(isDouble ? double.Parse(s) : 0d, Utils.GetDouble(s));
        Assert.Equal(b, Utils.IsBool(s));
    }

    /// <summary>
    /// Amounts up to 10000 print as plain digits. Above that they are divided by 1000 with a K
    /// suffix (10001 gives "10.001 K"), and 1000000 switches to M with trailing zeros dropped ("1
    /// M").
    /// </summary>
    [Theory]
    [InlineData(10000, "10000")]
    [InlineData(10001, "10.001 K")]
    [InlineData(999999, "999.999 K")]
    [InlineData(1000000, "1 M")]
    public void Money(int gold, string shown)
    {
        Assert.Equal(shown, Utils.ConvertMoney(gold));
    }

    [Fact]
    public void ScreenResize()
    {
        Driver.Reset();
        GUIText gt = new GameObject("Label").AddComponent<GUIText>();
        try
        {
            // At the reset screen size the scale factor is 1, so sizes come back unchanged while
            // SetReSizeFont still turns 21 into 10; at 1600×960 both axes double (100 to 200, 50
            // to 100) and a font of 20 stays 20.
            Assert.Equal(100f, Utils.ResizeWidth(100));
            Assert.Equal(50f, Utils.ResizeHeight(50));
            gt.fontSize = 21;
            Utils.SetReSizeFont(gt);
            Assert.Equal(10, gt.fontSize);
            Driver.ScreenWidth = 1600;
            Driver.ScreenHeight = 960;
            Assert.Equal(200f, Utils.ResizeWidth(100));
            Assert.Equal(100f, Utils.ResizeHeight(50));
            gt.fontSize = 20;
            Utils.SetReSizeFont(gt);
            Assert.Equal(20, gt.fontSize);
        }
        finally
        {
            // Restores the 800×480 screen that the other engine tests expect.
            Driver.ScreenWidth = 800;
            Driver.ScreenHeight = 480;
        }
    }

    /// <summary>
    /// Valid rows have exactly one '@' and a dotted domain, and all-numeric labels are accepted; a
    /// dotless domain, a doubled '@', a one-letter final label and empty text are rejected.
    /// </summary>
    [Theory]
    [InlineData("farmer@mail.com", true)]
    [InlineData("a.b@c.d.org", true)]
    [InlineData("a@1.2.3.4", true)]
    [InlineData("a@b", false)]
    [InlineData("mail.com", false)]
    [InlineData("a@@b.com", false)]
    [InlineData("a@b.c", false)]
    [InlineData("", false)]
    public void Email(string email, bool valid)
    {
        Assert.Equal(valid, Utils.IsValidEmail(email));
    }

    [Fact]
    public void SetTextOnParentedLabel()
    {
        Driver.Reset();
        var btn = new GameObject("Btn", typeof(RectTransform));
        // The object has no children yet, so this call changes nothing and must not fail.
        Utils.SetText(btn, "none");
        var label = new GameObject("Label", typeof(RectTransform));
        Text text = label.AddComponent<Text>();
        Utils.Parent(btn, label);
        Utils.SetText(btn, "Buy");
        Assert.Same(btn.transform, label.transform.parent);
        Assert.Equal("Buy", text.text);

        // A child without a Text component gets no text written, and SetText adds no child of its
        // own, so the count stays at 1.
        var bare = new GameObject("Bare", typeof(RectTransform));
        Utils.Parent(bare, new GameObject("Icon"));
        Utils.SetText(bare, "x");
        Assert.Equal(1, bare.transform.childCount);
    }

    [Fact]
    public void FindChildByName()
    {
        Driver.Reset();
        var root = new GameObject("Popup");
        HandlerObject h = root.AddComponent<HandlerObject>();
        var child = new GameObject("BtnOk");
        var grand = new GameObject("Label");
        Utils.Parent(root, child);
        Utils.Parent(child, grand);
        // FindChildByName looks only at direct children of the handler's object, so the grandchild
        // and an unknown name both give null.
        Assert.Same(child, h.FindChildByName("BtnOk"));
        Assert.Null(h.FindChildByName("Label"));
        Assert.Null(h.FindChildByName("Missing"));
    }

    [Fact]
    public void LoadSprites()
    {
        // Sprites load from a Resources folder under the test output directory. Before the folder
        // exists, LoadSprite gives null and LoadListSprite an empty list.
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "FrameworkIcons");
        Assert.Null(Utils.LoadSprite("FrameworkIcons/a"));
        Assert.Empty(Utils.LoadListSprite("FrameworkIcons"));
        Directory.CreateDirectory(dir);
        try
        {
            // Empty files are enough because only names are checked. b.png is written first, yet
            // the list comes back in name order.
            File.WriteAllBytes(Path.Combine(dir, "b.png"), new byte[0]);
            File.WriteAllBytes(Path.Combine(dir, "a.png"), new byte[0]);
            Assert.Equal("a", Utils.LoadSprite("FrameworkIcons/a").name);
            Assert.Equal(new[] { "a", "b" }, Utils.LoadListSprite("FrameworkIcons").Select(s => s.name));
        }
        finally
        {
            // Deleting the folder recursively lets reruns start again from the missing-folder
            // case.
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void RandomIncludesBothBounds()
    {
        var seen = new HashSet<int>();
        // 300 draws of Random(1, 3) must include 1, 2 and 3, which shows both bounds are
        // inclusive; equal bounds return that value.
        for (int i = 0; i < 300; i++)
        {
            seen.Add(Utils.Random(1, 3));
        }
        Assert.Equal(new[] { 1, 2, 3 }, seen.OrderBy(v => v));
        Assert.Equal(4, Utils.Random(4, 4));
    }

    [Fact]
    public void CreateFromPrefab()
    {
        Driver.Reset();
        var prefab = new GameObject("Seed");
        Utils.Parent(prefab, new GameObject("Icon"));
        // The clone keeps the prefab's child, takes the "(Clone)" name suffix and is placed at (x,
        // y, 0).
        GameObject item = Utils.CreateObjectFromPrefab(prefab, 3, 4);
        Assert.NotSame(prefab, item);
        Assert.Equal("Seed(Clone)", item.name);
        Assert.Equal(new Vector3(3, 4, 0), item.transform.position);
        Assert.Equal("Icon", item.transform.GetChild(0).name);
    }

    [Fact]
    public void LoggerPrintsOnlyWithDebugOn()
    {
        Action all = () =>
        {
            Logger.Print("p");
            Logger.DebugLog("l");
            Logger.DebugError("e");
            Logger.DebugWarning("w");
            Logger.DebugException(new InvalidOperationException("x"));
        };
        // With debug off nothing reaches Console.Error. IsDebug(true) turns on level-tagged
        // output, and the finally turns it off again because the flag is shared with other tests.
        Assert.Equal("", CaptureError(all));
        string on;
        Logger.IsDebug(true);
        try
        {
            on = CaptureError(all);
        }
        finally
        {
            Logger.IsDebug(false);
        }
        // Print and DebugLog both use the [Log] tag; the exception line carries the type name and
        // the message.
        Assert.Contains("[Log] p", on);
        Assert.Contains("[Log] l", on);
        Assert.Contains("[Error] e", on);
        Assert.Contains("[Warning] w", on);
        Assert.Contains("InvalidOperationException: x", on);
    }

    [Fact]
    public void UIControllerDispatch()
    {
        var ctl = new Ctl();
        // Dispatch is by the handler's method name. The unknown "OnSell" is ignored without error,
        // and after Drop the call with id 8 is not delivered, so Got still holds only 7.
        ctl.OnHandlerEvent("OnBuy", new Dictionary<string, object> { { "id", 7 } });
        ctl.OnHandlerEvent("OnSell", null);
        Assert.Equal(new object[] { 7 }, ctl.Got);
        Assert.Throws<ArgumentException>(() => ctl.Again());
        ctl.Drop();
        ctl.OnHandlerEvent("OnBuy", new Dictionary<string, object> { { "id", 8 } });
        Assert.Single(ctl.Got);
    }

    [Fact]
    public void ViewScriptDispatch()
    {
        Driver.Reset();
        ViewScript view = new GameObject("View").AddComponent<ViewScript>();
        Panel first = new Panel(), second = new Panel();
        // Updaters are keyed by method name, so the second Refresh registration leaves the first
        // in place and only first receives the dispatch.
        view.RegisterUpdater(first.Refresh);
        view.RegisterUpdater(second.Refresh);
        view.OnUpdateUI("Refresh", new Dictionary<string, object> { { "n", 1 } });
        Assert.Equal(new object[] { 1 }, first.Got);
        Assert.Empty(second.Got);

        // An unregistered name is logged as an error, not thrown.
        string err = CaptureError(() => view.OnUpdateUI("Missing", null));
        Assert.Contains("[Error] Not Register delegate Missing", err);

        // Unregistering second.Refresh removes the shared "Refresh" key even though first
        // registered it, so the next dispatch logs an error and first.Got is unchanged.
        view.UnRegisterUpdater(second.Refresh);
        err = CaptureError(() => view.OnUpdateUI("Refresh", null));
        Assert.Contains("Not Register delegate Refresh", err);
        Assert.Single(first.Got);
    }

    [Fact]
    public void DialogTweensEndInCallbacks()
    {
        Driver.Reset();
        var go = new GameObject("Dialog", typeof(RectTransform));
        DialogHandler d = go.AddComponent<DialogHandler>();
        var rt = (RectTransform)go.transform;
        var other = (RectTransform)new GameObject("Other", typeof(RectTransform)).transform;
        var log = new List<string>();

        // Three 0.5s tweens run together. After 0.3s none has finished; after 0.6s all have, their
        // callbacks fire in start order, and each callback sees the final value.
        d.RunAnimation(new Vector2(10, 20), 0.5f, () => log.Add("pos " + rt.anchoredPosition));
        d.RunScaleY(0.5f, 0.5f, () => log.Add("scaleY " + rt.localScale.y));
        d.RunScaleXObject(other, 2, 0.5f, () => log.Add("scaleX " + other.localScale.x));
        Driver.Run(0.3f);
        Assert.Empty(log);
        Driver.Run(0.3f);
        Assert.Equal(new[] { "pos (10.00, 20.00)", "scaleY 0.5", "scaleX 2" }, log);

        log.Clear();
        // The X and Y tweens change only their own axis and keep the other, so (10, 20) becomes
        // (30, 20) and then (30, 40).
        d.RunAnimationX(30, 0.2f, () => log.Add("x " + rt.anchoredPosition));
        d.RunAnimationXObject(other, 5, 0.2f, () => log.Add("ox " + other.anchoredPosition));
        Driver.Run(0.3f);
        d.RunAnimationY(40, 0.2f, () => log.Add("y " + rt.anchoredPosition));
        d.RunAnimationYObject(other, 6, 0.2f, () => log.Add("oy " + other.anchoredPosition));
        Driver.Run(0.3f);
        Assert.Equal(new[] { "x (30.00, 20.00)", "ox (5.00, 0.00)", "y (30.00, 40.00)", "oy (5.00, 6.00)" }, log);

        // Tweens started without a callback still complete and leave their end values.
        d.RunAnimationX(0, 0.1f);
        d.RunAnimationY(0, 0.1f);
        d.RunScaleY(1, 0.1f);
        Driver.Run(0.2f);
        Assert.Equal(new Vector2(0, 0), rt.anchoredPosition);
        Assert.Equal(1f, rt.localScale.y);
    }

    [Fact]
    public void DialogKeyedActions()
    {
        Driver.Reset();
        var go = new GameObject("Dialog", typeof(RectTransform));
        DialogHandler d = go.AddComponent<DialogHandler>();
        var rt = (RectTransform)go.transform;
        var log = new List<Vector2>();
        void Resume()
        {
            log.Add(rt.anchoredPosition);
        }
        // AddAction keys the callback by its method name, so adding Resume a second time throws
        // ArgumentException.
        d.AddAction(Resume);
        Assert.Throws<ArgumentException>(() => d.AddAction(Resume));
        // The key is the same method name that AddAction stored, and the RunAni overloads look it
        // up to find the callback to call when they finish.
        string key = ((DialogHandler.HandlerEvent)Resume).Method.Name;

        d.RunAni(new Vector2(1, 2), 0.2f, key);
        Driver.Run(0.3f);
        d.RunAniX(7, 0.2f, key);
        Driver.Run(0.3f);
        d.RunAniY(8, 0.2f, key);
        Driver.Run(0.3f);
        Assert.Equal(new[] { new Vector2(1, 2), new Vector2(7, 2), new Vector2(7, 8) }, log);

        // A tween with no key or with an unregistered key still moves but calls nothing. After
        // RemoveAction the key no longer resolves, so the log stays at 3 entries while the move to
        // (4, 4) still takes effect.
        d.RunAniY(9, 0.2f);
        d.RunAniX(3, 0.2f, "unknown");
        Driver.Run(0.3f);
        d.RemoveAction(Resume);
        d.RunAni(new Vector2(4, 4), 0.2f, key);
        Driver.Run(0.3f);
        Assert.Equal(3, log.Count);
        Assert.Equal(new Vector2(4, 4), rt.anchoredPosition);
    }

    [Fact]
    public void MoreGameExitTexts()
    {
        Driver.Reset();
        Text title = new GameObject("Title").AddComponent<Text>();
        Text content = new GameObject("Content").AddComponent<Text>();
        var more = new MoreGame();
        // ShowMoreGame fills both labels with the exit-prompt texts, and GetLink returns an empty
        // link.
        more.ShowMoreGame(title, content);
        Assert.Equal("Exit Game", title.text);
        Assert.Equal("Do you want exit game?", content.text);
        Assert.Equal("", more.GetLink());
    }

    [Fact]
    public void SceneBaseAwakeAndLoad()
    {
        Driver.Reset();
        // With no saved sound key, waking the scene makes it SceneBase.Instance, resizes the
        // camera once and turns SoundManager.isSound on; LoadScene turns it off again.
        PlayerPrefs.DeleteKey("DataManagerisSound");
        SoundManager.isSound = false;
        Scn first = new GameObject("Scene").AddComponent<Scn>();
        Assert.Same(first, SceneBase.Instance);
        Assert.Equal(1, first.Resized);
        Assert.True(SoundManager.isSound);
        first.LoadScene();
        Assert.False(SoundManager.isSound);

        // A saved 0 makes the next scene's wake turn sound off. On an inactive object the wake
        // waits until SetActive(true), so Instance stays with first until then.
        PlayerPrefs.SetInt("DataManagerisSound", 0);
        SoundManager.isSound = true;
        var holder = new GameObject("Next");
        holder.SetActive(false);
        Scn next = holder.AddComponent<Scn>();
        Assert.Same(first, SceneBase.Instance);
        holder.SetActive(true);
        Assert.Same(next, SceneBase.Instance);
        Assert.False(SoundManager.isSound);
        // Removes the key so that later tests see no saved sound setting.
        PlayerPrefs.DeleteKey("DataManagerisSound");
    }
}
