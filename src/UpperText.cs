/*
 * Fills this Text with the upper caption of the Assemble-tagged object's level, using level minus
 * one as the index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpperText : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GetComponent<Text> ().text = GameController.gameController.dataManager.GetUpperText (GameObject.FindGameObjectWithTag ("Assemble").GetComponent<AssembleStage> ().level-1);
	}
}
