using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The present of the open chapter, shown as won once its six levels are full.
/// </summary>
public class presentImageState : MonoBehaviour {

	public Text presentNameText;
	public GameObject presentWonImage;

	public void freshPresent()
	{
		int minLevel = chapterCell.level6PanelInstante.GetComponent<level6Panel>().minChapterLevel;
		int fullLevel = 0;
		for (int i = minLevel; i < minLevel + 6; i++)
		{
			if (PlayerPrefs.GetInt("magicLevelStar" + i) == chapterMain.startKey)
			{
				fullLevel++;
			}
		}
		presentNameText.text = preColorTeach.NewPresentToString[(minLevel - 1) / 6];
		presentWonImage.SetActive(fullLevel == 6);
	}
}
