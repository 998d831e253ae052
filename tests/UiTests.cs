using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class UiTests
{
    [Fact]
    public void GameCenterReportsAndShowsOnlyWhenSignedIn()
    {
        Play.ResetStatics();
        var signedOut = new GameCenterManager();
        signedOut.ReportProgress("chapters", 50);
        signedOut.ReportScore("best", 7);
        signedOut.ShowAchievements();
        Assert.Empty(Social.records);
        signedOut.ShowLeaderboard();
        Assert.Equal(new[] { "signed in as the local player" }, Social.records);

        Play.Later();
        Social.records.Clear();
        MainUIControl.gamecenterEnter.ReportProgress("chapters", 50);
        MainUIControl.gamecenterEnter.ReportScore("best", 7);
        MainUIControl.gamecenterEnter.ShowAchievements();
        MainUIControl.gamecenterEnter.ShowLeaderboard();
        Assert.Equal(new[] { "progress chapters 50", "score best 7", "achievements shown", "leaderboard shown" }, Social.records);
    }

    [Fact]
    public void CreditsOpenOnceAndClose()
    {
        Play.Later();
        Play.Do("click authorsButton", "click authorsButton");
        Assert.Single(Regex.Matches(Program.Show(), "authorListPanel"));
        Play.Do("click authorClose");
        Assert.False(authorList.authorListPanel);
        Play.Do("click authorsButton");
        Assert.NotNull(Play.Find("authorListPanel(Clone)"));
        Play.NoErrors();
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Play.Later();
        Assert.False(Program.Execute("click quitButton", new System.IO.StringWriter()));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void OpenAndCloseOnReleaseOnly()
    {
        Play.Later();
        var open = Play.Find("rulesOpen").transform.position;
        Input.Press(open.x, open.y);
        Engine.RunFrames(3);
        Assert.Null(Play.Find("rulesCard"));
        Input.Release();
        Engine.RunFrame();
        Assert.NotNull(Play.Find("rulesCard"));
        Play.Do("click rulesClose");
        Assert.Null(Play.Find("rulesCard"));
        Play.NoErrors();
    }

    [Fact]
    public void TutorialDemoFliesInThenShowsTheSecond()
    {
        Play.Later();
        Play.Do("click startButton", "click achievementToggle", "click expModeInform");
        var pieces = normalModeTeach._01show.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        Assert.All(pieces, p => Assert.True(p.position.y > 5f));
        Play.Do("wait 2.3");
        Assert.Equal(new[] { -1.0, 0.0, 1.0 }, pieces.Select(p => Math.Round(p.position.x, 3)));
        Assert.All(pieces, p => Assert.Equal(0f, p.position.y, 3));
        Play.Do("wait 3.3");
        Assert.False(normalModeTeach._01show.activeSelf);
        Assert.True(normalModeTeach._02show.activeSelf);
        Play.NoErrors();
    }
}
