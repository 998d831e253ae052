/*
 * Plays levels through the Play harness and checks boards, costs, wins and unlocks against the
 * game's static state and saved prefs. Each test starts with Play.Later and saved prefs, opens a
 * level through OpenLevel, and compares Play.Slots before and after taps at board points. Turn
 * predicts those slots from the geometry table. Waits of 1.5 s let a level open or a turn finish,
 * and 6 s lets the win panel appear.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>The slots after turning a point, by the turning order of the geometry table.</summary>
    static int[] Turn(int[] slots, int point)
    {
        // Columns 6 to 11 of row point+1 list the six slots round the point in turning order; row
        // 0 is the header.
        var order = Enumerable.Range(6, 6).Select(c => creatTriangle.pointCSV.getInt(point + 1, c)).ToArray();
        var turned = (int[])slots.Clone();
        // Each slot's triangle moves on to the next slot in that order, with the last wrapping to
        // the first: for order [a..f], a's goes to b and f's to a.
        for (int k = 0; k < 6; k++) turned[order[(k + 1) % 6]] = slots[order[k]];
        return turned;
    }

    public static void OpenLevel(int level)
    {
        Play.Do("click startButton");
        // The chapter is (level-1)/6 and the button is level((level-1)%6+1), so level 9 opens
        // chapter 1 and clicks level3. The chapter's onClick is invoked directly and a frame is
        // run so its panel exists before the level click.
        chapterMain.chapterCellList[(level - 1) / 6].GetComponent<Button>().onClick.Invoke();
        Engine.RunFrame();
        Play.Do("click level" + ((level - 1) % 6 + 1), "wait 1.5");
    }

    [Fact]
    public void ChapterListShowsCellsCountersAndMenu()
    {
        Play.Later(Play.Stars(1, 6).Concat(new[] { "totalGoldbean=70", "totalButterfly=9", "savingAdShowTime=100000000000" }).ToArray());
        Play.Do("click startButton");
        Assert.False(MainUIControl.mainPlayUI.activeSelf);
        var cells = chapterMain.chapterCellList;
        Assert.Equal(new[] { "Spring", "Summer", "Autumn", "Winter", "Dawn", "Dusk" }, cells.Select(c => c.GetComponent<chapterCell>().chapterName));
        // Stars on levels 1 to 6 unlock the first two chapters but not the third.
        Assert.Equal(new[] { true, true, false }, cells.Take(3).Select(c => c.GetComponent<Button>().interactable));
        Assert.Equal(6, chapterMain.fullPassLevelCount);
        Assert.Equal("1", Play.Text("chryText"));
        Assert.Equal("70", Play.Text("goldbeanText"));
        Assert.Equal("9", Play.Text("butterflyText"));
        Assert.NotNull(Play.Find("redPointOfButterfly"));

        Play.Do("click menuToggle", "wait 1");
        // Each menu toggle click slides goldbeanToggle over its 1 s wait: out to x 90, then back
        // to -110.
        Assert.Equal(90, Play.Find("goldbeanToggle").transform.localPosition.x);
        Play.Do("click menuToggle", "wait 1");
        Assert.Equal(-110, Play.Find("goldbeanToggle").transform.localPosition.x);

        Play.Do("click backToMainButton");
        Assert.True(MainUIControl.mainPlayUI.activeSelf);
        Assert.False(showChapterList.chapterPanelInstante.activeSelf);
        Play.Do("click startButton");
        Assert.True(Play.Get<Toggle>("menuToggle").isOn);
        Play.NoErrors();
    }

    [Fact]
    public void PlayingALevelPaysTurnsWinsOnceAndOpensTheNext()
    {
        Play.Later("totalButterfly=5");
        preColorTeach.magicLevelCSV.m_ArrayData[2][3] = "1";   // level 1 at triangleLeth 1
        OpenLevel(1);
        Assert.Equal(new Vector3(1, 0, 0), creatTriangle.trianglePointList[1]);
        // Opening the level costs 2 butterflies: 5 become 3.
        Assert.Equal(3, loginStartMode.totalButterfly);
        Assert.Equal(preColorTeach.colorPlanCSV.m_ArrayData[2].Skip(1).Select(int.Parse), Play.Slots());
        var start = Play.Slots();
        Play.Do(Play.TapPoint(3));
        // One tap at point 3 turns its six slots and already marks level 1 won, before the win
        // panel.
        Assert.Equal(Turn(start, 3), Play.Slots());
        Assert.Equal("1", Play.Text("clickCount"));
        Assert.Equal(1, creatTriangle.GameWinPre);

        Play.Do("wait 6");
        Assert.True(creatTriangle.finishEffect.loop);
        Assert.NotNull(Play.Find("winPanel"));
        // The win pays 10 gold beans, saves 2 stars and raises magicLeveling to 2, which unlocks
        // level 2 but not level 3.
        Assert.Equal(10, loginStartMode.totalGoldbean);
        Assert.Equal(2, PlayerPrefs.GetInt("magicLevelStar1"));
        Assert.Equal(2, PlayerPrefs.GetInt("magicLeveling"));

        Play.Do("click winBackButton");
        Assert.False(creatTriangle.finishEffect.loop);
        Play.Do("click chapter00(Clone)");
        Assert.True(showChapterList.chapterPanelInstante.activeSelf);
        Assert.True(level6Panel.clone_matrix == null);
        Assert.Equal("1 **", Play.Text("levelText"));
        Assert.True(Play.Get<Button>("level2").interactable);
        Assert.False(Play.Get<Button>("level3").interactable);
        Play.Do("click level2", "wait 1.5");
        // Level 2's board puts its second point at x 1.4, where level 1's was at 1.
        Assert.Equal(new Vector3(1.4f, 0, 0), creatTriangle.trianglePointList[1]);
        Play.NoErrors();
    }

    [Fact]
    public void TooFewButterfliesRefuseTheLevel()
    {
        Play.Later("totalButterfly=1");
        OpenLevel(1);
        Assert.Null(level6Panel.clone_matrix);
        // With 1 butterfly, below the 2 a level costs, no board is made, nothing is taken and the
        // chapter panel stays up.
        Assert.Equal(1, loginStartMode.totalButterfly);
        Assert.True(showChapterList.chapterPanelInstante.activeSelf);
    }

    [Fact]
    public void TheSixthFullLevelShowsTheChapterPopupOnce()
    {
        Play.Later(Play.Stars(1, 5).Concat(new[] { "magicLeveling=6" }).ToArray());
        OpenLevel(6);
        // Taps at 3, 0 and 0 win level 6, completing the chapter and showing the full-chapter
        // popup with a count of 1.
        Play.Do(Play.TapPoint(3), Play.TapPoint(0), Play.TapPoint(0), "wait 6");
        Assert.Equal("1", Play.Text("fullChapterText"));
        Assert.Equal(1, PlayerPrefs.GetInt("fullChapter1"));
        Play.Do("click fullChapterClose", "click winBackButton", "click chapter00(Clone)");
        Assert.NotNull(Play.Find("presentWon"));
        Assert.Equal("1", Play.Text("chryText"));

        Play.Do("click level6", "wait 1.5", Play.TapPoint(3), Play.TapPoint(0), Play.TapPoint(0), "wait 6");
        // Winning level 6 a second time does not show the popup again.
        Assert.Null(GameObject.Find("getFullChapter(Clone)"));

        Play.Do("click winBackButton", "click chapter00(Clone) 2");
        // Level 7 has no stars yet, so its text is the number and a space.
        Assert.Equal("7 ", Play.Text("levelText"));
        Play.Do("click levelPanelClose");
        Assert.False(chapterCell.level6PanelInstante.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void StepLimitsRefuseTaps()
    {
        Play.Later("magicLeveling=2");
        OpenLevel(2);
        var start = Play.Slots();
        Play.Do(Play.TapPoint(0));
        // A tap at point 0 is refused and changes nothing. Point 4 takes two taps and refuses a
        // third, and clickCount counts only the two accepted.
        Assert.Equal(start, Play.Slots());
        Play.Do(Play.TapPoint(4), Play.TapPoint(4));
        var twice = Play.Slots();
        Assert.Equal(Turn(Turn(start, 4), 4), twice);
        Play.Do(Play.TapPoint(4));
        Assert.Equal(twice, Play.Slots());
        Assert.Equal("2", Play.Text("clickCount"));
    }

    [Fact]
    public void WindmillPointsTurnAfterEverySecondTap()
    {
        Play.Later(Play.Stars(1, 6).Concat(new[] { "magicLeveling=9" }).ToArray());
        OpenLevel(9);
        var start = Play.Slots();
        Play.Do(Play.TapPoint(1));
        Assert.Equal(Turn(start, 1), Play.Slots());
        Play.Do(Play.TapPoint(1), "wait 1.5");
        // The second tap at point 1 also sets off the windmill, which turns point 0 by the end of
        // the 1.5 s wait.
        Assert.Equal(Turn(Turn(Turn(start, 1), 1), 0), Play.Slots());

        // -504 turns its point with the windmill; a tap while it turns is refused and keeps its step;
        // a turn begun before the last one has slid home still sets every triangle in its slot.
        var board = level6Panel.clone_matrix.GetComponent<creatTriangle>();
        var markers = board.GetComponentsInChildren<stepLimit>();
        markers[1].iniStepLimit(-504);
        var before = Play.Slots();
        var slotPositions = board.triangleList.Select(t => t.transform.localPosition).ToArray();
        Play.Do(Play.TapPoint(2), Play.TapPoint(3), Play.TapPoint(2), "wait 2.5");
        // Taps at 2 and 3 are taken and the second tap at 2 is refused; the windmill then turns
        // point 0 and point 1.
        Assert.Equal(Turn(Turn(Turn(Turn(before, 2), 3), 0), 1), Play.Slots());
        Assert.Equal(2, markers[2].remainStep);
        // After the overlapping turns, every triangle is back at a slot position the board started
        // with.
        Assert.Equal(slotPositions, board.triangleList.Select(t => t.transform.localPosition));
        Play.NoErrors();
    }

    [Fact]
    public void AColourSixTriangleSwitchesWithColourFive()
    {
        Play.Later(Play.Stars(1, 6).Concat(new[] { "magicLeveling=12" }).ToArray());
        OpenLevel(12);
        var six = level6Panel.clone_matrix.GetComponent<creatTriangle>().triangleList.Single(t => t.GetComponent<triangleSelf>().triangle_color == 6).GetComponent<triangleSelf>();
        Play.Do(Play.TapPoint(1));
        Assert.Equal(6, six.triangle_color);
        Play.Do(Play.TapPoint(1));
        // The colour-6 triangle stays 6 after one tap at point 1, becomes 5 on the second, and
        // returns to 6 after two taps at point 2.
        Assert.Equal(5, six.triangle_color);
        Play.Do(Play.TapPoint(2), Play.TapPoint(2));
        Assert.Equal(6, six.triangle_color);
        Play.NoErrors();
    }

    [Fact]
    public void WinTypesDecideTheWin()
    {
        foreach (var winType in new[] { 1, 2 })
        {
            Play.Later();
            OpenLevel(1);
            // The second argument of dataFixPre is the win type. With 2, one tap at point 3 wins
            // and records a used time; with 1, it does neither.
            level6Panel.clone_matrix.GetComponent<creatTriangle>().dataFixPre(1, winType, 1, 1);
            Play.Do(Play.TapPoint(3));
            Assert.Equal(winType == 2 ? 1 : 0, creatTriangle.GameWinPre);
            Assert.Equal(winType == 2, creatTriangle.markUsedTotalTime > 0);
        }
    }
}
