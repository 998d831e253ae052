/*
 * Destroys its own GameObject when the first Button among its children is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class closeAuthorPanel : MonoBehaviour
{
    void Start()
    {
        GetComponentInChildren<Button>().onClick.AddListener(closeThis);
    }

    void closeThis()
    {
        Destroy(this.gameObject);
    }
    void Update()
    {

    }
}
