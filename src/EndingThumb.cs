/*
 * On Awake, activates the ending1 objects if the data manager reports the ending flag, else the
 * ending2 objects; nothing is deactivated.
 */
using UnityEngine;

public class EndingThumb : MonoBehaviour
{

    public GameObject[] ending1 = null;
    public GameObject[] ending2 = null;

    private void Awake()
    {
        if (GameController.gameController.dataManager.GetEnding() == true)
        {
            foreach (GameObject go in ending1)
            {
                go.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject go in ending2)
            {
                go.SetActive(true);
            }
        }
    }
}
