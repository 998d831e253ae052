/*
 * A popup that rewrites fullChapterNumble into its text every frame and destroys its own object
 * when its close button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "chapter complete" popup.
/// </summary>
public class getFullChapter : MonoBehaviour {

	public int fullChapterNumble;
	public Text fullChapterText;
	public Button closeButton;

	void Start () {
		closeButton.onClick.AddListener(closeThis);
	}

	void closeThis()
	{
		Destroy(gameObject);
	}

	void Update () {
		fullChapterText.text = fullChapterNumble.ToString();
	}
}
