// The start: builds the objects that the splash and tutorial scenes hold, runs frames and fires
// what their buttons and animations would, as Unity would.
using System;
using UnityEngine;
using UnityEngine.Audio;

static class Program
{
	static void Main ()
	{
		// The object that the splash scene holds for the whole game.
		GameObject game = new GameObject ("GameController");
		game.SetActive (false);
		game.AddComponent<DataManager> ().sfx = new AudioMixer ();
		game.AddComponent<MusicManager> ().music = game.AddComponent<AudioSource> ();
		game.AddComponent<GameController> ();
		game.SetActive (true);
		DataManager data = GameController.gameController.dataManager;

		GameObject splashObject = new GameObject ("Splash");
		Splash splash = splashObject.AddComponent<Splash> ();
		splash.anim = splashObject.AddComponent<Animator> ();
		splash.aSource = splashObject.AddComponent<AudioSource> ();
		for (int i = 0; i < 3; i++)
			Host.Frame (0.02f);
		data.sfx.GetFloat ("sfxVol", out float sfxVol);
		Console.WriteLine ("sfxVol: " + sfxVol + " dB");

		splash.Tap ();
		splash.PlaySound (new AudioClip ());
		splash.PlayMusic ();
		Console.WriteLine ("music playing: " + GameController.gameController.musicManager.music.isPlaying);
		splash.SplashScreenSeen ();
		splash.LoadNextScene ();

		if (Application.loadedLevelName == "LevelTutorial") {
			GameObject tutorial = new GameObject ("Tutorial");
			TutorialScript script = tutorial.AddComponent<TutorialScript> ();
			tutorial.AddComponent<Animator> ();
			Host.Frame (0.02f);
			script.ExitFirstTutorial ();
		}
		data.Save ();
	}
}
