/*
 * A chapter entry in the chapter list. freshState shows its name and enables it once
 * chapterMain.fullChapter reaches unLockFullNeed. A click opens one shared six-level panel, which
 * is made under the Canvas on first use and kept in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One chapter of six levels in the chapter list; locked until enough chapters are full.
/// </summary>
public class chapterCell : MonoBehaviour {

	public static GameObject level6PanelInstante;
	public int minChapterLevel;
	public string chapterName;
	public int unLockFullNeed;
	public Text chapterNameText;

	void Start () {
		GetComponent<Button>().onClick.AddListener(showLevel6Panel);
	}

	public void freshState()
	{
		chapterNameText.text = chapterName;
		GetComponent<Button>().interactable = chapterMain.fullChapter >= unLockFullNeed;
	}

	void showLevel6Panel()
	{
		if (!level6PanelInstante)
		{
			level6PanelInstante = (GameObject)Instantiate(Resources.Load("prefab/ui/level6Panel", typeof(GameObject)));
			level6PanelInstante.transform.SetParent(FindObjectOfType<Canvas>().transform);
			level6PanelInstante.transform.localScale = Vector3.one;
			level6PanelInstante.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		}
		level6PanelInstante.SetActive(true);
		// This must be set before freshChysanthemum, which numbers the cells from it: a
		// minChapterLevel of 7 shows levels 7 to 12.
		level6PanelInstante.GetComponent<level6Panel>().minChapterLevel = minChapterLevel;
		level6PanelInstante.GetComponent<level6Panel>().freshChysanthemum();
		level6PanelInstante.GetComponent<level6Panel>().levelCellList[5].GetComponentInChildren<presentImageState>().freshPresent();
	}
}
