/*
 * Opens the chapter list from its button: hides the main play UI and shows one shared chapter
 * panel, which is loaded from Resources under the first Canvas found on the first click and reused
 * after that.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The welcome UI's button to the chapter list: the reverse of chapterMain.backToMain.
/// </summary>
public class showChapterList : MonoBehaviour {

	public static GameObject chapterPanelInstante;

	void Start () {
		GetComponent<Button>().onClick.AddListener(showChapter);
	}

	void showChapter()
	{
		MainUIControl.fadeUIAnimation();
		MainUIControl.mainPlayUI.SetActive(false);
		// A destroyed panel also fails this Unity null check, so a new one is built.
		if (!chapterPanelInstante)
		{
			chapterPanelInstante = (GameObject)Instantiate(Resources.Load("prefab/ui/chapterPanel", typeof(GameObject)));
			chapterPanelInstante.transform.SetParent(FindObjectOfType<Canvas>().transform);
			chapterPanelInstante.transform.localScale = Vector3.one;
			chapterPanelInstante.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		}
		chapterPanelInstante.SetActive(true);
	}
}
