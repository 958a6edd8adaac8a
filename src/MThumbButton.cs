/*
 * Wires this Button's click to Thumb of the UpUI on the Level-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
public class MThumbButton : MonoBehaviour 
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(GameObject.FindGameObjectWithTag("Level").GetComponent<UpUI>().Thumb);
    }
}
