/*
 * Makes a game-mode button that charges enterCostButterfly through level6Panel.costForStart. When
 * that call succeeds, it spawns a game matrix set up with this button's mode, win and difficulty
 * types, hides the chapter panel and shows the play UI. Two methods set the lock state.
 * unlockSuperMode runs at Start and reads a saved flag. unclockExpMode is called by
 * chapterMain.freshData on the achievement panel's first expMode and compares the full-chapter
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class expMode : MonoBehaviour
{
    public int gameModeType;     //1=闯关、2=盲区、3=计时、4=变化、5=不可能、6乱斗、
    public int wintype;         //1=tile、2=flower、4=frame、8=biom
    public int DifficultyType;  //1=easy,2=medium,3=hard,4=expert
    public const int unlockExpModeConst = 6;
    public GameObject imageLock;
    public GameObject imageLockTextProgress;
    public int awardbeanInExpMode = 0;
    public int enterCostButterfly;
    public GameObject costInformLabel;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(enterExpLevel);

        // Because Start calls this, a button of any type other than 5 starts out locked.
        unlockSuperMode();
    }
    void Update()
    {

    }

    /// <summary>
    /// 基础模式
    /// </summary>
    void enterExpLevel()
    {
        //消耗蝴蝶
        if (level6Panel.costForStart(false, enterCostButterfly))
        {
            // Nothing is spawned unless costForStart returns true.
            level6Panel.clone_matrix = Instantiate(Resources.Load("prefab/LoadMatix_6", typeof(GameObject))) as GameObject;
            level6Panel.clone_matrix.name = "Matrix_clone";
            level6Panel.clone_matrix.SetActive(true);

            level6Panel.clone_matrix.GetComponent<creatTriangle>().dataFixPre(999, wintype, gameModeType, DifficultyType);

            showChapterList.chapterPanelInstante.SetActive(false);
            MainUIControl.gamePlayUI.SetActive(true);
            // Sets the gold-bean award for the run that starts here.
            gamePlayUI.awardGoldbean = awardbeanInExpMode;
        }

    }
    //解锁模式
    public void unclockExpMode()
    {

        // The button unlocks only when it is type 4 and at least 6 chapters are full. Otherwise it
        // stays locked and shows progress, for example "3/6".
        if (chapterMain.fullChapter >= unlockExpModeConst && gameModeType == 4)
        {
            imageLock.SetActive(false);
            GetComponent<Button>().interactable = true;
            costInformLabel.SetActive(true);
        }
        else
        {
            imageLock.SetActive(true);
            GetComponent<Button>().interactable = false;
            imageLockTextProgress.GetComponent<Text>().text = chapterMain.fullChapter + "/" + unlockExpModeConst;
            costInformLabel.SetActive(false);
        }
    }

    /// <summary>
    /// 解锁超级模式
    /// </summary>
    public void unlockSuperMode()
    {

        // The button unlocks only when it is type 5 and the saved superModeUnlock flag is 1. Every
        // other case locks it and hides the cost label.
        if (gameModeType == 5 && PlayerPrefs.GetInt("superModeUnlock") == 1)
        {
            imageLock.SetActive(false);
            GetComponent<Button>().interactable = true;
            costInformLabel.SetActive(true);
        }
        else
        {
            imageLock.SetActive(true);
            GetComponent<Button>().interactable = false;
            costInformLabel.SetActive(false);
        }
    }

}
