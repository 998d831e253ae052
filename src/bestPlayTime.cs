using UnityEngine;
using UnityEngine.UI;

public class bestPlayTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Game type 4 shows the normal best time, and 5 shows the super-mode best time. Other
        // types leave the text unchanged. 999 is shown until a time is saved.
        if(creatTriangle.GameType==4)
            GetComponent<Text>().text = PlayerPrefs.GetFloat("markUsedTotalTime", 999f).ToString("F1");
        else if(creatTriangle.GameType==5)
            GetComponent<Text>().text = PlayerPrefs.GetFloat("markSuperUsedTotalTime", 999f).ToString("F1");

    }
}
