/*
 * Runs a splash screen through its Animator. Start sends the first-time trigger when the first
 * tutorial is unseen, and sets the sfxVol float on dataManager.sfx from the stored SFX volume. The
 * other public methods pass taps, sounds, music start and the seen flag on to the Animator, the
 * AudioSource and the GameController managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
	public Animator anim;
	public AudioSource aSource;
	public Sprite finalImage;
	public GameObject spriteContainer;

	// Use this for initialization
	void Start ()
	{
		// Only a player who has not seen the tutorial gets the first-time path of the animation.
		if (!GameController.gameController.dataManager.HasSeenTutorial1 ()) {
			anim.SetTrigger ("notSeenTutorial");
		}
		GameController.gameController.dataManager.sfx.SetFloat ("sfxVol", GameController.gameController.dataManager.GetSFXVolume ());

		
	}

	public void Tap ()
	{
		anim.SetTrigger ("Tap");
	}

	public void PlaySound (AudioClip sound)
	{
		aSource.PlayOneShot (sound, 1f);
	}

	public void PlayMusic ()
	{
		GameController.gameController.musicManager.StartMusic ();
	}

	public void SplashScreenSeen ()
	{
		GameController.gameController.dataManager.SeenSplash ();
	}

	


	/// <summary>
	/// Uses the same tutorial flag as Start: players who have not seen it load LevelTutorial, the
	/// rest load NewMainMenu, in both cases asynchronously.
	/// </summary>
	public void LoadNextScene ()
	{
		if (!GameController.gameController.dataManager.HasSeenTutorial1 ()) {
			SceneManager.LoadSceneAsync ("LevelTutorial");

		} else {
			SceneManager.LoadSceneAsync ("NewMainMenu");
		}
	}
}
