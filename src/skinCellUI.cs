using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin of the shop. Turning its toggle on uses the skin when it is paid for, or buys it
/// once; without the gold beans or full chapters the used skin stays.
/// </summary>
public class skinCellUI : MonoBehaviour {

	public static Sprite[] usedSkinPlan;
	public static int usedSkinPlankey;
	public int unlockCostGoldbean;
	public int chrysonthemumSlicedNeed;
	public int skinIndex;
	public Sprite[] skinPlan;
	public Text skinNameText;
	public Text priceText;
	public GameObject Usedtext;

	void Start () {
		GetComponentInChildren<Toggle>().onValueChanged.AddListener(choseSkin);
		freshPrice();
	}

	bool paid()
	{
		return unlockCostGoldbean == 0 || PlayerPrefs.GetInt("skinPaid" + skinIndex) == 1;
	}

	void freshPrice()
	{
		priceText.text = paid() ? "" : unlockCostGoldbean.ToString();
	}

	void choseSkin(bool _isOn)
	{
		if (!_isOn)
		{
			Usedtext.SetActive(false);
			return;
		}
		if (!paid())
		{
			if (loginStartMode.totalGoldbean < unlockCostGoldbean || chapterMain.fullChapter < chrysonthemumSlicedNeed)
			{
				goldbeanPanel.skinList[usedSkinPlankey].GetComponentInChildren<Toggle>().isOn = true;
				return;
			}
			loginStartMode.goldbeanFix(unlockCostGoldbean, false, true);
			PlayerPrefs.SetInt("skinPaid" + skinIndex, 1);
			freshPrice();
		}
		usedSkinPlankey = skinIndex;
		usedSkinPlan = skinPlan;
		PlayerPrefs.SetInt("usedSkinPlankey", skinIndex);
		PlayerPrefs.SetInt("savedSkinPlan", skinIndex);
		Usedtext.SetActive(true);
	}
}
