/*
 * On start, marks the first tutorial as seen and sets the Animator's Paused and Tutorial bools;
 * ExitFirstTutorial loads "Level 1".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		GameController.gameController.dataManager.SeenTutorial1 ();
		transform.GetComponent<Animator> ().SetBool ("Paused", true);
		transform.GetComponent<Animator> ().SetBool ("Tutorial", true);
	}

	public void ExitFirstTutorial()
	{
		SceneManager.LoadScene ("Level 1");
	}
	
	
}
