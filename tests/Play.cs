// Test helper: starts the example's own scene on a fresh PlayerPrefs file, with every static of the
// game and the stand-in set back to its first value, and runs typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static Dictionary<FieldInfo, object> first;

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is ICollection && !(value is string)) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    public static void ResetStatics()
    {
        var fields = new[] { typeof(creatTriangle), typeof(Engine) }.Select(t => t.Assembly).SelectMany(a => a.GetTypes())
            .Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (first == null) first = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
        foreach (var pair in first) pair.Key.SetValue(null, Copy(pair.Value));
    }

    /// <summary>Starts the game; each pref is "key=value" (an int, a float with f, or a string).</summary>
    public static void Start(bool tgsdk, params string[] prefs)
    {
        ResetStatics();
        var file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs.Select(p => p.Split('=')).Select(p =>
            p[0] + "\t" + (int.TryParse(p[1], out _) ? "int" : p[1].EndsWith("f") ? "float" : "string") + "\t" + p[1].TrimEnd('f')));
        Program.Start(file, tgsdk);
    }

    /// <summary>A player who has finished the tutorial; the last ad was just shown.</summary>
    public static void Later(params string[] prefs)
    {
        Start(false, new[] { "startEver=1", "magicLeveling=1", "savingAdShowTime=" + DateTime.UtcNow.ToFileTimeUtc() }.Concat(prefs).ToArray());
    }

    public static string Do(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines) Program.Execute(line, output);
        return output.ToString();
    }

    public static string[] Stars(int from, int to) { return Enumerable.Range(from, to - from + 1).Select(i => "magicLevelStar" + i + "=2").ToArray(); }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    /// <summary>The colours of the board's slots, in slot order.</summary>
    public static int[] Slots() { return level6Panel.clone_matrix.GetComponent<creatTriangle>().triangleList.Select(t => t.GetComponent<triangleSelf>().triangle_color).ToArray(); }

    public static void NoErrors() { Assert.Empty(UnityEngine.Debug.errors); }

    /// <summary>The world position of a board point, 0-6 being the centre and the inner ring.</summary>
    public static string TapPoint(int point)
    {
        var p = creatTriangle.trianglePointList[point];
        return FormattableString.Invariant($"tap {p.x} {p.y}");
    }
}
