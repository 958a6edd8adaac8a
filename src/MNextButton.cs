/*
 * On Start, wires this Button's click to Next on the root object's UpUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MNextButton : MonoBehaviour 
{
    void Start () {
        UpUI up_script = transform.root.GetComponent<UpUI>();
        GetComponent<Button>().onClick.AddListener(up_script.Next);


    }


}
