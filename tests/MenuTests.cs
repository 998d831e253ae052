using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ExpModeUnlocksAtSixChaptersAndStartsARandomBoard()
    {
        Play.Later("totalButterfly=9");
        Play.Do("click startButton", "click achievementToggle");
        Assert.False(Play.Get<Button>("expModeButton").interactable);
        Assert.Equal("0/6", Play.Text("lockProgress"));

        Play.Later(Play.Stars(1, 36).Concat(new[] { "totalButterfly=9" }).ToArray());
        Play.Do("click startButton", "click achievementToggle");
        Assert.True(Play.Get<Button>("expModeButton").interactable);
        Assert.False(Play.Get<Button>("superModeButton").interactable);
        Play.Do("click expModeButton", "wait 1.5");
        Assert.Equal(6, loginStartMode.totalButterfly);
        Assert.False(showChapterList.chapterPanelInstante.activeSelf);
        Assert.True(MainUIControl.gamePlayUI.activeSelf);
        Assert.Equal(24, Play.Slots().Length);
        Assert.All(Play.Slots().GroupBy(c => c), g => Assert.True(g.Count() <= 4));
        Assert.Equal(999, level6Panel.clone_matrix.GetComponentInChildren<stepLimit>().remainStep);
        Play.NoErrors();
    }

    [Fact]
    public void SuperModeOpensAfterTheLoginDays()
    {
        var yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        Play.Later("loginDayCount=5", "lastLoginDay=" + yesterday);
        Assert.Equal(0, PlayerPrefs.GetInt("superModeUnlock"));
        Play.Later("loginDayCount=6", "lastLoginDay=" + yesterday, "totalButterfly=9");
        Assert.Equal(1, PlayerPrefs.GetInt("superModeUnlock"));
        Play.Do("click startButton", "click achievementToggle");
        Assert.True(Play.Get<Button>("superModeButton").interactable);
        Play.Do("click superModeButton", "wait 1.5");
        Assert.Equal(4, loginStartMode.totalButterfly);
        Assert.Equal(12, level6Panel.clone_matrix.GetComponentInChildren<stepLimit>().remainStep);
        Play.NoErrors();
    }

    [Fact]
    public void AModeWinKeepsTheBestTimeAndPays()
    {
        Play.Later(Play.Stars(1, 36).Concat(new[] { "totalButterfly=9" }).ToArray());
        Play.Do("click startButton", "click achievementToggle", "click expModeButton", "wait 1.5");
        var ui = MainUIControl.gamePlayUI.GetComponent<gamePlayUI>();
        foreach (var time in new[] { 12.5f, 20f })
        {
            creatTriangle.markUsedTotalTime = time;
            ui.StartCoroutine(ui.showWinPanel());
            Play.Do("wait 0.1");
        }
        Assert.Equal(12.5f, PlayerPrefs.GetFloat("markUsedTotalTime", 999f));
        Assert.Equal("12.5", Play.Text("bestTime"));
        Assert.Equal(40, loginStartMode.totalGoldbean);
        Assert.Equal(0, PlayerPrefs.GetInt("magicLevelStar999"));
    }

    [Fact]
    public void AchievementPanelShowsChaptersAndItsHelp()
    {
        Play.Later(Play.Stars(1, 6).Concat(new[] { "superModeUnlock=1" }).ToArray());
        Play.Do("click startButton", "click achievementToggle");
        Assert.Equal("1", Play.Text("totalChry"));
        Assert.Null(Play.Find("loginDay"));

        Play.Do("click expModeInform");
        var help = achievement.helpPanel;
        Assert.Equal("1/6", Play.Text("helpText"));
        Assert.NotNull(Play.Find("normalModeTeach"));
        Play.Do("click superModeInform");
        Assert.Same(help, achievement.helpPanel);
        Assert.Equal("1/7", Play.Text("helpText"));
        Assert.Null(Play.Find("normalModeTeach"));
        Play.Do("click helpClose");
        Assert.False(achievement.helpPanel);

        Play.Do("click achievementToggle");
        Assert.False(chapterMain.achievementPanelInstante);
        Play.NoErrors();
    }

    [Fact]
    public void ShopChoosesBuysAndRefusesSkins()
    {
        Play.Later(Play.Stars(1, 12).Concat(new[] { "totalGoldbean=1500" }).ToArray());
        Play.Do("click startButton", "click goldbeanToggle");
        var cells = goldbeanPanel.skinList.Select(c => c.GetComponent<skinCellUI>()).ToArray();
        Assert.Equal(new[] { "Daisy", "Rose", "Lotus", "Orchid", "Tulip", "Chrysanthemum" }, cells.Select(c => c.skinNameText.text));
        Assert.Equal("1000", cells[1].priceText.text);
        Assert.True(cells[0].Usedtext.activeSelf);

        Play.Do("click skinToggle 2");
        Assert.Equal(500, loginStartMode.totalGoldbean);
        Assert.True(cells[1].Usedtext.activeSelf && !cells[0].Usedtext.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("usedSkinPlankey"));
        Assert.Same(cells[1].skinPlan, skinCellUI.usedSkinPlan);

        Play.Do("click skinToggle 3");
        Assert.False(cells[2].GetComponentInChildren<Toggle>().isOn);
        Assert.True(cells[1].GetComponentInChildren<Toggle>().isOn && cells[1].Usedtext.activeSelf);
        Assert.Equal(1, skinCellUI.usedSkinPlankey);

        Play.Do("click skinToggle 2");
        Assert.True(cells[1].GetComponentInChildren<Toggle>().isOn && cells[1].Usedtext.activeSelf);
        Play.Do("click skinToggle 1", "click skinToggle 2");
        Assert.Equal(500, loginStartMode.totalGoldbean);

        Play.Later("usedSkinPlankey=1");
        LevelTests.OpenLevel(1);
        var triangle = level6Panel.clone_matrix.GetComponent<creatTriangle>().triangleList[0].GetComponent<triangleSelf>();
        Assert.Equal("flower/1/" + triangle.triangle_color, triangle.GetComponent<SpriteRenderer>().sprite.name.Replace("(Clone)", ""));
        Play.NoErrors();
    }

    [Fact]
    public void UpgradesTakeBeansUntilMax()
    {
        Play.Later("totalGoldbean=150");
        Play.Do("click startButton", "click goldbeanToggle");
        Assert.Equal("5>>>8", Play.Text("ADGetUpdateText"));
        Assert.Equal("180>>>120", Play.Text("ADTimeDecresedText"));
        Play.Do("click ADGetUpdateButton");
        Assert.Equal(1, PlayerPrefs.GetInt("recoveryLevel"));
        Assert.Equal(50, loginStartMode.totalGoldbean);
        Assert.Equal("8>>>12", Play.Text("ADGetUpdateText"));
        Assert.Equal("300", Play.Text("ADGetUpdatePriceText"));
        Assert.False(Play.Get<Button>("ADGetUpdateButton").interactable);

        Play.Later("recoveryLevel=3", "ADTimeLevel=3");
        Play.Do("click startButton", "click goldbeanToggle");
        var shop = UnityEngine.Object.FindObjectOfType<goldbeanPanel>();
        Assert.Equal("20 is MAX", shop.ADGetUpdateText.text);
        Assert.Equal("60 is MAX", shop.ADTimeDecresedText.text);
        Assert.Null(Play.Find("ADGetUpdateButton"));
        Play.NoErrors();
    }
}
