/*
 * Sets up the achievement panel. It shows the total from chapterMain.fullChapter, runs
 * unclockExpMode on the first expMode under the panel, and hides loginDayFreshObject once
 * superModeUnlock is saved as 1. Its two buttons open one shared help panel, created on first use,
 * in normal or unlock mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class achievement : MonoBehaviour
{
    public GameObject totalChry;
    public GameObject loginDayFreshObject;
    public GameObject expModeInformButton;
    public GameObject surperMonderInformButtom;

    public static GameObject helpPanel;
    // Use this for initialization
    void Start()
    {
        expModeInformButton.GetComponent<Button>().onClick.AddListener(clickExpmod);
        surperMonderInformButtom.GetComponent<Button>().onClick.AddListener(clickSurpermod);
        totalChry.GetComponent<Text>().text = chapterMain.fullChapter.ToString();
        chapterMain.achievementPanelInstante.GetComponentsInChildren<expMode>()[0].unclockExpMode();
        loginDayFresh();
    }
    void loginDayFresh()
    {
        // GetInt returns 0 for a missing key, so the object stays visible until the flag is saved
        // as 1.
        if (PlayerPrefs.GetInt("superModeUnlock") == 1)
        {
            loginDayFreshObject.SetActive(false);
        }
    }
    void clickExpmod()
    {
        // Unity's null test also treats a destroyed panel as missing, so the panel is recreated.
        // The static field shares one panel across all instances.
        if (!helpPanel)
        {
            helpPanel = (GameObject)Instantiate(Resources.Load("prefab/ui/helpPanel", typeof(GameObject)));
            // Parented to the first Canvas found in the scene.
            helpPanel.transform.SetParent(FindObjectOfType<Canvas>().transform);
            helpPanel.transform.localScale = Vector3.one;
            helpPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }
        helpPanel.GetComponent<controlHelp>().normalShow();
    }
    void clickSurpermod()
    {
        if (!helpPanel)
        {
            helpPanel = (GameObject)Instantiate(Resources.Load("prefab/ui/helpPanel", typeof(GameObject)));
            helpPanel.transform.SetParent(FindObjectOfType<Canvas>().transform);
            helpPanel.transform.localScale = Vector3.one;
            helpPanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }
        helpPanel.GetComponent<controlHelp>().spuerUnlockShow();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
