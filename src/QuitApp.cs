using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Must sit on a Button. The listener is added in Start.
/// </summary>
public class QuitApp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(click);
    }

    void click()
    {
        // Application.Quit is ignored in the editor and in some players.
        Application.Quit();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
