// The console start: builds the scene, then reads typed commands (show, click NAME [N], tap X Y, wait S, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument not starting with "--" names the PlayerPrefs file, else
        // "playerprefs.txt"; the arguments "--tgsdk save.txt" give save.txt and the TGSDK ad
        // panel.
        var prefs = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "playerprefs.txt";
        Start(prefs, args.Contains("--tgsdk"));
        string line;
        // Engine.quit is tested before each read, so no line is read once the game has quit; the
        // end of input or a false from Execute also stops the loop.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (!Execute(line, Console.Out)) break;
        }
    }

    /// <summary>Builds the scene with PlayerPrefs in the named file and runs its first frame.</summary>
    public static void Start(string prefsFile, bool tgsdk)
    {
        PlayerPrefs.filePath = prefsFile;
        Scene.Build(tgsdk);
        Engine.RunFrame();
    }

    /// <summary>
    /// Returns false on quit or once the game has set Engine.quit. int.Parse and float.Parse run on
    /// the raw words, so a missing or unreadable number for click, tap or wait throws from this
    /// method.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        // Runs of spaces collapse, so "  click  level1   2 " gives click, level1 and 2; a blank
        // line gives no words and is skipped.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "show": output.Write(Show()); break;
            case "click": output.WriteLine(Click(words.Length > 1 ? words[1] : "", words.Length > 2 ? int.Parse(words[2]) : 1)); break;
            case "tap":
                Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                output.WriteLine("tapped " + words[1] + " " + words[2]);
                break;
            case "wait":
                Engine.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                output.WriteLine("waited " + words[1] + " s");
                break;
            case "quit": return false;
            default: output.WriteLine("commands: show, click NAME [N], tap X Y, wait S, quit"); break;
        }
        if (Engine.quit) output.WriteLine("the game quit");
        return !Engine.quit;
    }

    /// <summary>
    /// The press and the release each get their own frame, so the game sees the touch go down and
    /// come up in separate frames.
    /// </summary>
    public static void Tap(float x, float y)
    {
        Input.Press(x, y);
        Engine.RunFrame();
        Input.Release();
        Engine.RunFrame();
    }

    /// <summary>The Nth active object so named, in show's order: a Button's onClick, a Toggle flips, else a tap at the object.</summary>
    public static string Click(string name, int n = 1)
    {
        // Uses the same depth-first order as Show, roots included. n counts from 1, so "click
        // level1 2" takes the second match, and an n of 0 or less finds nothing.
        var go = Engine.Roots().SelectMany(Tree).Where(g => g.name == name).ElementAtOrDefault(n - 1);
        if (!go) return "no active object named " + name + (n > 1 ? " " + n : "");
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        if (button)
        {
            if (!button.interactable) return name + " is not interactable";
            Engine.Guard(() => button.onClick.Invoke());
        }
        else if (toggle) Engine.Guard(() => toggle.isOn = !toggle.isOn);
        else
        {
            Tap(go.transform.position.x, go.transform.position.y);
            return "clicked " + name;
        }
        Engine.RunFrame();
        return "clicked " + name;
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        // Yields the object first, then each child whose own active flag is set, depth first; an
        // inactive child is skipped together with everything under it.
        return new[] { go }.Concat(go.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject)));
    }

    public static string Show()
    {
        var text = new StringBuilder();
        foreach (var root in Engine.Roots()) Show(root, 0, text);
        return text.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder text)
    {
        var line = new StringBuilder(new string(' ', depth * 2) + go.name);
        var label = go.GetComponent<Text>();
        if (label) line.Append(" \"" + label.text + "\"");
        var toggle = go.GetComponent<Toggle>();
        if (toggle) line.Append(toggle.isOn ? " [on]" : " [off]");
        var button = go.GetComponent<Button>();
        if (button && !button.interactable) line.Append(" (disabled)");
        text.AppendLine(line.ToString());
        var board = go.GetComponent<creatTriangle>();
        // For the board, only the slot colours and the step markers are listed; the return skips
        // its children, so the single triangles never get lines of their own.
        if (board)
        {
            text.AppendLine(new string(' ', depth * 2 + 2) + "slots: " + string.Join(" ", board.triangleList.Select(t => t.GetComponent<triangleSelf>().triangle_color)));
            var markers = go.GetComponentsInChildren<stepLimit>();
            for (int i = 0; i < markers.Length; i++)
                text.AppendLine(new string(' ', depth * 2 + 2) + "point " + i + " " + markers[i].transform.position + " steps " + (markers[i].neverShow ? "-" : markers[i].remainStep.ToString()));
            return;
        }
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1, text);
    }
}
