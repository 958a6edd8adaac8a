/*
 * Tests start-up: the game controller surviving scene loads, the splash sending new and returning
 * players to different scenes, the first tutorial, and saved data read back after Host.Reset.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void GameControllerIsKeptAcrossScenesAndASecondOneGoes ()
	{
		GameController first = GameController.gameController;
		Application.LoadLevel ("Splash");
		Assert.True (first != null);

		GameObject second = NewGameController ();
		// Unity's == is true for a destroyed object, so this shows that the duplicate's object was
		// destroyed while first stayed as gameController.
		Assert.True (second == null);
		Assert.Same (first, GameController.gameController);

		new GameObject ("Back").AddComponent<LoadMenuAgain> ().LoadMenuAgainFunction ();
		Assert.Equal ("NewMainMenu", Application.loadedLevelName);
		Assert.True (first != null);
	}

	Splash NewSplash ()
	{
		Splash splash = new GameObject ("Splash").AddComponent<Splash> ();
		splash.anim = splash.gameObject.AddComponent<Animator> ();
		splash.aSource = splash.gameObject.AddComponent<AudioSource> ();
		Host.Frame (0.1f);
		return splash;
	}

	[Fact]
	public void SplashTakesANewPlayerToTheTutorial ()
	{
		data.SetSFXVolume (-20);
		// The volume is saved before the mixer is swapped, so the splash's first frame has to copy
		// -20 from saved data into the new mixer.
		data.sfx = new AudioMixer ();
		Splash splash = NewSplash ();
		Assert.Equal (-20, SfxVol (data.sfx));
		Assert.True (splash.anim.GetBool ("notSeenTutorial"));

		splash.PlayMusic ();
		Assert.True (music.isPlaying);
		splash.LoadNextScene ();
		Assert.Equal ("LevelTutorial", Application.loadedLevelName);
	}

	[Fact]
	public void SplashTakesAReturningPlayerToTheMenu ()
	{
		// Marking the tutorial as seen turns off notSeenTutorial and sends the splash to
		// NewMainMenu instead of LevelTutorial.
		data.SeenTutorial1 ();
		Splash splash = NewSplash ();
		Assert.False (splash.anim.GetBool ("notSeenTutorial"));
		splash.LoadNextScene ();
		Assert.Equal ("NewMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialIsMarkedSeenAndExitsToLevelOne ()
	{
		GameObject tutorial = new GameObject ("Tutorial");
		TutorialScript script = tutorial.AddComponent<TutorialScript> ();
		Animator anim = tutorial.AddComponent<Animator> ();
		Host.Frame (0.1f);
		Assert.True (data.HasSeenTutorial1 ());
		Assert.True (anim.GetBool ("Paused") && anim.GetBool ("Tutorial"));

		script.ExitFirstTutorial ();
		Assert.Equal ("Level 1", Application.loadedLevelName);
	}

	[Fact]
	public void SavedDataIsReadBackFromDisk ()
	{
		data.SetSFXVolume (-30);
		data.SeenTutorial1 ();
		PlayerPrefs.SetInt ("unlocked1", 1);
		// Save writes before Host.Reset. The new controller reads back -30 and the seen tutorial,
		// and the single unlocked1 key counts as two stages unlocked while stage 2 stays locked.
		data.Save ();

		Host.Reset ();
		NewGameController ();
		data = GameController.gameController.dataManager;
		Assert.Equal (-30, data.GetSFXVolume ());
		Assert.True (data.HasSeenTutorial1 ());
		Assert.Equal (2, data.NumberOfStagesUnlocked ());
		Assert.False (data.IsStageUnlocked (2));
		Assert.False (data.GetEnding ());
	}
}
