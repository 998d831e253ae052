using UnityEngine;

/// <summary>
/// Keeps the butterfly and gold bean totals, loads the used skin, and counts the days the game was started on;
/// at superModeLoginDays days super mode is unlocked.
/// </summary>
public class loginStartMode : MonoBehaviour {

	public static int totalButterfly;
	public static int totalGoldbean;
	public static int loginDayCount;
	public const int startButterfly = 10;      //新玩家的蝴蝶数
	public const int superModeLoginDays = 7;   //解锁超级模式的登录天数

	void Start () {
		totalButterfly = PlayerPrefs.GetInt("totalButterfly", startButterfly);
		totalGoldbean = PlayerPrefs.GetInt("totalGoldbean", 0);
		skinCellUI.usedSkinPlankey = PlayerPrefs.GetInt("usedSkinPlankey", 0);
		skinCellUI.usedSkinPlan = new Sprite[goldbeanPanel.skinImageNumble];
		for (int i = 0; i < goldbeanPanel.skinImageNumble; i++)
		{
			skinCellUI.usedSkinPlan[i] = Instantiate(Resources.Load("flower/" + skinCellUI.usedSkinPlankey + "/" + i, typeof(Sprite))) as Sprite;
		}

		string today = System.DateTime.Now.ToString("yyyy-MM-dd");
		loginDayCount = PlayerPrefs.GetInt("loginDayCount", 0);
		if (PlayerPrefs.GetString("lastLoginDay") != today)
		{
			loginDayCount++;
			PlayerPrefs.SetInt("loginDayCount", loginDayCount);
			PlayerPrefs.SetString("lastLoginDay", today);
		}
		if (loginDayCount >= superModeLoginDays)
		{
			PlayerPrefs.SetInt("superModeUnlock", 1);
		}
	}

	/// <summary>
	/// Adds or takes n butterflies; save writes the new total.
	/// </summary>
	public static void butterflyFix(int _numble, bool _add, bool _save)
	{
		totalButterfly = _add ? totalButterfly + _numble : totalButterfly - _numble;
		if (_save)
		{
			PlayerPrefs.SetInt("totalButterfly", totalButterfly);
		}
	}

	public static void goldbeanFix(int _numble, bool _add, bool _save)
	{
		totalGoldbean = _add ? totalGoldbean + _numble : totalGoldbean - _numble;
		if (_save)
		{
			PlayerPrefs.SetInt("totalGoldbean", totalGoldbean);
		}
	}
}
