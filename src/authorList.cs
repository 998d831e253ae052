/*
 * Opens the author list panel on a button click, creating it once under the first Canvas found.
 */
using UnityEngine;
using UnityEngine.UI;

public class authorList : MonoBehaviour {

    public static GameObject authorListPanel;
	// Use this for initialization
	void Start () {
        GetComponent<Button>().onClick.AddListener(onclickShowAuthor);
	}

    private void onclickShowAuthor()
    {
        // The panel is static and checked with Unity's null test, so one panel is reused until
        // destroyed; clicking while it exists does nothing.
        if (!authorListPanel)
        {
            authorListPanel = (GameObject)Instantiate(Resources.Load("prefab/ui/authorListPanel", typeof(GameObject)));
            authorListPanel.transform.SetParent(FindObjectOfType<Canvas>().transform);
            authorListPanel.transform.localScale = Vector3.one;
            authorListPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
