using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The butterfly panel of the chapter menu: its ad button opens the rewarded-ad panel once the
/// wait of the current ad-time level has passed.
/// </summary>
public class butterflyPanel : MonoBehaviour {

	public GameObject ADButton;
	public static GameObject ADPanel;

	void Start () {
		ADButton.GetComponent<Button>().onClick.AddListener(showADPanel);
	}

	public bool anythingReady()
	{
		return butterFlyTest._decadeTimeADD >= butterFlyTest.recoveryTimeNumble[butterFlyTest.ADTimeLevel];
	}

	void showADPanel()
	{
		if (anythingReady())
		{
			openADPanel();
		}
	}

	/// <summary>
	/// Makes the rewarded-ad panel under the Canvas unless it is open already.
	/// </summary>
	public static GameObject openADPanel()
	{
		if (!ADPanel)
		{
			ADPanel = (GameObject)Instantiate(Resources.Load("prefab/ui/ADPanel", typeof(GameObject)));
			ADPanel.transform.SetParent(FindObjectOfType<Canvas>().transform);
			ADPanel.transform.localScale = Vector3.one;
			ADPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		}
		return ADPanel;
	}
}
