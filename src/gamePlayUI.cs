using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The game screen: the tap count, and the win panel that books the win.
/// </summary>
public class gamePlayUI : MonoBehaviour {

	public static int awardGoldbean;   //本局胜利奖励的金豆
	public Text clickCountText;
	public GameObject winPanel;
	public GameObject finishBanus;
	public Button backButton;

	void Start () {
		backButton.onClick.AddListener(backToChapter);
		finishBanus.GetComponent<Button>().onClick.AddListener(showFinishBanusAD);
	}

	public void clickShow()
	{
		clickCountText.text = creatTriangle.clickTimeCount.ToString();
	}

	/// <summary>
	/// Levels 1-998 save their stars and open the next level; exp and super mode keep their best
	/// time. The tutorial (level 0) books nothing.
	/// </summary>
	public IEnumerator showWinPanel()
	{
		if (creatTriangle.magicLevel == 0)
		{
			yield break;
		}
		if (creatTriangle.magicLevel < 999)
		{
			PlayerPrefs.SetInt("magicLevelStar" + creatTriangle.magicLevel, chapterMain.startKey);
			if (PlayerPrefs.GetInt("magicLeveling") <= creatTriangle.magicLevel)
			{
				PlayerPrefs.SetInt("magicLeveling", creatTriangle.magicLevel + 1);
			}
			chapterMain.fullChapterFunction();
		}
		else if (creatTriangle.GameType == 4 && creatTriangle.markUsedTotalTime < PlayerPrefs.GetFloat("markUsedTotalTime", 999f))
		{
			PlayerPrefs.SetFloat("markUsedTotalTime", creatTriangle.markUsedTotalTime);
		}
		else if (creatTriangle.GameType == 5 && creatTriangle.markUsedTotalTime < PlayerPrefs.GetFloat("markSuperUsedTotalTime", 999f))
		{
			PlayerPrefs.SetFloat("markSuperUsedTotalTime", creatTriangle.markUsedTotalTime);
		}
		loginStartMode.goldbeanFix(awardGoldbean, true, true);

		winPanel.SetActive(true);
		finishBanus.SetActive(true);
	}

	/// <summary>
	/// The finish bonus: a rewarded ad that pays this win's gold beans again.
	/// </summary>
	void showFinishBanusAD()
	{
		GameObject panel = butterflyPanel.openADPanel();
		AdsManager unityAD = panel.GetComponent<AdsManager>();
		if (unityAD)
		{
			unityAD.recoveryType = 1;
			unityAD.levelInQuest = -1;
			unityAD.rewardNumble = awardGoldbean;
		}
		yomobAD tgsdkAD = panel.GetComponent<yomobAD>();
		if (tgsdkAD)
		{
			tgsdkAD.recoveryType = 1;
			tgsdkAD.levelInQuest = -1;
			tgsdkAD.rewardNumble = awardGoldbean;
		}
	}

	void backToChapter()
	{
		Destroy(level6Panel.clone_matrix);
		creatTriangle.particleLoopChange(false);
		winPanel.SetActive(false);
		MainUIControl.gamePlayUI.SetActive(false);
		showChapterList.chapterPanelInstante.SetActive(true);
	}
}
