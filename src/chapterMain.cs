/*
 * Builds the chapter selection screen. On Start it wires the buttons and creates one chapter cell
 * for every six level rows in preColorTeach.magicLevelCSV. freshData then recounts fully passed
 * levels and chapters from saved star values into the static counters, which expMode and
 * getFullChapter read. The side menu slides in or out with DOTween as menuStateToggle changes. The
 * gold-bean, butterfly and achievement panels are loaded from Resources on first use and kept in
 * static fields. OnGUI keeps the currency texts and the butterfly red point current, and
 * fullChapterFunction shows a one-time reward once a chapter's six levels are all full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class chapterMain : MonoBehaviour {

    /// <summary>
    /// Created once by iniFullChapter and reused on later calls.
    /// </summary>
    public static GameObject getFullChapterUI;
    public ScrollRect chapterScroll;
    /// <summary>
    /// Static, so it is shared by every instance. chapterIni adds one cell per chapter, and
    /// OnEnable and freshData walk the list.
    /// </summary>
    public static List<GameObject> chapterCellList = new List<GameObject>();
    /// <summary>
    /// Both counters are reset to zero and rebuilt by each freshData call.
    /// </summary>
    public static int fullPassLevelCount = 0;
    public static int fullChapter = 0;
    public static int magicLeveling;
    public Button backToMainButton;
    /// <summary>
    /// A saved star value must equal this exactly for the level to count as full, in both freshData
    /// and fullChapterFunction.
    /// </summary>
    public const int startKey = 2; //第一关星星数
    public static int redKeyOfButterfly = 0;
    public Text goldbeanText;     //显示金豆数
    public Text butterflyText;    //显示蝴蝶数
    public Text chryText;          //显示fullChapter
    public GameObject redPointOfButterflyObject;
    public GameObject chapterToggle;

    /// <summary>
    /// Each stays null until menuPanelShow first creates it, and is then reused.
    /// </summary>
    public static GameObject goldbeanPanelInstante;
    public static GameObject butterflyPanelInstante;
    public static GameObject achievementPanelInstante;

    public GameObject buttonAnimation01;
    public GameObject buttonAnimation02;
    public GameObject buttonAnimation03;
    public GameObject buttonAnimation04;
    public GameObject viewPortPositionObj;

    public Toggle menuStateToggle;

    void Start()
    {
        magicLeveling = PlayerPrefs.GetInt("magicLeveling", 0);
        backToMainButton.onClick.AddListener(backToMain);
        // A click on this panel's own button clears the menu toggle group, closing whichever menu
        // panel toggle was on.
        GetComponent<Button>().onClick.AddListener(closeOtherPanel);
        chapterIni();
        menuStateToggle.isOn = false;
        // The red point and the menu read the butterfly panel, so it exists, hidden, from the start.
        butterflyPanelShow(false);
    }

    #region OnEnbale
    private void OnEnable()
    {
        // The list is empty until chapterIni has filled it, so a first enable skips the replay and
        // the refresh, and chapterIni does both itself.
        if (chapterCellList.Count > 0)
        {
            foreach (var item in chapterCellList)
            {
                // With From, each cell tweens from zero scale back to its current scale, so the
                // cells pop in.
                item.transform.DOScale(Vector3.zero, 0.5f).From();
            }

            freshData();
        }

        // The menu opens on enable when the butterfly panel reports something ready, or when
        // buttonAnimation04 is active.
        if (butterflyPanelInstante && butterflyPanelInstante.GetComponent<butterflyPanel>().anythingReady())
        {
            menuStateToggle.isOn = true;
        }

        if (buttonAnimation04.activeSelf)
        {
            menuStateToggle.isOn = true;
        }
    }
    #endregion

    #region 菜单动画
    /// <summary>
    /// Slides the four buttons to x = 90 and the viewport to x = 100 over 0.55 s with an overshoot.
    /// closeMenu sends them back to -110 and 0.
    /// </summary>
    public void activeMenu()
    {
        buttonAnimation01.transform.DOLocalMoveX(90, 0.55f).SetEase(Ease.OutBack);
        buttonAnimation02.transform.DOLocalMoveX(90, 0.55f).SetEase(Ease.OutBack);
        buttonAnimation03.transform.DOLocalMoveX(90, 0.55f).SetEase(Ease.OutBack);
        buttonAnimation04.transform.DOLocalMoveX(90, 0.55f).SetEase(Ease.OutBack);
        viewPortPositionObj.transform.DOLocalMoveX(100, 0.55f).SetEase(Ease.OutBack);
    }

    public void closeMenu()
    {
        // Toggles are cleared first, so no menu panel toggle stays on while its button slides
        // away.
        chapterToggle.GetComponent<ToggleGroup>().SetAllTogglesOff();
        buttonAnimation01.transform.DOLocalMoveX(-110, 0.55f).SetEase(Ease.OutBack);
        buttonAnimation02.transform.DOLocalMoveX(-110, 0.55f).SetEase(Ease.OutBack);
        buttonAnimation03.transform.DOLocalMoveX(-110, 0.55f).SetEase(Ease.OutBack);
        buttonAnimation04.transform.DOLocalMoveX(-110, 0.55f).SetEase(Ease.OutBack);
        viewPortPositionObj.transform.DOLocalMoveX(0, 0.55f).SetEase(Ease.OutBack);
    }

    void closeOtherPanel()
    {
        chapterToggle.GetComponent<ToggleGroup>().SetAllTogglesOff();
    }

    /// <summary>
    /// Handler for menuStateToggle: true opens the menu, false closes it.
    /// </summary>
    public void menuStateChange(bool _isOn)
    {
        if (_isOn) activeMenu(); else closeMenu();
    }

    // 菜单的面板开关
    public void goldbeanPanelShow(bool _isOn)
    {
        goldbeanPanelInstante = menuPanelShow(goldbeanPanelInstante, "prefab/ui/goldbeanPanel", _isOn);
    }

    public void butterflyPanelShow(bool _isOn)
    {
        butterflyPanelInstante = menuPanelShow(butterflyPanelInstante, "prefab/ui/butterflyPanel", _isOn);
    }

    /// <summary>
    /// Removed when closed: freshData reads its expMode whenever the list is enabled.
    /// </summary>
    public void achievementPanelShow(bool _isOn)
    {
        achievementPanelInstante = menuPanelShow(achievementPanelInstante, "prefab/ui/achievementPanel", _isOn);
        // Once destroyed, the static field tests false. The next open then loads a fresh copy, and
        // freshData's checks skip the panel in the meantime.
        if (!_isOn) Destroy(achievementPanelInstante);
    }

    /// <summary>
    /// On first use it instantiates the prefab at _path, parents it to this panel, sets scale one
    /// and a zero sizeDelta so it takes its anchor area. It returns the existing or new instance,
    /// which the caller stores back.
    /// </summary>
    GameObject menuPanelShow(GameObject _panel, string _path, bool _isOn)
    {
        if (!_panel)
        {
            _panel = Instantiate(Resources.Load(_path, typeof(GameObject))) as GameObject;
            _panel.transform.SetParent(transform);
            _panel.transform.localScale = Vector3.one;
            _panel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }
        _panel.SetActive(_isOn);
        return _panel;
    }
    #endregion

    #region 初始化关卡之章
    void chapterIni()
    {
        var gridUI = this.GetComponentInChildren<GridLayoutGroup>();
        // Integer division sets the height. For example, 73 rows gives 73 / 12 = 6, so the content
        // is 6 × (cell height + spacing) tall.
        chapterScroll.content.sizeDelta = new Vector2(
            0,
            (preColorTeach.magicLevelCSV.getRowCount() / 12/*不是6*/) * (gridUI.cellSize.y + gridUI.spacing.y)
            );

        // Row 0 is not treated as a level. i % 6 == 1 picks levels 1, 7, 13 and so on, the first
        // level of each chapter, and each cell stores that level as minChapterLevel.
        for (int i = 1; i < preColorTeach.magicLevelCSV.getRowCount(); i++)
        {
            if (i % 6 == 1)
            {
                var go = Instantiate(Resources.Load("prefab/ui/chapter00", typeof(GameObject))) as GameObject;
                go.transform.SetParent(chapterScroll.content);
                go.transform.localScale = Vector3.one;
                go.GetComponent<chapterCell>().minChapterLevel = i;
                // The name is read through the language table in the device's system language.
                go.GetComponent<chapterCell>().chapterName = preColorTeach.languageCSV.getStringByString(preColorTeach.magicLevelCSV.getIntByString(i, "chapterName"), languageText.GetApplicationSystemLanguage().ToString());
                go.GetComponent<chapterCell>().unLockFullNeed = preColorTeach.magicLevelCSV.getIntByString(i, "unlockFullNeed");
                go.transform.DOScale(Vector3.zero, 0.5f).From();
                chapterCellList.Add(go);
            }
        }

        freshData();
    }

    /// <summary>
    /// 刷新正在扎眼数据
    ///  1.扎眼是否完成,标记
    ///  2.完成时,全局变量自增
    /// </summary>
    void freshData()
    {

        // The reset keeps repeated calls from OnEnable from adding to earlier totals.
        fullPassLevelCount = 0;
        fullChapter = 0;
        int oneChapterFull = 0;
        for (int i = 1; i < preColorTeach.magicLevelCSV.getRowCount(); i++)
        {
            // The count restarts at each chapter's first level. For example, if levels 1–6 all
            // hold 2, the count reaches 6 at i = 6 and fullChapter becomes 1. If level 3 holds
            // another value, the count stops at 5 and the chapter is not counted.
            if (i % 6 == 1)
                oneChapterFull = 0;

            // A level counts as fully passed only when its saved star value is exactly startKey (2).
            if (PlayerPrefs.GetInt("magicLevelStar" + i) == startKey)
            {
                fullPassLevelCount++;
                oneChapterFull++;
            }

            if (oneChapterFull == 6)
            {
                fullChapter++;
                // The achievement text is rewritten on every increment, so it ends on the final
                // count.
                if (achievementPanelInstante)
                    achievementPanelInstante.GetComponent<achievement>().totalChry.GetComponent<Text>().text = fullChapter.ToString();
            }

        }

        if (achievementPanelInstante)
        {
            // The first expMode under the achievement panel updates its lock from the new
            // fullChapter.
            achievementPanelInstante.GetComponentsInChildren<expMode>()[0].unclockExpMode();
        }
        foreach (var item in chapterCellList)
        {
            // Each cell refreshes its state after counting has finished.
            item.GetComponent<chapterCell>().freshState();
        }
    }
    #endregion

    void backToMain()
    {
        // Shows the main play UI, runs its fade, and hides the chapter panel.
        MainUIControl.mainPlayUI.SetActive(true);
        MainUIControl.fadeBackUIAnimation();
        showChapterList.chapterPanelInstante.SetActive(false);
    }


    /// <summary>
    /// OnGUI can run several times a frame, so while the panel is enabled these texts are refreshed
    /// at least once per frame.
    /// </summary>
    private void OnGUI()
    {
        freshCoreData();
    }

    void freshCoreData()
    {
        goldbeanText.text =  loginStartMode.totalGoldbean.ToString();           //显示金豆数
        butterflyText.text = loginStartMode.totalButterfly.ToString();          //显示蝴蝶数
        chryText.text = fullChapter.ToString();

        // The red point follows anythingReady and stays hidden while no butterfly panel exists.
        if (butterflyPanelInstante && butterflyPanelInstante.GetComponent<butterflyPanel>().anythingReady())
        {
            redPointOfButterflyObject.SetActive(true);
        }
        else
        {
            redPointOfButterflyObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates the reward UI once, under the first Canvas that FindObjectOfType returns.
    /// </summary>
    public static void iniFullChapter()
    {
        if (!getFullChapterUI)
        {
            getFullChapterUI = Instantiate(Resources.Load("prefab/ui/getFullChapter", typeof(GameObject))) as GameObject;
            getFullChapterUI.transform.SetParent(FindObjectOfType<Canvas>().transform);
            getFullChapterUI.transform.localScale = Vector3.one;
            getFullChapterUI.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }

        // The popup receives the stored count plus one; for example, when fullChapter is 2 it gets
        // 3.
        getFullChapterUI.GetComponent<getFullChapter>().fullChapterNumble = fullChapter + 1;

    }

    public static void fullChapterFunction()
    {
        int oneChapterFull = 0;
        // This finds the chapter of the chosen level. For example, chosedLevel 9 gives (9 - 1) / 6
        // + 1 = 2, so the key "fullChapter2" is checked, and a stored 1 skips the whole check.
        if (PlayerPrefs.GetInt("fullChapter" + ((level6Panel.chosedLevel - 1) / 6 + 1), 0) == 0)
        {
            // For chosedLevel 9 the bounds are 8 / 6 * 6 + 1 = 7 up to, but not including, 13,
            // which covers levels 7 to 12.
            for (int i = (level6Panel.chosedLevel - 1) / 6 * 6 + 1; i < (level6Panel.chosedLevel - 1) / 6 * 6 + 7; i++)
            {
                if (PlayerPrefs.GetInt("magicLevelStar" + i) == startKey)
                {
                    oneChapterFull++;
                }
            }

            if (oneChapterFull == 6)
            {
                iniFullChapter();
                // The flag is saved after the popup, so each chapter's reward appears once.
                PlayerPrefs.SetInt("fullChapter" + ((level6Panel.chosedLevel - 1) / 6 + 1), 1);

            }


        }
    }
}
