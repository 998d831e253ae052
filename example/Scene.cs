// The host's part: what the Unity editor holds as the scene and the prefabs, built in code with the
// stand-in engine, wired as the inspector would only where no script wires itself.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every prefab and registers it under the resource path that the game scripts load, then
/// creates the scene objects. The field wiring here matches what those scripts read, so renaming a
/// field or a path on one side needs the same change on the other.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every object gets a RectTransform ahead of the listed components; SetParent with false keeps
    /// the local values, and a null parent leaves the object at the root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        var types = new List<Type> { typeof(RectTransform) };
        types.AddRange(components);
        var go = new GameObject(name, types.ToArray());
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }
    static T Add<T>(string name, GameObject parent) where T : Component { return Obj(name, parent, typeof(T)).GetComponent<T>(); }
    static Text Label(string name, GameObject parent, string text)
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }
    /// <summary>
    /// Returns the same object, so the deactivation can sit inside a field assignment.
    /// </summary>
    static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }
    static GameObject At(GameObject go, float x, float y) { go.transform.localPosition = new Vector3(x, y, 0); return go; }
    /// <summary>
    /// Loads the path plus each index from 0 to count - 1. Sprites("chain/", 7) asks for chain/0
    /// through chain/6, and a sprite that Resources.Load cannot find leaves null in its slot.
    /// </summary>
    static Sprite[] Sprites(string path, int count)
    {
        var list = new Sprite[count];
        for (int i = 0; i < count; i++) list[i] = (Sprite)Resources.Load(path + i, typeof(Sprite));
        return list;
    }

    /// <summary>Builds the prefabs and the scene; the ad panel is yomobAD's (TGSDK) or AdsManager's.</summary>
    public static void Build(bool tgsdk)
    {
        Engine.BeginLoading();
        // Prefabs come first because the scene part below loads prefab/LoadMatix_6 through
        // Resources.Load, and that path is registered in Prefabs.
        Prefabs(tgsdk);

        // At sets z to 0, and this line then overrides the whole position, leaving the camera at
        // (0, 0, -10).
        At(Obj("Main Camera", null, typeof(Camera)), 0, 0).transform.localPosition = new Vector3(0, 0, -10);
        // butterflyPanel and chapterCell find this Canvas with FindObjectOfType<Canvas> and parent
        // the panels they make under it.
        var canvas = Obj("Canvas", null, typeof(Canvas), typeof(MainUIControl));
        var teach = Obj("preColorTeach", null, typeof(preColorTeach)).GetComponent<preColorTeach>();
        teach._uiMain = canvas;
        teach.LoadMatix_6_object = Resources.Load("prefab/LoadMatix_6", typeof(GameObject)) as GameObject;
        teach.hitPoint = Engine.MakePrefab(Obj("hitPoint", null, typeof(ParticleSystem)));
        // These two are bare scene objects. Their Start methods read the saved totals, skin, login
        // days and ad levels from PlayerPrefs.
        Obj("loginStartMode", null, typeof(loginStartMode));
        Obj("butterFlyTest", null, typeof(butterFlyTest));
        Engine.EndLoading();
    }

    /// <summary>
    /// The registered paths are the names the game scripts load: level6Panel loads
    /// prefab/LoadMatix_6, chapterCell loads prefab/ui/level6Panel and butterflyPanel loads
    /// prefab/ui/ADPanel.
    /// </summary>
    static void Prefabs(bool tgsdk)
    {
        Board();
        Engine.Register("prefab/stepTipImage", Obj("stepTipImage", null, typeof(stepTipClick)));
        var effect = Obj("win_effectN", null, typeof(ParticleSystem));
        Obj("sparks", effect, typeof(ParticleSystem));
        Engine.Register("prefab/effectPrefab/win_effectN", effect);
        WelcomeUI();
        GamingUI();
        ChapterPanel();
        LevelPanel();
        MenuPanels();
        ADPanel(tgsdk);

        // The popup's Update copies fullChapterNumble into fullChapterText every frame, and its
        // close button destroys the popup, so both fields are used from its first frame.
        var full = Obj("getFullChapter", null, typeof(getFullChapter)).GetComponent<getFullChapter>();
        full.fullChapterText = Label("fullChapterText", full.gameObject, "");
        full.closeButton = Add<Button>("fullChapterClose", full.gameObject);
        Engine.Register("prefab/ui/getFullChapter", full.gameObject);

        var authors = Obj("authorListPanel", null, typeof(closeAuthorPanel));
        Label("credits", authors, "Design, code and art: the triangle team");
        Add<Button>("authorClose", authors);
        Engine.Register("prefab/ui/authorListPanel", authors);
    }

    /// <summary>
    /// The board prefab holds the triangle, chain, step-marker and teaching prefabs as references,
    /// so those four are built first.
    /// </summary>
    static void Board()
    {
        var triangle = Obj("triangle", null, typeof(triangleSelf), typeof(SpriteRenderer));
        Obj("particle", triangle, typeof(ParticleSystem));
        var chain = Obj("lineChain", null, typeof(triangleLineChain), typeof(SpriteRenderer));
        chain.GetComponent<triangleLineChain>().spriteLineChainList = Sprites("chain/", 7);

        var marker = Obj("stepMarker", null, typeof(stepLimit), typeof(AudioSource)).GetComponent<stepLimit>();
        marker.stepLimietObject = Obj("stepLights", marker.gameObject);
        // Six lights, light0 to light5, sit under stepLights; the four mode objects after them
        // start inactive.
        for (int i = 0; i < 6; i++) Obj("light" + i, marker.stepLimietObject, typeof(SpriteRenderer));
        marker.windmillObject = Inactive(Obj("windmill", marker.gameObject));
        marker.antiClockObject = Inactive(Obj("antiClock", marker.gameObject));
        marker.forbidAtTimeObject = Inactive(Obj("forbidAtTime", marker.gameObject));
        marker.anticWindmillObject = Inactive(Obj("anticWindmill", marker.gameObject));
        Obj("turnParticle", marker.gameObject, typeof(ParticleSystem));

        // level6Panel.enterLevel instantiates this prefab and calls dataFixPre on it. Program.Show
        // recognises it by its creatTriangle and lists triangleList's colours and the stepLimit
        // markers beneath it.
        var board = Obj("LoadMatix_6", null, typeof(creatTriangle), typeof(AudioSource)).GetComponent<creatTriangle>();
        board.Triangle = Engine.MakePrefab(triangle);
        board.TriangleChain = Engine.MakePrefab(chain);
        board.centerRemainPoint = Engine.MakePrefab(marker.gameObject);
        board._teachUI = Engine.MakePrefab(Obj("teachUI", null));
        Engine.Register("prefab/LoadMatix_6", board.gameObject);
    }

    static void WelcomeUI()
    {
        var welcome = Obj("WelcomeUI", null);
        Label("GName", welcome, "Triangle Bloom");
        Label("startText", welcome, "Turn the triangles until each colour is one piece");
        // startButton and authorsButton share the fadeUI tag and carry DOTweenAnimation end values
        // of (0, -600, 0) and (-600, 0, 0).
        var start = Obj("startButton", welcome, typeof(Button), typeof(showChapterList), typeof(DOTweenAnimation));
        start.tag = "fadeUI";
        start.GetComponent<DOTweenAnimation>().endValueV3 = new Vector3(0, -600, 0);
        var authors = Obj("authorsButton", welcome, typeof(Button), typeof(authorList), typeof(DOTweenAnimation));
        authors.tag = "fadeUI";
        authors.GetComponent<DOTweenAnimation>().endValueV3 = new Vector3(-600, 0, 0);
        Obj("quitButton", welcome, typeof(Button), typeof(QuitApp));
        // The rules card starts inactive. rulesOpen at (-3, -6) holds it as Openself, while
        // rulesClose is the card's own child at (3, -6), so Show and click only reach rulesClose
        // once the card is active.
        var rules = Inactive(Label("rulesCard", welcome, "Tap a point: its six triangles turn one place").gameObject);
        At(Obj("rulesOpen", welcome, typeof(OpenMyself)), -3, -6).GetComponent<OpenMyself>().Openself = rules;
        At(Obj("rulesClose", rules, typeof(CloseMyself)), 3, -6).GetComponent<CloseMyself>().CloseSelf = rules;
        Engine.Register("prefab/ui/WelcomeUI", welcome);
    }

    static void GamingUI()
    {
        var ui = Obj("gamingUI", null, typeof(gamePlayUI)).GetComponent<gamePlayUI>();
        // gamePlayUI.clickShow writes creatTriangle.clickTimeCount into this label.
        ui.clickCountText = Label("clickCount", ui.gameObject, "0");
        var colors = Obj("colorWinner", ui.gameObject);
        // Seven images, color0 to color6, each with a UIscale given its own index from 0 to 6.
        for (int i = 0; i < 7; i++) Obj("color" + i, colors, typeof(Image), typeof(UIscale)).GetComponent<UIscale>().i_color = i;
        Obj("bestTime", ui.gameObject, typeof(Text), typeof(bestPlayTime));
        // The win panel starts inactive. showWinPanel activates it and the finishBanus button,
        // except on level 0, which books nothing and shows no panel.
        ui.winPanel = Inactive(Obj("winPanel", ui.gameObject));
        Label("winText", ui.winPanel, "Every colour is one piece!");
        ui.finishBanus = Add<Button>("finishBanus", ui.winPanel).gameObject;
        Label("finishBanusText", ui.finishBanus, "Watch an ad for a bonus");
        // gamePlayUI.backToChapter destroys the running board, hides MainUIControl.gamePlayUI and
        // shows the chapter list again.
        ui.backButton = Add<Button>("winBackButton", ui.winPanel);
        Engine.Register("prefab/ui/gamingUI", ui.gameObject);
    }

    static void ChapterPanel()
    {
        var panel = Obj("chapterPanel", null, typeof(chapterMain), typeof(Button));
        var main = panel.GetComponent<chapterMain>();
        var scroll = Add<ScrollRect>("chapterScroll", panel);
        scroll.viewport = (RectTransform)Obj("chapterViewport", scroll.gameObject).transform;
        // The content is a grid of 200 by 200 cells with 20 units between them. It sits inside the
        // viewport that chapterMain also gets as viewPortPositionObj.
        scroll.content = (RectTransform)Obj("chapterContent", scroll.viewport.gameObject, typeof(GridLayoutGroup)).transform;
        var grid = scroll.content.GetComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(200, 200);
        grid.spacing = new Vector2(20, 20);
        main.chapterScroll = scroll;
        main.viewPortPositionObj = scroll.viewport.gameObject;
        main.backToMainButton = Add<Button>("backToMainButton", panel);
        main.goldbeanText = Label("goldbeanText", panel, "");
        main.butterflyText = Label("butterflyText", panel, "");
        main.chryText = Label("chryText", panel, "");
        main.redPointOfButterflyObject = Obj("redPointOfButterfly", panel);
        main.menuStateToggle = Add<Toggle>("menuToggle", panel);
        // The listener is bound by method name to chapterMain.menuStateChange, so renaming that
        // method needs the same change here.
        main.menuStateToggle.onValueChanged.AddPersistentListener(main, "menuStateChange");
        main.chapterToggle = Obj("chapterToggle", panel, typeof(ToggleGroup));
        var group = main.chapterToggle.GetComponent<ToggleGroup>();
        // allowSwitchOff lets every toggle in the group be off together.
        group.allowSwitchOff = true;
        main.buttonAnimation01 = MenuToggle("goldbeanToggle", main, group, "goldbeanPanelShow");
        main.buttonAnimation02 = MenuToggle("butterflyToggle", main, group, "butterflyPanelShow");
        main.buttonAnimation03 = MenuToggle("achievementToggle", main, group, "achievementPanelShow");
        main.buttonAnimation04 = Inactive(Obj("noticeButton", main.chapterToggle));
        Engine.Register("prefab/ui/chapterPanel", panel);

        // chapterCell.Start binds this Button to open the level panel, and freshState writes
        // chapterName into chapterNameText.
        var cell = Obj("chapter00", null, typeof(Button), typeof(chapterCell)).GetComponent<chapterCell>();
        cell.chapterNameText = Label("chapterName", cell.gameObject, "");
        Engine.Register("prefab/ui/chapter00", cell.gameObject);
    }

    /// <summary>
    /// Adds a toggle under chapterToggle, puts it in the group and binds its change to the
    /// chapterMain method with the given name; the toggle's object goes into a buttonAnimation
    /// field.
    /// </summary>
    static GameObject MenuToggle(string name, chapterMain main, ToggleGroup group, string method)
    {
        var toggle = Add<Toggle>(name, main.chapterToggle);
        toggle.group = group;
        toggle.onValueChanged.AddPersistentListener(main, method);
        return toggle.gameObject;
    }

    static void LevelPanel()
    {
        var panel = Obj("level6Panel", null, typeof(level6Panel)).GetComponent<level6Panel>();
        // A start costs 2 butterflies, which costForStart checks and takes, and a win pays 10 gold
        // beans through gamePlayUI.awardGoldbean.
        panel.enterCostButterfly = 2;
        panel.awardbeanInLevel = 10;
        panel.levelCellList = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            var cell = Obj("level" + (i + 1), panel.gameObject, typeof(Button));
            // freshChysanthemum writes into each cell's first Text among its children. levelText
            // is created before the present below, so on the sixth cell it is still found first.
            Label("levelText", cell, "");
            panel.levelCellList.Add(cell);
        }
        // The present must sit under the sixth cell, since chapterCell looks it up through
        // levelCellList[5].
        var present = Obj("present", panel.levelCellList[5], typeof(presentImageState)).GetComponent<presentImageState>();
        present.presentNameText = Label("presentName", present.gameObject, "");
        present.presentWonImage = Obj("presentWon", present.gameObject);
        At(Obj("levelPanelClose", panel.gameObject, typeof(CloseMyself)), 6, -6).GetComponent<CloseMyself>().CloseSelf = panel.gameObject;
        Engine.Register("prefab/ui/level6Panel", panel.gameObject);
    }

    static void MenuPanels()
    {
        var shop = Obj("goldbeanPanel", null, typeof(goldbeanPanel), typeof(ToggleGroup)).GetComponent<goldbeanPanel>();
        var scroll = Add<ScrollRect>("skinScroll", shop.gameObject);
        scroll.viewport = (RectTransform)Obj("skinViewport", scroll.gameObject).transform;
        scroll.viewport.sizeDelta = new Vector2(300, 400);
        scroll.content = (RectTransform)Obj("skinContent", scroll.viewport.gameObject, typeof(GridLayoutGroup)).transform;
        // Each of the two upgrade offers has a button with a text label and a price label, plus an
        // image that holds a particle effect.
        shop.ADGetUpdateButton = Add<Button>("ADGetUpdateButton", shop.gameObject).gameObject;
        shop.ADGetUpdateText = Label("ADGetUpdateText", shop.ADGetUpdateButton, "");
        shop.ADGetUpdatePriceText = Label("ADGetUpdatePriceText", shop.ADGetUpdateButton, "");
        shop.ADGetUpdateImage = Obj("ADGetUpdateImage", shop.gameObject);
        Obj("ADGetUpdateEffect", shop.ADGetUpdateImage, typeof(ParticleSystem));
        shop.ADTimeDecresedButton = Add<Button>("ADTimeDecresedButton", shop.gameObject).gameObject;
        shop.ADTimeDecresedText = Label("ADTimeDecresedText", shop.ADTimeDecresedButton, "");
        shop.ADTimeDecresedPriceText = Label("ADTimeDecresedPriceText", shop.ADTimeDecresedButton, "");
        shop.ADTimeDecresedImage = Obj("ADTimeDecresedImage", shop.gameObject);
        Obj("ADTimeDecresedEffect", shop.ADTimeDecresedImage, typeof(ParticleSystem));
        Engine.Register("prefab/ui/goldbeanPanel", shop.gameObject);

        var skin = Obj("skinCellUI", null, typeof(skinCellUI)).GetComponent<skinCellUI>();
        var toggle = Add<Toggle>("skinToggle", skin.gameObject);
        toggle.targetGraphic = Add<Image>("skinIcon", toggle.gameObject);
        skin.skinNameText = Label("skinName", skin.gameObject, "");
        skin.priceText = Label("skinPrice", skin.gameObject, "");
        skin.Usedtext = Inactive(Label("used", skin.gameObject, "used").gameObject);
        Engine.Register("prefab/ui/skinCellUI", skin.gameObject);

        var butterfly = Obj("butterflyPanel", null, typeof(butterflyPanel)).GetComponent<butterflyPanel>();
        // butterflyPanel.Start binds this button. It opens the ad panel only when
        // butterFlyTest._decadeTimeADD has reached recoveryTimeNumble[ADTimeLevel], so at
        // ADTimeLevel 0 the wait is 180 seconds from the last ad.
        butterfly.ADButton = Add<Button>("butterflyADButton", butterfly.gameObject).gameObject;
        Engine.Register("prefab/ui/butterflyPanel", butterfly.gameObject);

        var achievement = Obj("achievementPanel", null, typeof(achievement)).GetComponent<achievement>();
        // Mode types 4 and 5 are the GameType values showWinPanel tests when it saves best times.
        // The two buttons award 20 and 50 gold beans and cost 3 and 5 butterflies.
        ModeButton("expModeButton", achievement.gameObject, 4, 20, 3);
        ModeButton("superModeButton", achievement.gameObject, 5, 50, 5);
        achievement.totalChry = Label("totalChry", achievement.gameObject, "").gameObject;
        achievement.loginDayFreshObject = Label("loginDay", achievement.gameObject, "Log in on 7 days to open super mode").gameObject;
        achievement.expModeInformButton = Add<Button>("expModeInform", achievement.gameObject).gameObject;
        achievement.surperMonderInformButtom = Add<Button>("superModeInform", achievement.gameObject).gameObject;
        Engine.Register("prefab/ui/achievementPanel", achievement.gameObject);

        var help = Obj("helpPanel", null, typeof(controlHelp)).GetComponent<controlHelp>();
        help.helpText = Label("helpText", help.gameObject, "");
        var demo = Obj("normalModeTeach", help.gameObject, typeof(normalModeTeach)).GetComponent<normalModeTeach>();
        // The teaching demo starts inactive; controlHelp.normalShow activates it and
        // spuerUnlockShow hides it again.
        help.normalModeTeachObject = Inactive(demo.gameObject);
        demo._01example = DemoPieces("example01");
        demo._02example = DemoPieces("example02");
        help.closeButton = Add<Button>("helpClose", help.gameObject);
        Engine.Register("prefab/ui/helpPanel", help.gameObject);
    }

    /// <summary>
    /// Both mode buttons get wintype 2 and DifficultyType 1; the cost label shows the cost as text,
    /// for example "3".
    /// </summary>
    static void ModeButton(string name, GameObject parent, int type, int award, int cost)
    {
        var mode = Obj(name, parent, typeof(Button), typeof(expMode)).GetComponent<expMode>();
        mode.gameModeType = type;
        mode.wintype = 2;
        mode.DifficultyType = 1;
        mode.awardbeanInExpMode = award;
        mode.enterCostButterfly = cost;
        mode.imageLock = Obj("lock", mode.gameObject);
        mode.imageLockTextProgress = Label("lockProgress", mode.imageLock, "").gameObject;
        mode.costInformLabel = Label("cost", mode.gameObject, cost.ToString()).gameObject;
    }

    static GameObject DemoPieces(string name)
    {
        var root = Obj(name, null);
        // Three pieces sit at x = -1, 0 and 1, from i - 1 for i = 0, 1 and 2.
        for (int i = 0; i < 3; i++) At(Obj(name + "_piece" + i, root), i - 1, 0);
        return Engine.MakePrefab(root);
    }

    static void ADPanel(bool tgsdk)
    {
        // The flag picks which ad component the panel carries. Both branches below wire the same
        // eight fields, and gamePlayUI.showFinishBanusAD looks for either component on the panel.
        var panel = Obj("ADPanel", null, tgsdk ? typeof(yomobAD) : typeof(AdsManager));
        var retry = Inactive(Add<Button>("ADRetryButton", panel).gameObject);
        var backClose = Add<Button>("ADBackCloseButton", panel).gameObject;
        var closePanel = Add<Button>("ADClosePanel", panel).gameObject;
        var continu = Add<Button>("ADContinueButton", panel);
        var inform = Label("ADinformPanel", panel, "Watch an ad for a reward").gameObject;
        var reward = Obj("rewardInform", panel);
        var butterflyItem = Obj("butterflyItem", reward);
        Label("butterflyItemText", butterflyItem, "");
        var goldbeanItem = Obj("goldbeanItem", reward);
        Label("goldbeanItemText", goldbeanItem, "");
        if (tgsdk)
        {
            var ad = panel.GetComponent<yomobAD>();
            ad.ADRetryBuffingButton = retry; ad._backCloseButton = backClose; ad._closePanel = closePanel; ad._continuButton = continu.gameObject;
            ad.ADinformPanel = inform; ad.rewardInform = reward; ad.butterflyItem = butterflyItem; ad.goldbeanItem = goldbeanItem;
            continu.onClick.AddPersistentListener(ad, "ShowRewardedAd");
        }
        else
        {
            var ad = panel.GetComponent<AdsManager>();
            ad.ADRetryBuffingButton = retry; ad._backCloseButton = backClose; ad._closePanel = closePanel; ad._continuButton = continu.gameObject;
            ad.ADinformPanel = inform; ad.rewardInform = reward; ad.butterflyItem = butterflyItem; ad.goldbeanItem = goldbeanItem;
            continu.onClick.AddPersistentListener(ad, "ShowRewardedAd");
            // Only the AdsManager panel also binds its retry button to ShowRewardedAd.
            retry.GetComponent<Button>().onClick.AddPersistentListener(ad, "ShowRewardedAd");
        }
        Engine.Register("prefab/ui/ADPanel", panel);
    }
}
