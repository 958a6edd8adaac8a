/*
 * Button handlers for level UI: some methods only fire Animator triggers, while the LVL_ methods
 * load scenes for restart, main menu or next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpUI : MonoBehaviour {

	private Animator animUI, anim;

	void Start () {

		animUI = GameObject.FindGameObjectWithTag ("UI").GetComponent<Animator> ();
		anim = GetComponent<Animator> ();

	}

	public void Up () {

		animUI.SetTrigger ("ExitLvl");

	}

	public void RestartLvl () {
		
		anim.SetTrigger ("Exit");
		anim.SetTrigger ("Restart");

	}

	public void Thumb () {

		anim.SetTrigger ("Exit");
		anim.SetTrigger ("Thumbnail");

	}

	public void Next () {

		anim.SetTrigger ("Exit");
		anim.SetTrigger ("Next");

	}

	public void LVL_Restart () {

		Application.LoadLevel (Application.loadedLevel);

	}

	public void LVL_Thumb () {

		Application.LoadLevel ("NewMainMenu");

	}

	public void LVL_Next () {

		int levelNumber;
		// Scene names are split on whitespace and the second word is parsed, e.g. "Level 12" gives
		// 12. On failure levelNumber is 0, which leads to "Level 1".
		if (!int.TryParse (Application.loadedLevelName.Split () [1], out levelNumber)) {
			Debug.Log ("next level read level from scene name failed");
		}
			
		// Levels 84 and 91 go to credits instead of a next level.
		if (levelNumber == 84 || levelNumber == 91) {
			SceneManager.LoadScene ("CreditsScene");
		} else {
			// Unless GetEnding is true, level 79 skips to Level 85; otherwise the number is
			// incremented, e.g. 79 loads Level 80.
			if (!(GameController.gameController.dataManager.GetEnding ()) && levelNumber == 79) {
				Application.LoadLevel ("Level 85");
			} else {
				Application.LoadLevel ("Level " + ++levelNumber);
			}
		}


	}

	public void VolumeDown () {

	}
}
