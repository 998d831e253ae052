/*
 * Runs the gold-bean shop panel. On Start it lays out six skin cells in a horizontal strip, each
 * as wide as the viewport and carrying costs from skinGoldNeed and skinChryNeed and seven sprites.
 * It then turns on the saved skin's toggle and scrolls to the saved page. Two upgrade buttons each
 * raise butterFlyTest.recoveryLevel or ADTimeLevel by one step, pay through
 * loginStartMode.goldbeanFix and save the new level. freshGoldData then rewrites the current and
 * next values, the prices and whether each button can be pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class goldbeanPanel : MonoBehaviour {


    //提供数据用的数组
    public static int[] skinGoldNeed = { 0, 1000, 3000, 5000, 10000, 20000 };
    /// <summary>
    /// Paired with skinGoldNeed and indexed by skin index. addSkinCell reads indexes 0 to
    /// skinNumbleTotal - 1 from both arrays.
    /// </summary>
    public static int[] skinChryNeed = { 0, 2, 6, 8, 12, 16 };
    public static int skinNumbleTotal = 6;         //皮肤总数
    public static int skinImageNumble = 7;         //每个皮肤有几张图
    public static List<GameObject> skinList;       //存储皮肤栏的皮肤
    /// <summary>
    /// Each skinPlanLoadFunction call assigns a new array, so every skin keeps its own sprites.
    /// </summary>
    private Sprite[] skinPlanLoad;            //存储加载皮肤栏的图
    private ScrollRect skinContent; //皮肤栏内容
    public GameObject ADGetUpdateButton, ADTimeDecresedButton,ADGetUpdateImage, ADTimeDecresedImage;
    public Text ADGetUpdateText, ADTimeDecresedText, ADGetUpdatePriceText, ADTimeDecresedPriceText;

    void Start () {
        skinContent = GetComponentInChildren<ScrollRect>();
        iniskinContent();
        ADGetUpdateButton.GetComponent<Button>().onClick.AddListener(ADGetfunction);
        ADTimeDecresedButton.GetComponent<Button>().onClick.AddListener(ADTimefunction);
        freshGoldData();
    }


    void iniskinContent()
    {
        // The strip is skinNumbleTotal viewports wide; for example, a 600-wide viewport gives
        // 3600. Cells are one viewport in size, so each page shows one skin.
        skinContent.content.sizeDelta = new Vector2(skinNumbleTotal * skinContent.viewport.rect.width, 0); //X所有顺序排开 + 高度相符
        skinContent.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(skinContent.viewport.rect.width, skinContent.viewport.rect.height);//固定格子大小


        addSkinCell();
        skinToggleChose();
        iniLocalPosition();
    }

    void skinToggleChose()
    {
        for (int i = 0; i < skinNumbleTotal; i++)
        {
            // A saved index outside 0–5 matches no i, so no toggle is turned on and usedSkinPlan
            // is left unchanged.
            if (PlayerPrefs.GetInt("usedSkinPlankey", 0) == i)
            {
                skinList[PlayerPrefs.GetInt("usedSkinPlankey", 0)].GetComponentInChildren<Toggle>().isOn = true;
                skinList[PlayerPrefs.GetInt("usedSkinPlankey", 0)].GetComponent<skinCellUI>().Usedtext.SetActive(true);
                skinCellUI.usedSkinPlan = skinList[PlayerPrefs.GetInt("usedSkinPlankey", 0)].GetComponent<skinCellUI>().skinPlan;
            }
        }
    }

    public void iniLocalPosition()
    {
        // The page offset uses the key "savedSkinPlan". For example, a value of 2 with a 600-wide
        // viewport moves the content to x = -1200 over 0.3 s.
        skinContent.content.DOLocalMoveX(-(PlayerPrefs.GetInt("savedSkinPlan",0) * skinContent.viewport.rect.width), 0.3f);
    }

    void addSkinCell()
    {
        skinList = new List<GameObject>();
        for (int i = 0; i < skinNumbleTotal; i++)
        {
            var go = Instantiate(Resources.Load("prefab/ui/skinCellUI", typeof(GameObject))) as GameObject;
            go.transform.SetParent(skinContent.content);
            go.transform.localScale = Vector3.one;
            go.GetComponent<skinCellUI>().unlockCostGoldbean = skinGoldNeed[i];
            go.GetComponent<skinCellUI>().chrysonthemumSlicedNeed = skinChryNeed[i];
            go.GetComponent<skinCellUI>().skinIndex = i;
            go.GetComponent<skinCellUI>().skinPlan = skinPlanLoadFunction(i);

            // The icon comes from UI/skinIcon/<i>, and Instantiate makes a copy of the sprite.
            go.GetComponentInChildren<Toggle>().targetGraphic.GetComponent<Image>().sprite = Instantiate(Resources.Load("UI/skinIcon/" + i, typeof(Sprite))) as Sprite;

            // All toggles share this panel's ToggleGroup, so at most one skin toggle is on at a
            // time.
            go.GetComponentInChildren<Toggle>().group = this.GetComponent<ToggleGroup>();
            go.GetComponent<skinCellUI>().skinNameText.text = preColorTeach.SkinNameToString[i];

            skinList.Add(go);
        }

    }

    Sprite[] skinPlanLoadFunction(int _skinPlanNumble)
    {
        skinPlanLoad = new Sprite[skinImageNumble];
        for (int i = 0; i < skinImageNumble; i++)
        {
            // Each skin's sprites load from flower/<skin>/0 through flower/<skin>/6.
            skinPlanLoad[i] = Instantiate(Resources.Load("flower/" + _skinPlanNumble + "/" + i, typeof(Sprite))) as Sprite;
        }
        return skinPlanLoad;
    }

    void ADGetfunction()
    {
        // The saved level is compared with the last index of recoveryButterflyNumble. For example,
        // with length 5 and level 3, 3 < 4 holds and the price at index 4 is checked.
        if (PlayerPrefs.GetInt("recoveryLevel") < butterFlyTest.recoveryButterflyNumble.Length - 1)
        {
            if (butterFlyTest.ADGetCostGoldbean[butterFlyTest.recoveryLevel + 1] <= loginStartMode.totalGoldbean)
            {
                butterFlyTest.recoveryLevel = butterFlyTest.recoveryLevel + 1;
                PlayerPrefs.SetInt("recoveryLevel", butterFlyTest.recoveryLevel);
                // Charges the price of the level just reached.
                loginStartMode.goldbeanFix(butterFlyTest.ADGetCostGoldbean[butterFlyTest.recoveryLevel], false, true);
            }

        }
        else
        {
            // At the last level the button is hidden.
            ADGetUpdateButton.SetActive(false);
        }

        // The particles play on every click, whether or not a purchase happened.
        ADGetUpdateImage.GetComponentInChildren<ParticleSystem>().Play();      //按此按钮时，特效粒子播放

        // The refresh shows the new level and balance and resets the buttons' interactable state.
        freshGoldData();
    }

    void ADTimefunction()
    {
        // Follows the same steps as ADGetfunction, using the recoveryTimeNumble and
        // ADTimeCostGoldbean arrays.
        if (PlayerPrefs.GetInt("ADTimeLevel") < butterFlyTest.recoveryTimeNumble.Length - 1)
        {
            if (butterFlyTest.ADTimeCostGoldbean[butterFlyTest.ADTimeLevel + 1] <= loginStartMode.totalGoldbean)
            {
                butterFlyTest.ADTimeLevel = butterFlyTest.ADTimeLevel + 1;
                PlayerPrefs.SetInt("ADTimeLevel", butterFlyTest.ADTimeLevel);
                loginStartMode.goldbeanFix(butterFlyTest.ADTimeCostGoldbean[butterFlyTest.ADTimeLevel], false, true);
            }

        }
        else
        {
            ADTimeDecresedButton.SetActive(false);
        }

        ADTimeDecresedImage.GetComponentInChildren<ParticleSystem>().Play();

        freshGoldData();
    }
    void freshGoldData()
    {

        // At the last index the text shows the current value with " is MAX". Below it, the text
        // shows "current>>>next" with the next level's price.
        if (PlayerPrefs.GetInt("recoveryLevel") >= butterFlyTest.recoveryButterflyNumble.Length - 1)
        {
            ADGetUpdateText.text = butterFlyTest.recoveryButterflyNumble[butterFlyTest.recoveryLevel] + " is MAX";
            ADGetUpdateButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("recoveryLevel") < butterFlyTest.recoveryButterflyNumble.Length - 1)
        {
            ADGetUpdateText.text = butterFlyTest.recoveryButterflyNumble[butterFlyTest.recoveryLevel] + ">>>" + butterFlyTest.recoveryButterflyNumble[butterFlyTest.recoveryLevel + 1];
            ADGetUpdatePriceText.text = butterFlyTest.ADGetCostGoldbean[butterFlyTest.recoveryLevel + 1].ToString();
            // The button is pressed only while the next price is within totalGoldbean.
            if (butterFlyTest.ADGetCostGoldbean[butterFlyTest.recoveryLevel + 1] <= loginStartMode.totalGoldbean)
            {
                ADGetUpdateButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                ADGetUpdateButton.GetComponent<Button>().interactable = false;
            }

        }

        // The time upgrade row is rebuilt the same way from ADTimeLevel.
        if (PlayerPrefs.GetInt("ADTimeLevel") >= butterFlyTest.recoveryTimeNumble.Length - 1)
        {
            ADTimeDecresedText.text = butterFlyTest.recoveryTimeNumble[butterFlyTest.ADTimeLevel] + " is MAX";
            ADTimeDecresedButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("ADTimeLevel")<butterFlyTest.recoveryTimeNumble.Length - 1)
        {
            ADTimeDecresedText.text = butterFlyTest.recoveryTimeNumble[butterFlyTest.ADTimeLevel] + ">>>" + butterFlyTest.recoveryTimeNumble[butterFlyTest.ADTimeLevel + 1];
            ADTimeDecresedPriceText.text = butterFlyTest.ADTimeCostGoldbean[butterFlyTest.ADTimeLevel + 1].ToString();
            if (butterFlyTest.ADTimeCostGoldbean[butterFlyTest.ADTimeLevel + 1] <= loginStartMode.totalGoldbean)
            {
                ADTimeDecresedButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                ADTimeDecresedButton.GetComponent<Button>().interactable = false;
            }

        }

    }
    void Update () {
		
	}
}
