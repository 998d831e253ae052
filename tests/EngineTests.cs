/*
 * Checks the engine behaviours the game scripts rely on, then the CSV reader. The engine test
 * registers a prefab, instantiates it and steps frames by hand to see when Start, a tween's
 * completion and Destroy take effect. The CSV test loads the same table from a temp file and from
 * a TextAsset and checks that both give the same lookups.
 */
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class EngineTests
{
    class Probe : MonoBehaviour
    {
        public int value;
        public int seenAtStart = -1;
        public List<int> list = new List<int>();
        void Start() { seenAtStart = value; }
    }

    [Fact]
    public void EngineRulesTheScriptsRestOn()
    {
        Play.Later();
        var prefab = Engine.Register("test/probe", new GameObject("probe", typeof(Probe)));
        prefab.GetComponent<Probe>().list.Add(1);
        var copy = (GameObject)Object.Instantiate(Resources.Load("test/probe", typeof(GameObject)));
        copy.GetComponent<Probe>().value = 7;
        copy.GetComponent<Probe>().list.Add(2);
        Engine.RunFrame();
        // Start runs on the frame after Instantiate, so it sees the 7 set in between. The prefab's
        // list keeps only 1, so the copy got a list of its own.
        Assert.Equal(7, copy.GetComponent<Probe>().seenAtStart);
        Assert.Equal(new[] { 1 }, prefab.GetComponent<Probe>().list);

        bool done = false;
        copy.transform.DOScale(Vector3.zero, 1f).OnComplete(() => done = true);
        // A 1 s tween is not done after 29 frames and is done on the 30th, which fixes the frame
        // step at 1/30 s.
        Engine.RunFrames(29);
        Assert.False(done);
        Engine.RunFrame();
        Assert.True(done);

        Object.Destroy(copy);
        Engine.RunFrame();
        // Destroy takes effect on the next frame, after which the reference compares equal to null
        // and tests false.
        Assert.True(copy == null);
        Assert.False(copy);
    }
}

public class CsvTests
{
    [Fact]
    public void LoadsFromAFileOrATextAssetAndLooksUpByRowAndKey()
    {
        var dir = Path.GetTempPath();
        File.WriteAllText(Path.Combine(dir, "table.csv"), "id,name,count\n4,four,40\n9,nine,90\n");
        var fromFile = new CSV();
        fromFile.loadFile(dir, "table.csv");
        var fromAsset = new CSV();
        // This text has a blank line between the rows, which must be skipped for both loads to
        // count 2 rows.
        fromAsset.loadFileFromPre(new TextAsset { text = "id,name,count\n4,four,40\n\n9,nine,90\n" });

        foreach (var csv in new[] { fromFile, fromAsset })
        {
            Assert.Equal(2, csv.getRowCount());
            // Rows and columns count from 0, with the header as row 0, so (2, 2) is the count of
            // the second data row, 90. The ByString lookups find a row by its first field.
            Assert.Equal(90, csv.getInt(2, 2));
            Assert.Equal("four", csv.getString(1, 1));
            Assert.Equal(40, csv.getIntByString(4, "count"));
            Assert.Equal("nine", csv.getStringByString(9, "name"));
            // An id not in the table, an unknown column name and an unloaded file give the values
            // pinned here rather than an exception.
            Assert.Equal(2, csv.getIntByString(5, "count"));
            Assert.Equal("nine", csv.getStringByString(9, "nothing"));
            Assert.Equal("2", csv.getStringByString(1, "name"));
        }

        var missing = new CSV();
        missing.loadFile(dir, "no-such-table.csv");
        Assert.Equal(1, missing.getIntByString(4, "count"));
        Assert.Equal("1", missing.getStringByString(4, "name"));
    }
}
