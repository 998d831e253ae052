using UnityEngine;
using UnityEngine.UI;

public class UIscale : MonoBehaviour {
    public int i_color;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
        // A value of 1 for this color makes the image white and spins it at 300 degrees per
        // second. Any other value makes it grey.
        if (creatTriangle.colorWinner[i_color] == 1)
        {
            GetComponent<Image>().color = Color.white;          
            transform.Rotate(0, 0, 300 * Time.deltaTime, Space.Self);
        }
        else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }
}
