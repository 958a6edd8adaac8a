/*
 * Tests a level's pause menu and the gallery's settings menu, each built by a helper that fills
 * the shared fields. Both menus choose what a click does from their animator's current state. So
 * the tests call Play with "PM_Normal", "PM_Paused" or "PM_Setting" before clicking, then read
 * animator bools and whether music is playing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for every test, so these fields hold only what that test's
	/// NewPauseMenu made.
	/// </summary>
	Animator anim, lvl;
	PauseMenu menu;
	ResetTutorial piece;

	// A level's pause menu, wired in the scene to its own animator, with music playing.
	void NewPauseMenu ()
	{
		GameObject level = new GameObject ("Level") { tag = "Level" };
		lvl = level.AddComponent<Animator> ();
		GameObject go = new GameObject ("PauseMenu");
		anim = go.AddComponent<Animator> ();
		menu = go.AddComponent<PauseMenu> ();
		menu.AnimSetBool = new PauseMenu.AnimBoolEvent ();
		// The menu reports its flags through this event, so every flag the tests read on anim
		// arrives through this listener.
		menu.AnimSetBool.AddListener (anim.SetBool);
		menu.help = new GameObject ("Help");
		menu.help.SetActive (false);
		piece = new GameObject ("Piece").AddComponent<ResetTutorial> ();
		// Starting the piece flagged in its end position lets the help test see the reset clear
		// that flag.
		piece.gameObject.AddComponent<PieceEndPositions> ().EndPosition = true;
		piece.resetToPosition = new Vector3 (1, 2, 0);
		piece.resetToRotation = 45;
		menu.res = new[] { piece };
		anim.Play ("PM_Normal");
		Host.Frame (0.1f);
		GameController.gameController.musicManager.StartMusic ();
	}

	[Fact]
	public void PauseMenuPausesAndResumesTheLevelAndMusic ()
	{
		NewPauseMenu ();
		menu.OnPausedClick ();
		Assert.True (anim.GetBool ("Paused") && lvl.GetBool ("Paused"));
		Assert.False (music.isPlaying);

		// The state set here is what makes the same click resume instead of pause.
		anim.Play ("PM_Paused");
		menu.OnPausedClick ();
		Assert.False (anim.GetBool ("Paused") || lvl.GetBool ("Paused"));
		Assert.True (music.isPlaying);
	}

	[Fact]
	public void SettingsOpenAndCloseFromEachState ()
	{
		NewPauseMenu ();
		menu.OnSettingsClick ();
		Assert.True (anim.GetBool ("Settings") && lvl.GetBool ("Paused"));
		Assert.False (music.isPlaying);

		// From the paused state, settings swaps Paused for PauseSetting on the menu, while the
		// level animator keeps Paused.
		anim.Play ("PM_Paused");
		anim.SetBool ("Paused", true);
		anim.SetBool ("Settings", false);
		menu.OnSettingsClick ();
		Assert.True (anim.GetBool ("PauseSetting") && anim.GetBool ("Settings"));
		Assert.False (anim.GetBool ("Paused"));
		Assert.True (lvl.GetBool ("Paused"));

		anim.Play ("PM_Setting");
		menu.OnSettingsClick ();
		Assert.False (anim.GetBool ("Settings") || lvl.GetBool ("Paused"));
		Assert.True (music.isPlaying);
	}

	[Fact]
	public void HelpResetsThePiecesOnlyWhenPausedOrInSettings ()
	{
		NewPauseMenu ();
		piece.transform.localPosition = new Vector3 (5, 5, 0);
		// In PM_Normal, help does nothing: no Tutorial flag is set and the piece stays at (5, 5,
		// 0).
		menu.OnHelpClick ();
		Assert.False (anim.GetBool ("Tutorial"));
		Assert.Equal (new Vector3 (5, 5, 0), piece.transform.localPosition);

		anim.Play ("PM_Setting");
		// From PM_Setting, each piece in res goes back to its resetToPosition and resetToRotation
		// and loses its end-position flag.
		menu.OnHelpClick ();
		Assert.True (anim.GetBool ("Tutorial"));
		Assert.Equal (new Vector3 (1, 2, 0), piece.transform.localPosition);
		Assert.Equal (45, piece.transform.eulerAngles.z);
		Assert.False (piece.GetComponent<PieceEndPositions> ().EndPosition);

		// ToHelp and FromHelp swap which of help and the menu's level object is active.
		menu.ToHelp ();
		Assert.True (menu.help.activeSelf);
		Assert.False (menu.level.activeSelf);
		menu.FromHelp ();
		Assert.False (menu.help.activeSelf);
		Assert.True (menu.level.activeSelf);
	}

	[Fact]
	public void LeavingTheTutorialClearsTheMenuAndResumesMusic ()
	{
		NewPauseMenu ();
		// All three flags start set, and after the pause click ExitTutorial has to clear them and
		// get the music playing again.
		foreach (string flag in new[] { "Tutorial", "Paused", "Settings" })
			anim.SetBool (flag, true);
		menu.OnPausedClick ();
		menu.ExitTutorial ();
		Assert.False (anim.GetBool ("Tutorial") || anim.GetBool ("Paused") || anim.GetBool ("Settings"));
		Assert.True (music.isPlaying);

		menu.CompletedTutorial ();
		Assert.True (anim.GetBool ("Completed"));
		anim.SetBool ("Tutorial", true);
		menu.OnPausedClick ();
		menu.ContinueFromTutorial ();
		Assert.True (anim.GetBool ("ExitTutorial"));
		Assert.False (anim.GetBool ("Tutorial") || anim.GetBool ("Paused"));
		Assert.True (music.isPlaying);
	}

	/// <summary>
	/// Filled by NewSettingsMenu. Besides its own animator, the gallery menu drives helpAnim and
	/// thumbAnim.
	/// </summary>
	Animator settingsAnim, helpAnim, thumbAnim;
	PauseMenuSettings settings;
	Image bubble;

	// The gallery's settings menu, beside the speech bubble that is its parent's first child.
	void NewSettingsMenu ()
	{
		GameObject parent = UI ("Menu");
		bubble = UI ("Bubble", parent).AddComponent<Image> ();
		GameObject go = UI ("Settings", parent);
		settingsAnim = go.AddComponent<Animator> ();
		settings = go.AddComponent<PauseMenuSettings> ();
		settings.AnimSetBool = new PauseMenuSettings.AnimBoolEvent ();
		settings.AnimSetBool.AddListener (settingsAnim.SetBool);
		settings.canvas = UI ("Canvas");
		settings.help = UI ("Help");
		settings.canvasBG = UI ("CanvasBG");
		settings.backButton = UI ("Back");
		// Help and canvasBG start hidden, so the test can see ToHelp show them.
		settings.help.SetActive (false);
		settings.canvasBG.SetActive (false);
		settings.vinjetaThumb = new Sprite ();
		settings.vinjetaHelp = new Sprite ();
		settings.helpAnim = helpAnim = new GameObject ("HelpAnim").AddComponent<Animator> ();
		settings.thumbAnim = thumbAnim = new GameObject ("Thumb").AddComponent<Animator> ();
		// An empty res leaves no pieces for help to reset.
		settings.res = new ResetTutorial[0];
		Host.Frame (0.1f);
	}

	[Fact]
	public void ClosingGallerySettingsResumesMusicAndSavesTheData ()
	{
		NewSettingsMenu ();
		GameController.gameController.musicManager.StartMusic ();
		settingsAnim.Play ("PM_Normal");
		settings.OnSettingsClick ();
		Assert.True (thumbAnim.GetBool ("Help") && settingsAnim.GetBool ("Settings"));
		Assert.False (music.isPlaying);
		data.SetSFXVolume (-25);

		settingsAnim.Play ("PM_Setting");
		settings.OnSettingsClick ();
		Assert.True (music.isPlaying);
		Assert.False (thumbAnim.GetBool ("Help") || settingsAnim.GetBool ("Settings"));
		// After Host.Reset and a new controller, -25 is read back even though this test never
		// calls Save, so closing settings is what wrote it out.
		Host.Reset ();
		NewGameController ();
		Assert.Equal (-25, GameController.gameController.dataManager.GetSFXVolume ());
	}

	[Fact]
	public void GalleryHelpClearsFinTwoSecondsLaterAndSwapsTheBubble ()
	{
		NewSettingsMenu ();
		settingsAnim.Play ("PM_Paused");
		settings.CompletedTutorial ();
		Assert.True (helpAnim.GetBool ("Fin") && settingsAnim.GetBool ("Completed"));
		settings.OnHelpClick ();
		Assert.True (thumbAnim.GetBool ("Tutorial") && settingsAnim.GetBool ("Tutorial"));
		// Nineteen frames of 0.1 s make 1.9 s after the help click, and Fin is still set. The
		// twentieth frame reaches 2 s and clears it.
		Frames (19);
		Assert.True (helpAnim.GetBool ("Fin"));
		Frames (1);
		Assert.False (helpAnim.GetBool ("Fin"));

		// The bubble is found as the parent's first child, and its sprite swaps between
		// vinjetaHelp and vinjetaThumb as help opens and closes.
		settings.ToHelp ();
		Assert.Same (settings.vinjetaHelp, bubble.sprite);
		Assert.True (settings.help.activeSelf && settings.canvasBG.activeSelf);
		Assert.False (settings.canvas.activeSelf || settings.backButton.activeSelf);
		settings.FromHelp ();
		Assert.Same (settings.vinjetaThumb, bubble.sprite);
		Assert.False (settings.help.activeSelf || settings.canvasBG.activeSelf || thumbAnim.GetBool ("Tutorial"));
		Assert.True (settings.canvas.activeSelf && settings.backButton.activeSelf);
	}
}
