using UnityEngine;

/// <summary>
/// On mouse release over this collider, the target object is activated.
/// </summary>
public class OpenMyself : MonoBehaviour
{
    public GameObject Openself;
    // Use this for initialization
    void Start()
    {

    }
    void OnMouseOver()
    {
        //若鼠标放到此物体上且点击了鼠标
        if (Input.GetMouseButton(0))
        {

        }
        // Only the release frame counts, so holding the button does not reopen the object.
        if (Input.GetMouseButtonUp(0))
        {
            Openself.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
