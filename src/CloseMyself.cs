using UnityEngine;

/// <summary>
/// On mouse release over this collider, the target object is deactivated.
/// </summary>
public class CloseMyself : MonoBehaviour
{  
    public GameObject CloseSelf;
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
        // GetMouseButtonUp is true only for the release frame, so a held button does nothing.
        if (Input.GetMouseButtonUp(0))
        {
            CloseSelf.SetActive(false);           
        }
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}  
