/*
 * Plays a Unity Ads rewarded video on request and pays out the reward when it finishes.
 * ShowRewardedAd only raises a flag. Update then polls each frame until the "rewardedVideo"
 * placement is ready or five seconds pass, and on time-out it records LoadFaild and shows the
 * retry button. The result comes back through HandleShowResult, which records the outcome in
 * _playAdsState. On a full view it also grants butterflies or gold beans, saves progress to
 * PlayerPrefs and swaps the inform panel for the reward panel. Both close buttons run a
 * shrink-and-fly-away tween and then destroy this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

/// <summary>
/// Other code reaches it through the inherited static Instance, which finds or creates the one
/// AdsManager in the scene.
/// </summary>
public class AdsManager : ControllerSingleton<AdsManager>
{

    public GameObject ADRetryBuffingButton;

    public enum PlayAdsState
    {
        /// <summary>
        /// 初始化
        /// </summary>
        Null = 0,
        /// <summary>
        /// 加载失败
        /// </summary>
        LoadFaild,

        /// <summary>
        /// 播放广告：正常完成
        /// </summary>
        Finished,

        /// <summary>
        /// 播放广告：跳过
        /// </summary>
        Skipped,

        /// <summary>
        /// 播放广告：失败
        /// </summary>
        Failed
    }

    /// <summary>
    /// 当前状态
    /// </summary>
    private PlayAdsState _playAdsState;

    /// <summary>
    /// Seconds spent waiting for the ad to become ready; it is reset to 0 when the ad shows or the
    /// wait times out.
    /// </summary>
    private float _timer;
    /// <summary>
    /// Set by ShowRewardedAd and cleared by Update once the ad shows or the wait times out; while
    /// it is false Update does no ad work.
    /// </summary>
    private bool _isStart;
    public GameObject _backCloseButton;
    public GameObject _closePanel;
    public GameObject _continuButton;
    public GameObject ADinformPanel;
    public GameObject rewardInform;
    public GameObject butterflyItem;
    public GameObject goldbeanItem;
    public int levelInQuest;
    /// <summary>
    /// Chooses the reward: 0 pays butterflies from the recovery table and 1 pays rewardNumble gold
    /// beans; itemShow also accepts 2 to show both.
    /// </summary>
    public int recoveryType;
    /// <summary>
    /// For recoveryType 0 this is overwritten from the recovery table; for 1 it must already hold
    /// the amount before the ad finishes.
    /// </summary>
    public int rewardNumble;
    /// <summary>
    /// Lets other code read the last outcome, which stays Null from ShowRewardedAd until a result
    /// or a time-out arrives.
    /// </summary>
    public PlayAdsState mPlayADState
    {
        get { return _playAdsState; }
        set { _playAdsState = value; }
    }

    // Use this for initialization
    void Start()
    {
        // The second argument turns on Unity Ads test mode.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", true);
       _backCloseButton.GetComponent<Button>().onClick.AddListener(closeThisPanel);
       _closePanel.GetComponent<Button>().onClick.AddListener(closeThisPanel);
        rewardInform.SetActive(false);
        ADinformPanel.SetActive(true);
    }

    void Update()
    {
        ADReadyInGame();
        if (!_isStart)
        {
            return;
        }

        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult runs once the ad closes, with Finished, Skipped or Failed.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            // Cleared right after Show so the next frame does not show the ad a second time.
            _isStart = false;
            _timer = 0f;
        }
        else
        {
            //加载中， 需要等待 加载成功 或者 5s 超时
            _timer += Time.deltaTime;
            // Hides the retry button for the whole wait; at 60 frames per second the timer passes
            // 5 after about 300 frames.
            if (_timer > 0 & _timer <= 5)
            {
                ADRetryBuffingButton.SetActive(false);
            }
            if (_timer > 5)
            {
                //超时 成功失败都结束
                _playAdsState = PlayAdsState.LoadFaild;
                _isStart = false;
                _timer = 0f;
                ADRetryBuffingButton.SetActive(true);
            }

        }
    }

   

    /// <summary>
    /// 调用激励广告
    /// </summary>
    public void ShowRewardedAd()
    {

        // Only arms the polling in Update, and the ad appears on a later frame once it is ready.
        // The timer is not reset here; it is already 0 after each show or time-out.
        _isStart = true;
        _playAdsState = PlayAdsState.Null;
    }
    /// <summary>
    /// Shows reward icons with a "+" count: type 0 shows butterflies only, 1 gold beans only and 2
    /// both. Any other type leaves both icons as they were.
    /// </summary>
    private void itemShow(int _type, int _numble_butterfly, int _numble_goldbean)
    {
        switch (_type)
        {
            case 0:
                butterflyItem.SetActive(true);
                butterflyItem.GetComponentInChildren<Text>().text = "+" + _numble_butterfly;
                goldbeanItem.SetActive(false);
                break;
            case 1:
                goldbeanItem.SetActive(true);
                goldbeanItem.GetComponentInChildren<Text>().text = "+" + _numble_goldbean;
                butterflyItem.SetActive(false);
                break;
            case 2:
                butterflyItem.SetActive(true);
                butterflyItem.GetComponentInChildren<Text>().text = "+" + _numble_butterfly;
                goldbeanItem.SetActive(true);
                goldbeanItem.GetComponentInChildren<Text>().text = "+" + _numble_goldbean;
                break;
            default: break;
        }

    }
    

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished: //完成
                _playAdsState = PlayAdsState.Finished;
                // Once the butterfly total reaches 9999999 nothing is paid, and the panels stay as
                // they were.
                if(loginStartMode.totalButterfly < 9999999)
                {
                    if(recoveryType ==0)
                    {
                        rewardNumble = butterFlyTest.recoveryButterflyNumble[butterFlyTest.recoveryLevel];
                        loginStartMode.butterflyFix(rewardNumble, true, true);
                        // Stores the current UTC time as a file-time tick count in text, and only
                        // for butterfly rewards.
                        PlayerPrefs.SetString("savingAdShowTime", System.DateTime.UtcNow.ToFileTimeUtc().ToString());                       
                    }else if(recoveryType == 1)
                    {
                        loginStartMode.goldbeanFix(rewardNumble, true, true);
                    }
                    PlayerPrefs.SetInt("totalButterfly", loginStartMode.totalButterfly);
                    // A positive levelInQuest saves that level's star key and refreshes the level
                    // panel, while -1 hides the finish bonus; 0 and other negatives do neither.
                    if (levelInQuest > 0)
                    {
                        PlayerPrefs.SetInt("magicLevelStar" + levelInQuest, chapterMain.startKey);
                        chapterCell.level6PanelInstante.GetComponent<level6Panel>().freshChysanthemum();
                        chapterCell.level6PanelInstante.GetComponent<level6Panel>().levelCellList[5].GetComponentInChildren<presentImageState>().freshPresent();
                    }
                    else if (levelInQuest == -1)
                    {
                        MainUIControl.gamePlayUI.GetComponent<gamePlayUI>().finishBanus.SetActive(false);
                    }                
                    itemShow(recoveryType, rewardNumble, rewardNumble);
                    butterFlyTest._decadeTimeADD = 0f;
                    ADinformPanel.SetActive(false);
                    rewardInform.SetActive(true);
                }
                break;
            // Skipped and Failed only record the outcome, and no reward is paid.
            case ShowResult.Skipped: //略过
                _playAdsState = PlayAdsState.Skipped;
                Debug.Log("The Ads was skipped before reaching the end.");
                break;
            case ShowResult.Failed: //失败
                _playAdsState = PlayAdsState.Failed;
                break;
        }
    }

    private void ADReadyInGame()
    {

    }

   private void closeThisPanel()
    {
        // Scale, move and rotate run together for 1.25 s, and destroying at 1.3 s lets them finish
        // first.
        transform.DOScale(Vector3.zero, 1.25f);
        transform.DOLocalMove(new Vector3(900, 500, 0), 1.25f);
        transform.DORotate(new Vector3(150, 150, 150), 1.25f, RotateMode.Fast);
        Destroy(this.gameObject, 1.3f);
    }
}
