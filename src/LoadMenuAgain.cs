/*
 * Button target that hands navigation back to GameController's backButton method.
 */
using UnityEngine;

public class LoadMenuAgain : MonoBehaviour
{
    public void LoadMenuAgainFunction()
    {
        GameController.gameController.backButton();
    }
}
