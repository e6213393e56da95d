/*
 * Turns a player's typed actions into engine calls and prints the resulting screen. Act splits a
 * line into a word and an optional argument. Wait runs whole frames. Trigger hands a tagged
 * collider to the object carrying gameplay. Any other word is looked up as a public method on the
 * scene's behaviours, then on AdsManager.Instance, and invoked through Engine.Call, followed by
 * one frame. Show first flushes the messages the scripts gathered, then prints every active root
 * object through Describe, which recurses into active children, and ends with all saved prefs.
 */
using System.Globalization;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part that faces the player: takes one action a line and prints the screen.
/// </summary>
public static class Player
{
    public const float FrameTime = 1 / 60f;

    /// <summary>`wait seconds`, `trigger tag`, or `method [argument]`: a click on a button wired to that method.</summary>
    public static void Act(string line)
    {
        // The line splits into at most two parts, so in "levelselection 2" the argument is "2",
        // and any further spaces stay inside the argument.
        var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (words.Length == 0) return;
        var argument = words.Length > 1 ? words[1] : null;
        if (words[0] == "wait")
        {
            if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Console.WriteLine("wait takes seconds");
            // A failed parse leaves seconds at 0, so no frame runs; wait 3.1 gives 3.1 × 60 = 186
            // frames, cut short once a script quits.
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0 && !Engine.Quitting; frames--) Engine.Frame(FrameTime);
        }
        else if (words[0] == "trigger") Drive(argument);
        else Click(words[0], argument);
    }

    /// <summary>The car drives into a trigger; the gameplay object receives it, as the car's own script would.</summary>
    static void Drive(string tag)
    {
        var trigger = GameObject.FindGameObjectWithTag(tag)?.GetComponent<Collider>();
        var car = Engine.Objects.Find(o => o.GetComponent<gameplay>() != null);
        if (trigger == null || car == null)
        {
            Console.WriteLine($"no trigger tagged {tag} here");
            return;
        }
        Engine.Trigger(car, trigger);
        Engine.Frame(FrameTime);
    }

    static void Click(string method, string argument)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // DeclaredOnly keeps inherited methods such as StartCoroutine from matching. The first
        // behaviour in scene order that declares the name wins, and AdsManager is asked last.
        var (target, info) = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Append<object>(AdsManager.Instance)
            .Select(t => (t, t.GetType().GetMethod(method, flags))).FirstOrDefault(f => f.Item2 != null);
        if (target == null)
        {
            Console.WriteLine($"nothing answers {method}");
            return;
        }
        var parameters = info.GetParameters();
        object[] args;
        try
        {
            // Every parameter receives the same converted argument, and a missing argument for an
            // int parameter fails here and prints the expected types.
            args = parameters.Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        }
        catch (Exception)
        {
            Console.WriteLine($"{method} takes {string.Join(", ", parameters.Select(p => p.ParameterType.Name))}");
            return;
        }
        Engine.Call(target, method, args);
        Engine.Frame(FrameTime);
    }

    /// <summary>What the scripts printed, then the scene: each active object with what it shows, then the prefs.</summary>
    public static void Show()
    {
        Engine.Flush();
        Console.WriteLine($"[{Engine.SceneName}]");
        foreach (var o in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf)) Console.WriteLine("  " + Describe(o));
        Console.WriteLine("  prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => $"{p.Key}={p.Value}")));
    }

    static string Describe(GameObject o)
    {
        var s = o.name;
        if (o.GetComponent<Text>() is Text text) s += $" \"{text.text}\"";
        if (o.GetComponent<Image>() is Image image) s += $" [{image.sprite?.name}]";
        if (o.GetComponent<Button>() is { interactable: false }) s += " locked";
        if (o.transform.position != Vector3.Zero) s += " at " + o.transform.position.ToString("0.##", CultureInfo.InvariantCulture);
        if (o.transform.rotation != Quaternion.Identity) s += " faces " + o.transform.forward.ToString("0.##", CultureInfo.InvariantCulture);
        // Enumerating a transform yields its children; inactive children are left out together
        // with everything under them.
        var shown = o.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => Describe(c.gameObject)).ToList();
        return shown.Count == 0 ? s : s + " { " + string.Join(", ", shown) + " }";
    }
}
