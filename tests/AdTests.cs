/*
 * Checks the rewarded-ad flows end to end through the Play harness, with each test setting the
 * switches of the Unity Ads and TGSDK classes. Each test starts the game from saved preference
 * strings and a flag passed as tgsdk, reaches an ad panel by clicking named objects, and then
 * waits in game seconds. A shown ad answers on the next frame, so a wait of 0.1 lets the result
 * callback land. The assertions then read saved prefs, static counters and visible texts to see
 * what was paid and which panel is left.
 */
using System;
using Together;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests
{
    /// <summary>A player whose ad wait has long passed, with the ad panel open from the butterfly panel.</summary>
    static void OpenAdPanel(bool tgsdk, Action setUp = null)
    {
        // savingAdShowTime is in FILETIME ticks of 100 ns, so 100000000000 is ten thousand seconds
        // after the 1601 epoch, far enough back that the ad wait is over.
        Play.Start(tgsdk, new[] { "startEver=1", "magicLeveling=1", "savingAdShowTime=100000000000" });
        Play.Do("click startButton");
        setUp?.Invoke();
        Assert.NotNull(Play.Find("redPointOfButterfly"));
        Play.Do("click butterflyToggle", "click butterflyADButton");
        Assert.NotNull(Play.Find("ADPanel(Clone)"));
    }

    static void AssertButterflyReward()
    {
        // The player starts with 10 butterflies, and a finished ad adds 5, giving 15 and the "+5"
        // text.
        Assert.Equal(15, loginStartMode.totalButterfly);
        Assert.Equal(15, PlayerPrefs.GetInt("totalButterfly"));
        Assert.Equal("+5", Play.Text("butterflyItemText"));
        Assert.True(butterFlyTest._decadeTimeADD < 1);
        // 100000000 ticks is ten seconds, so the saved ad time must have been reset to about now.
        Assert.True(DateTime.UtcNow.ToFileTimeUtc() - long.Parse(PlayerPrefs.GetString("savingAdShowTime")) < 100000000);
        Assert.Null(Play.Find("ADinformPanel"));
        Assert.Null(Play.Find("redPointOfButterfly"));
    }

    [Fact]
    public void UnityAdsPaysButterfliesAndCloses()
    {
        OpenAdPanel(false);
        Play.Do("click ADContinueButton", "wait 0.1");
        AssertButterflyReward();
        // Closing takes more than 1 s and no more than 1.4 s: the panel is still there after the
        // first wait and gone after 0.4 more.
        Play.Do("click ADClosePanel", "wait 1");
        Assert.NotNull(Play.Find("ADPanel(Clone)"));
        Play.Do("wait 0.4");
        Assert.Null(Play.Find("ADPanel(Clone)"));
        Play.NoErrors();
    }

    /// <summary>Level 1 won, then the win panel's finish bonus: an ad that pays the win's 10 gold beans again.</summary>
    static void FinishBonus(bool tgsdk)
    {
        // A save time of now means the ad wait has not passed, unlike the panel opened from the
        // butterfly button.
        Play.Start(tgsdk, "startEver=1", "magicLeveling=1", "savingAdShowTime=" + DateTime.UtcNow.ToFileTimeUtc());
        LevelTests.OpenLevel(1);
        Play.Do(Play.TapPoint(3), "wait 6", "click finishBanus", "click ADContinueButton", "wait 0.1");
        Assert.False(MainUIControl.gamePlayUI.GetComponent<gamePlayUI>().finishBanus.activeSelf);
        // The win's 10 gold beans plus the same 10 again from the ad give 20.
        Assert.Equal(20, PlayerPrefs.GetInt("totalGoldbean"));
        Assert.Equal("+10", Play.Text("goldbeanItemText"));
    }

    [Fact]
    public void UnityAdsTimesOutRetriesAndASkippedAdPaysNothing()
    {
        // With isSupported false, IsReady stays false. There is no retry button at 4.5 s, but the
        // state is LoadFaild by 5.5 s, so the time-out falls between the two.
        OpenAdPanel(false, () => Advertisement.isSupported = false);
        Play.Do("click ADContinueButton", "wait 4.5");
        Assert.Null(Play.Find("ADRetryButton"));
        Play.Do("wait 1");
        Assert.Equal(AdsManager.PlayAdsState.LoadFaild, Play.Get<AdsManager>("ADPanel(Clone)").mPlayADState);
        Advertisement.isSupported = true;
        Play.Do("click ADRetryButton", "wait 0.1");
        AssertButterflyReward();

        OpenAdPanel(false);
        // Show reads nextResult when it is called, so it is set before the continue click. A
        // skipped ad leaves the 10 butterflies and keeps the inform panel open.
        Advertisement.nextResult = ShowResult.Skipped;
        Play.Do("click ADContinueButton", "wait 0.1");
        Assert.Equal(10, loginStartMode.totalButterfly);
        Assert.NotNull(Play.Find("ADinformPanel"));
        Play.NoErrors();
    }

    [Fact]
    public void UnityAdsRewardBranches()
    {
        OpenAdPanel(false, () => Play.Do("click chapter00(Clone)"));
        // levelInQuest 3 sends the reward to level 3, whose saved stars become 2 and whose cell
        // reads "3 **".
        Play.Get<AdsManager>("ADPanel(Clone)").levelInQuest = 3;
        Play.Do("click ADContinueButton", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("magicLevelStar3"));
        Assert.Equal("3 **", chapterCell.level6PanelInstante.GetComponent<level6Panel>().levelCellList[2].GetComponentInChildren<UnityEngine.UI.Text>().text);

        FinishBonus(false);
        Play.NoErrors();
    }

    [Fact]
    public void TgsdkPaysTheFinishBonusRetriesAndFails()
    {
        FinishBonus(true);

        // With adLoadable false, CouldShowAd stays false, so nothing is paid by 5.5 s; the retry
        // succeeds once it is set back.
        OpenAdPanel(true, () => TGSDK.adLoadable = false);
        Play.Do("click ADContinueButton", "wait 5.5");
        Assert.Equal(10, loginStartMode.totalButterfly);
        TGSDK.adLoadable = true;
        Play.Do("click ADRetryButton", "wait 0.1");
        AssertButterflyReward();

        // nextShowFails makes the next frame call the failed callback, leaving the panel in the
        // Failed state with no butterflies paid.
        OpenAdPanel(true, () => TGSDK.nextShowFails = true);
        Play.Do("click ADContinueButton", "wait 0.1");
        Assert.Equal(10, loginStartMode.totalButterfly);
        Assert.Equal(yomobAD.PlayAdsState.Failed, Play.Get<yomobAD>("ADPanel(Clone)").mPlayADState);
        Play.Do("click ADBackCloseButton", "wait 1.4");
        Assert.Null(Play.Find("ADPanel(Clone)"));
        Play.NoErrors();
    }
}
