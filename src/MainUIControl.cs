/*
 * Builds the welcome and gameplay UI from prefabs under this object and exposes them, with the
 * Game Center wrapper, through static fields so other classes can reach them. iniStartGameUI must
 * run before anything reads mainPlayUI or gamePlayUI. Two static methods fade the tagged UI out or
 * back with DOTween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainUIControl : MonoBehaviour
{
    public static GameCenterManager gamecenterEnter;


    public GameObject _mainPlayUI;
    public static GameObject mainPlayUI;
    public GameObject _gamePlayUI;
    public static GameObject gamePlayUI;
    // Use this for initialization
    void Start()
    {
        gamecenterEnter = new GameCenterManager();
        gamecenterEnter.requetLogin();
    }
    public void iniStartGameUI()
    {
        mainPlayUI = (GameObject)Instantiate(Resources.Load("prefab/ui/WelcomeUI", typeof(GameObject)));
        mainPlayUI.transform.SetParent(transform);
        mainPlayUI.transform.localScale = Vector3.one;
        // A zero sizeDelta makes the rect span its anchors exactly, so with stretched anchors the
        // prefab fills this object.
        mainPlayUI.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        gamePlayUI = (GameObject)Instantiate(Resources.Load("prefab/ui/gamingUI", typeof(GameObject)));
        gamePlayUI.transform.SetParent(transform);
        gamePlayUI.transform.localScale = Vector3.one;
        gamePlayUI.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        gamePlayUI.SetActive(false);
        // From() fades these texts in from transparent; GameObject.Find only sees active objects
        // with these names.
        GameObject.Find("startText").GetComponent<Text>().DOFade(0, 4.5f).From();
        GameObject.Find("GName").GetComponent<Text>().DOFade(0, 4.5f).From();
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 游戏结束后整体淡出动画
    /// </summary>
    public static void fadeUIAnimation()
    {
        GameObject[] ga = GameObject.FindGameObjectsWithTag("fadeUI");
        foreach (GameObject obj in ga)
        {
            // Every object tagged fadeUI needs a DOTweenAnimation, or GetComponent returns null
            // here.
            obj.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
        }

        GameObject.Find("startText").GetComponent<Text>().DOFade(0, 2.5f);
        GameObject.Find("GName").GetComponent<Text>().DOFade(0, 2.5f);
    }
    public static void fadeBackUIAnimation()
    {
        GameObject[] ga = GameObject.FindGameObjectsWithTag("fadeUI");
        foreach (GameObject obj in ga)
        {
            obj.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        }
    }
    void OnMouseDown()
    {
    }
}
