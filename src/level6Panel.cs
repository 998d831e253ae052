using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The six levels of a chapter: their stars, which are open, and starting one.
/// </summary>
public class level6Panel : MonoBehaviour {

	public static GameObject clone_matrix;
	public static int chosedLevel;
	public int minChapterLevel;
	public int enterCostButterfly;
	public int awardbeanInLevel;
	public List<GameObject> levelCellList;

	void Start () {
		for (int k = 0; k < levelCellList.Count; k++)
		{
			int index = k;
			levelCellList[k].GetComponent<Button>().onClick.AddListener(() => enterLevel(minChapterLevel + index));
		}
	}

	/// <summary>
	/// Takes the cost unless only checking; false when there are too few butterflies.
	/// </summary>
	public static bool costForStart(bool _onlyCheck, int _cost)
	{
		if (loginStartMode.totalButterfly < _cost)
		{
			return false;
		}
		if (!_onlyCheck)
		{
			loginStartMode.butterflyFix(_cost, false, true);
		}
		return true;
	}

	/// <summary>
	/// Shows each level's stars; levels above "magicLeveling" stay locked.
	/// </summary>
	public void freshChysanthemum()
	{
		for (int k = 0; k < levelCellList.Count; k++)
		{
			int level = minChapterLevel + k;
			levelCellList[k].GetComponentInChildren<Text>().text = level + " " + new string('*', PlayerPrefs.GetInt("magicLevelStar" + level));
			levelCellList[k].GetComponent<Button>().interactable = level <= PlayerPrefs.GetInt("magicLeveling");
		}
	}

	void enterLevel(int _level)
	{
		if (costForStart(false, enterCostButterfly))
		{
			chosedLevel = _level;
			clone_matrix = Instantiate(Resources.Load("prefab/LoadMatix_6", typeof(GameObject))) as GameObject;
			clone_matrix.name = "Matrix_clone";
			clone_matrix.SetActive(true);
			clone_matrix.GetComponent<creatTriangle>().dataFixPre(_level, 0, 1, 1);

			gameObject.SetActive(false);
			showChapterList.chapterPanelInstante.SetActive(false);
			MainUIControl.gamePlayUI.SetActive(true);
			gamePlayUI.awardGoldbean = awardbeanInLevel;
		}
	}
}
