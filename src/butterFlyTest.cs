using UnityEngine;

/// <summary>
/// The rewarded-ad tables and the time since the last ad. Index = upgrade level.
/// </summary>
public class butterFlyTest : MonoBehaviour {

	/// <summary>
	/// Each table has four entries, so recoveryLevel and ADTimeLevel must stay between 0 and 3.
	/// </summary>
	public static int[] recoveryButterflyNumble = { 5, 8, 12, 20 };    //每次广告得到的蝴蝶数
	public static int[] recoveryTimeNumble = { 180, 120, 90, 60 };     //两次广告之间等待的秒数
	public static int[] ADGetCostGoldbean = { 0, 100, 300, 600 };      //蝴蝶数升级价格
	public static int[] ADTimeCostGoldbean = { 0, 100, 300, 600 };     //等待时间升级价格
	public static int recoveryLevel;
	public static int ADTimeLevel;
	public static float _decadeTimeADD;   //距上次广告的秒数

	void Start () {
		recoveryLevel = PlayerPrefs.GetInt("recoveryLevel");
		ADTimeLevel = PlayerPrefs.GetInt("ADTimeLevel");
		// The last ad time is stored as a decimal string of a UTC file time.
		System.DateTime lastAd = System.DateTime.FromFileTimeUtc(long.Parse(PlayerPrefs.GetString("savingAdShowTime")));
		// Counting from the stored time lets the wait carry on across restarts.
		_decadeTimeADD = (float)(System.DateTime.UtcNow - lastAd).TotalSeconds;
	}

	void Update () {
		_decadeTimeADD += Time.deltaTime;
	}
}
