using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The help panel of the achievement panel: how exp mode and super mode are unlocked.
/// </summary>
public class controlHelp : MonoBehaviour {

	public Text helpText;
	public GameObject normalModeTeachObject;
	public Button closeButton;

	void Start () {
		closeButton.onClick.AddListener(closeThis);
	}

	void closeThis()
	{
		Destroy(gameObject);
	}

	public void normalShow()
	{
		helpText.text = chapterMain.fullChapter + "/" + expMode.unlockExpModeConst;
		normalModeTeachObject.SetActive(true);
	}

	public void spuerUnlockShow()
	{
		helpText.text = loginStartMode.loginDayCount + "/" + loginStartMode.superModeLoginDays;
		normalModeTeachObject.SetActive(false);
	}
}
