/*
 * Awake activates every object in ending1 when GetEnding is true and every one in ending2
 * otherwise, leaving the other set's state untouched.
 */
using UnityEngine;
public class EndingLarger : MonoBehaviour
{
    public GameObject[] ending1 = null;  
    public GameObject[] ending2 = null; 

    private void Awake()
    {
        if(GameController.gameController.dataManager.GetEnding() == true)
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
