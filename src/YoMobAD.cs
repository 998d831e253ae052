/*
 * Runs the same reward flow as AdsManager through Together.TGSDK. Awake initializes and preloads,
 * ShowRewardedAd arms polling, and Update waits up to five seconds for CouldShowAd on the scene id
 * before showing the ad or timing out with LoadFaild. Results arrive through the SDK's success and
 * failure callbacks, which this instance hooks on each show. Success pays the reward and swaps to
 * the reward panel, and failure only records Failed. The retry button restarts the request.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;


public class yomobAD : MonoBehaviour
{
    public GameObject ADRetryBuffingButton;

    private string appid = "YOUR_TGSDK_APP_ID";
    private string sceneid = "YOUR_TGSDK_SCENE_ID";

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
    /// Armed by ShowRewardedAd and cleared when the ad is shown or the wait times out.
    /// </summary>
    private bool _isStart;

    private float _timer;
    public GameObject _backCloseButton;
    public GameObject _closePanel;
    public GameObject _continuButton;
    public GameObject ADinformPanel;
    public GameObject rewardInform;
    public GameObject butterflyItem;
    public GameObject goldbeanItem;
    public int levelInQuest;
    public int recoveryType;
    public int rewardNumble;
    public PlayAdsState mPlayADState
    {
        get { return _playAdsState; }
        set { _playAdsState = value; }
    }

    // Use this for initialization
    void Awake()
    {
        // Initializing and preloading in Awake starts loading before any request is made.
        Together.TGSDK.Initialize(appid);
        Together.TGSDK.PreloadAd();
        _backCloseButton.GetComponent<Button>().onClick.AddListener(closeThisPanel);
        _closePanel.GetComponent<Button>().onClick.AddListener(closeThisPanel);
        // Pressing retry after a time-out arms polling again, and Update hides the button again on
        // the next frame it waits.
        ADRetryBuffingButton.GetComponent<Button>().onClick.AddListener(ShowRewardedAd);
        rewardInform.SetActive(false);
        ADinformPanel.SetActive(true);
    }
     /// <summary>
    /// 调用激励广告
    /// </summary>
    public void ShowRewardedAd()
    {        
        _isStart = true;
        _playAdsState = PlayAdsState.Null;      
    }
    /// <summary>
    /// Unlike the failure handler, this does not set _playAdsState, so it stays Null after a paid
    /// reward.
    /// </summary>
    public void OnAdShowSuccess(string ret)
    {
        // Once the butterfly total reaches 9999999 nothing is paid, and the panels stay unchanged.
        if (loginStartMode.totalButterfly < 9999999)
        {
            if (recoveryType == 0)
            {
                rewardNumble = butterFlyTest.recoveryButterflyNumble[butterFlyTest.recoveryLevel];
                loginStartMode.butterflyFix(rewardNumble, true, true);
                PlayerPrefs.SetString("savingAdShowTime", System.DateTime.UtcNow.ToFileTimeUtc().ToString());
               
            }
            else if (recoveryType == 1)
            {
                loginStartMode.goldbeanFix(rewardNumble, true, true);
            }
            PlayerPrefs.SetInt("totalButterfly", loginStartMode.totalButterfly);
            // A positive levelInQuest saves that level's star key and refreshes its panel, while
            // -1 hides the finish bonus.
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
    }

    public void OnAdShowFailed(string error)
    {
        _playAdsState = PlayAdsState.Failed;
        Debug.Log("dsfa");
    }

    void Update()
    {
        if (!_isStart)
        {
            return;
        }

        // Polled every frame while armed; a ready ad clears the flag first so it is shown only
        // once.
        if (Together.TGSDK.CouldShowAd(sceneid))
        {            
            _isStart = false;
            _timer = 0f;

            Together.TGSDK.ShowAd(sceneid);
            // The SDK's static callbacks are reassigned on every show, so the instance that showed
            // last receives the results.
            Together.TGSDK.AdShowSuccessCallback = OnAdShowSuccess;
            Together.TGSDK.AdShowFailedCallback = OnAdShowFailed;
        }
        else
        {
            //加载中， 需要等待 加载成功 或者 5s 超时
            _timer += Time.deltaTime;
            // Keeps retry hidden while waiting. After more than 5 s of accumulated frame time the
            // request is dropped as LoadFaild and retry reappears.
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
    /// Type 0 shows butterflies, 1 gold beans and 2 both, each with a "+" count; other values leave
    /// the icons as they were.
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
    private void closeThisPanel()
    {
        // All three tweens last 1.25 s, and the object is destroyed at 1.3 s, after they end.
        transform.DOScale(Vector3.zero, 1.25f);
        transform.DOLocalMove(new Vector3(900, 500, 0), 1.25f);
        transform.DORotate(new Vector3(150, 150, 150), 1.25f, RotateMode.Fast);
        Destroy(this.gameObject, 1.3f);
    }
}
