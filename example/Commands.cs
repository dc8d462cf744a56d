// The player's input read as commands, one a line (shared/scope.md lists them).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one input line into an action on the running scene. Commands that name a script resolve it
/// through Type, which searches the game's assembly and then UnityEngine's, and through Script,
/// which takes the first matching component in the scene. Get then walks a dotted path by
/// reflection, and Format and Content print the result. Failures are thrown for the caller to
/// report.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Non-public instance members are included, so Get can also read private fields.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Run(string line)
    {
        // The line splits into at most two pieces, so the argument keeps its inner spaces for
        // click's number.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                Engine.Tap(arg == "ui");
                Engine.Frame();
                break;
            case "wait":
                // Seconds become a whole number of frames: with a FrameTime of 0.02, "wait 0.5"
                // runs 25 frames, and less than half a frame runs none.
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime); i > 0; i--) Engine.Frame();
                break;
            case "click":
                var call = arg.Split(' ');
                var (script, method) = Script(call[0]);
                // Only public methods are found. "click Type.method 3" passes the int 3; without a
                // number, the method gets no arguments.
                script.GetType().GetMethod(method).Invoke(script, call.Length > 1 ? new object[] { int.Parse(call[1]) } : null);
                break;
            case "get":
                Console.WriteLine(arg + " = " + Format(Get(arg)));
                break;
            case "show":
                var g = GameScene.Find(arg);
                Console.WriteLine(g == null ? arg + ": none" : arg + ": " + (g.activeInHierarchy ? "active" : "inactive") + Content(g));
                break;
            case "add":
                var added = new GameObject(arg);
                // The component is added while the object is inactive and only then activated, as
                // the scene's roots are.
                added.SetActive(false);
                added.AddComponent(Type(arg));
                added.SetActive(true);
                break;
            case "gui":
                Engine.Gui();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // TYPE.MEMBER.MEMBER…: the scene's TYPE script, then fields or properties; a number indexes a list.
    public static object Get(string path)
    {
        // For "gameController.bearConstruct.0.bearGotNeedsNum", Script returns the controller and
        // "bearConstruct.0.bearGotNeedsNum". The loop then reads the array field, takes item 0 and
        // reads that item's field.
        var (value, rest) = Script(path);
        foreach (var name in rest.Split('.'))
        {
            if (int.TryParse(name, out int i)) { value = ((IList)value)[i]; continue; }
            var type = value.GetType();
            var field = type.GetField(name, Members);
            // A field wins over a property of the same name.
            value = field != null ? field.GetValue(value) : type.GetProperty(name, Members).GetValue(value);
        }
        return value;
    }

    static (object, string) Script(string path)
    {
        var parts = path.Split('.', 2);
        var type = Type(parts[0]);
        // The first component in any object's hierarchy that is of the type, or derives from it,
        // is used.
        var script = Engine.All().SelectMany(g => g.GetComponentsInChildren<Component>()).FirstOrDefault(type.IsInstanceOfType)
            ?? throw new ArgumentException("no " + parts[0] + " in the scene");
        return (script, parts.Length > 1 ? parts[1] : "");
    }

    static Type Type(string name) =>
        new[] { typeof(gameController).Assembly, typeof(GameObject).Assembly }.Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
        ?? throw new ArgumentException("no script " + name);

    /// <summary>
    /// Strings are tested before IEnumerable because a string is itself enumerable and would print
    /// as a list of characters. Floats show up to three decimals with a dot.
    /// </summary>
    static string Format(object value) =>
        value is string s ? s
        : value is IEnumerable list ? "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]"
        : value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture)
        : value?.ToString() ?? "null";

    static string Content(GameObject g)
    {
        // A UI Text is preferred to a TextMeshPro text. With neither, the Image's sprite name is
        // shown, otherwise nothing.
        var text = g.GetComponent<Text>()?.text ?? g.GetComponent<TMP_Text>()?.text;
        if (text != null) return ", text \"" + text + "\"";
        var image = g.GetComponent<Image>();
        return image?.sprite != null ? ", sprite " + image.sprite.name : "";
    }
}
