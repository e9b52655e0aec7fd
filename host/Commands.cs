/*
 * Reads one command line at a time and acts it out through Driver: taps, pointer presses, moves
 * and releases, UI button presses, key presses, waiting, and printing the object tree or saved
 * prefs. Run splits the line into words and dispatches on the first. Object paths are resolved by
 * Find against Driver.Roots. Most actions end with a Step of Driver.FrameTime, so each input lands
 * in its own frame. Press finds the target method through Scene.Wiring or the control's ancestors
 * and calls it by reflection while the pointer is marked as over UI. Bad input is reported on the
 * output and the run goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns typed commands into taps, drags, button presses and time, as the touch screen and the
/// scene's button wiring would.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command line; false once the run should end.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        // Everything from the first '#' on is ignored, so "tap Home # roof" runs as "tap Home".
        int comment = line.IndexOf('#');
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line)
            .Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        try
        {
            switch (words[0])
            {
                case "tap":
                    // The rest of the line is rejoined with single spaces, so paths with spaces
                    // such as "Main Camera" still resolve.
                    var target = Find(string.Join(" ", words.Skip(1)));
                    var collider = target.GetComponent<Collider2D>();
                    Vector2 point = target.transform.position;
                    // The tap aims at the collider's centre, position plus offset, when there is a
                    // collider, and a down frame is followed by an up frame.
                    Driver.PointerDown(Driver.WorldToScreen(collider != null ? point + collider.offset : point));
                    Driver.Step(Driver.FrameTime);
                    Driver.PointerUp();
                    Driver.Step(Driver.FrameTime);
                    break;
                case "press":
                    // press and move read world x and y from words 1 and 2, e.g. "press 1.5 -2";
                    // the pointer stays down until release.
                    Driver.PointerDown(Point(words));
                    Driver.Step(Driver.FrameTime);
                    break;
                case "move":
                    Driver.PointerMove(Point(words));
                    Driver.Step(Driver.FrameTime);
                    break;
                case "release":
                    Driver.PointerUp();
                    Driver.Step(Driver.FrameTime);
                    break;
                case "ui":
                    // ui takes a one-word path, a method name and an optional integer argument,
                    // which must then match an int parameter.
                    Press(Find(words[1]), words[2], words.Length > 3 ? new object[] { int.Parse(words[3]) } : new object[0]);
                    break;
                case "key":
                    // Key names match case-insensitively; an unknown name throws
                    // ArgumentException, which is reported below.
                    var key = Enum.Parse<KeyCode>(words[1], true);
                    Driver.KeyDown(key);
                    Driver.Step(Driver.FrameTime);
                    break;
                case "wait":
                    // The seconds are parsed with the invariant culture, so "0.5" means half a
                    // second in any locale.
                    Driver.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    // With a path only that subtree is printed; without one, every root is.
                    foreach (var root in words.Length > 1 ? new[] { Find(string.Join(" ", words.Skip(1))) } : Driver.Roots.ToArray())
                    {
                        Show(root, 0, output);
                    }
                    break;
                case "prefs":
                    foreach (var pref in Driver.PrefsLines())
                    {
                        output.WriteLine(pref);
                    }
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("error: unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            output.WriteLine("error: " + line.Trim() + ": " + e.Message);
        }
        // Even a successful command ends the run when a script set QuitRequested during its
        // frames.
        return !Driver.QuitRequested;
    }

    /// <summary>
    /// A press on a UI control wired to method: for one frame the pointer is over UI, on the
    /// control, and the method of the script wired to the control, or else on the control or its
    /// nearest ancestor, is called. A world object, an inactive control, a disabled button or an
    /// image that takes no raycast takes no press.
    /// </summary>
    public static void Press(GameObject control, string method, object[] arguments)
    {
        // Only objects with a RectTransform, as Scene.Ui makes them, count as controls.
        if (!(control.transform is RectTransform))
        {
            throw new ArgumentException(control.name + " is not a UI control");
        }
        var button = control.GetComponent<Button>();
        // The control's own Image and those of its direct children are checked; deeper descendants
        // are not, and a child without an Image yields null, which is skipped.
        var images = Enumerable.Range(0, control.transform.childCount).Select(i => control.transform.GetChild(i).GetComponent<Image>()).Append(control.GetComponent<Image>());
        if (!control.activeInHierarchy || (button != null && !button.enabled) || images.Any(image => image != null && !image.raycastTarget))
        {
            throw new ArgumentException(control.name + " takes no press");
        }
        // A Wiring entry takes precedence; otherwise scripts are searched on the control first,
        // then on each ancestor up to its root.
        var scripts = Scene.Wiring.ContainsKey(control) ? new[] { Scene.Wiring[control] } : Ancestors(control.transform).SelectMany(owner => owner.GetComponents<MonoBehaviour>());
        // GetMethod with a type array needs an exact public instance match: no arguments finds the
        // parameterless overload, one int finds an int parameter.
        var script = scripts
            .Select(component => new { component, info = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, arguments.Select(a => a.GetType()).ToArray(), null) })
            .FirstOrDefault(found => found.info != null);
        if (script == null)
        {
            throw new ArgumentException("no method " + method + " on " + control.name);
        }
        // The pointer moves to the control and goes down only if it is not already, so a press
        // during a drag keeps the drag; nothing releases it afterwards.
        var screen = Driver.WorldToScreen(control.transform.position);
        Driver.PointerMove(screen);
        if (!Driver.PointerIsDown)
        {
            Driver.PointerDown(screen);
        }
        // PointerOverUI stays true through the call and one frame, then is cleared.
        Driver.PointerOverUI = true;
        try
        {
            script.info.Invoke(script.component, arguments);
        }
        catch (TargetInvocationException e)
        {
            // An exception from the called method arrives wrapped; its inner exception is logged
            // and the frame still runs.
            Debug.LogException(e.InnerException);
        }
        Driver.Step(Driver.FrameTime);
        Driver.PointerOverUI = false;
    }

    /// <summary>
    /// An object by its path from its root, e.g. "Home/PopupInfor".
    /// </summary>
    public static GameObject Find(string path)
    {
        // Each segment after the first must name a direct child; among same-named siblings the
        // first wins, and inactive objects are found too.
        string[] names = path.Split('/');
        var found = Driver.Roots.FirstOrDefault(root => root.name == names[0]);
        for (int i = 1; i < names.Length && found != null; i++)
        {
            var parent = found.transform;
            found = Enumerable.Range(0, parent.childCount).Select(c => parent.GetChild(c).gameObject).FirstOrDefault(child => child.name == names[i]);
        }
        if (found == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return found;
    }

    static System.Collections.Generic.IEnumerable<Transform> Ancestors(Transform transform)
    {
        // Yields the transform itself first, then each parent up to the root.
        for (; transform != null; transform = transform.parent)
        {
            yield return transform;
        }
    }

    static Vector2 Point(string[] words)
    {
        // A missing word throws IndexOutOfRangeException, which Run reports.
        return Driver.WorldToScreen(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
    }

    static void Show(GameObject obj, int depth, TextWriter output)
    {
        var position = obj.transform.position;
        // Each level indents two spaces, and positions are world positions with at most two
        // decimals, so 6.21 prints as 6.21 and 3.0 as 3. Only activeSelf is shown, so a child of
        // an inactive parent is not marked.
        string line = new string(' ', depth * 2) + obj.name + (obj.activeSelf ? "" : " (inactive)")
            + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", position.x, position.y);
        var text = obj.GetComponent<Text>();
        var image = obj.GetComponent<Image>();
        var renderer = obj.GetComponent<SpriteRenderer>();
        var animator = obj.GetComponent<Animator>();
        var audio = obj.GetComponent<AudioSource>();
        if (text != null)
        {
            line += " text=\"" + text.text + "\"";
        }
        if (image != null && image.sprite != null)
        {
            line += " sprite=" + image.sprite.name;
        }
        if (renderer != null && renderer.sprite != null)
        {
            line += " sprite=" + renderer.sprite.name;
        }
        // Triggers and the last played clip are listed only when present.
        if (animator != null && animator.triggers.Count > 0)
        {
            line += " triggers=" + string.Join(",", animator.triggers);
        }
        if (audio != null && audio.lastPlayed != null)
        {
            line += " played=" + audio.lastPlayed.name;
        }
        output.WriteLine(line);
        // Children are printed depth first in child order, inactive ones included.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Show(obj.transform.GetChild(i).gameObject, depth + 1, output);
        }
    }
}
