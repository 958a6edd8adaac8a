/*
 * Tests gameplay components one at a time: pieces snapping into place, the level caption,
 * level-end buttons and scene routing, the sfx slider, tilt-driven rain and the camera width. Each
 * test builds only what it needs, steps one 0.1 s frame so start-up code runs, and then checks
 * flags, positions or the loaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Every piece aims for (2, 1, 0). Its linear curve reaches 1 at time 0.5, well inside the full
	/// simulated second that the first test waits before it checks where the pieces ended.
	/// </summary>
	static PieceEndPositions Piece (float x, float y, float angle, float endAngle)
	{
		GameObject go = new GameObject ("Piece");
		go.AddComponent<SpriteRenderer> ();
		PieceEndPositions piece = go.AddComponent<PieceEndPositions> ();
		piece.endPosition = new Vector3 (2, 1, 0);
		piece.endAngle = endAngle;
		piece.curve = AnimationCurve.Linear (0, 0, 0.5f, 1);
		go.transform.position = new Vector3 (x, y, 0);
		go.transform.eulerAngles = new Vector3 (0, 0, angle);
		return piece;
	}

	[Fact]
	public void PieceSnapsNearItsSpotAtItsAngleAndRefusesOthers ()
	{
		SceneManager.LoadScene ("Level 3");
		// Near is 0.3 by 0.4 off, a distance of 0.5. Far is 0.7 off. Turned sits on the spot but
		// at 80 degrees against a target of 90.
		PieceEndPositions near = Piece (2.3f, 1.4f, 90, 90), far = Piece (2.7f, 1, 90, 90), turned = Piece (2, 1, 80, 90);
		Host.Frame (0.1f);
		near.InEndPosition ();
		far.InEndPosition ();
		turned.InEndPosition ();
		Assert.True (near.EndPosition);
		Assert.False (far.EndPosition);
		Assert.False (turned.EndPosition);

		Frames (10);
		Assert.Equal (new Vector3 (2, 1, 0), near.transform.position);
		// A refused piece is left where it was.
		Assert.Equal (new Vector3 (2.7f, 1, 0), far.transform.position);
	}

	[Fact]
	public void RotationNearZeroCountsAsZeroAndTheMenuSnapsFromTenTimesFarther ()
	{
		SceneManager.LoadScene ("NewMainMenu");
		// In the menu scene, wrapped is accepted 3 units from (2, 1), far past the 0.7 refused in
		// a level. Its 340 degrees lies 20 short of a full turn, while turned's 300 degrees lies
		// 60 short.
		PieceEndPositions wrapped = Piece (5, 1, 340, 0), turned = Piece (2, 1, 300, 0), back = Piece (2, 1, 0, 0);
		Host.Frame (0.1f);
		wrapped.InEndPositionWithRotation (15);
		turned.InEndPositionWithRotation (15);
		back.InEndPositionWithRotation (-90);
		Assert.True (wrapped.EndPosition);
		Assert.False (turned.EndPosition);
		Assert.False (back.EndPosition);
	}

	[Fact]
	public void UpperTextShowsTheCaptionOfTheAssembleLevel ()
	{
		// With 91 captions indexed 0 to 90, level 12 shows index 11, so the caption is looked up
		// by level minus one.
		data.upperTexts = Enumerable.Range (0, 91).Select (i => "caption " + i).ToArray ();
		new GameObject ("Assemble") { tag = "Assemble" }.AddComponent<AssembleStage> ().level = 12;
		Text text = UI ("Caption").AddComponent<Text> ();
		text.gameObject.AddComponent<UpperText> ();
		Host.Frame (0.1f);
		Assert.Equal ("caption 11", text.text);
	}

	/// <summary>
	/// The test clicks each returned Button to show that the added T component hooks its action
	/// onto onClick.
	/// </summary>
	static Button LevelEndButton<T> (GameObject parent) where T : Component, new()
	{
		GameObject go = UI (typeof (T).Name, parent);
		Button button = go.AddComponent<Button> ();
		go.AddComponent<T> ();
		return button;
	}

	[Fact]
	public void LevelEndButtonsAreWiredToUpUI ()
	{
		Animator ui = new GameObject ("UI") { tag = "UI" }.AddComponent<Animator> ();
		GameObject level = UI ("LevelEnd", tag: "Level");
		Animator anim = level.AddComponent<Animator> ();
		UpUI up = level.AddComponent<UpUI> ();
		Button next = LevelEndButton<MNextButton> (level), restart = LevelEndButton<MRestartButton> (level), thumb = LevelEndButton<MThumbButton> (level);
		Host.Frame (0.1f);

		// Up sets ExitLvl on the animator tagged UI, while each button sets its flags on the
		// LevelEnd object's own animator.
		up.Up ();
		Assert.True (ui.GetBool ("ExitLvl"));
		next.onClick.Invoke ();
		Assert.True (anim.GetBool ("Exit") && anim.GetBool ("Next"));
		Assert.False (anim.GetBool ("Restart") || anim.GetBool ("Thumbnail"));
		restart.onClick.Invoke ();
		Assert.True (anim.GetBool ("Restart"));
		thumb.onClick.Invoke ();
		Assert.True (anim.GetBool ("Thumbnail"));
	}

	/// <summary>
	/// Plain levels go to the next number. From Level 79, a player without the ending skips to
	/// Level 85 and one with it goes to Level 80. Both routes end in CreditsScene: after 84 with
	/// the ending, after 91 without it.
	/// </summary>
	[Theory]
	[InlineData ("Level 5", false, "Level 6")]
	[InlineData ("Level 79", false, "Level 85")]
	[InlineData ("Level 79", true, "Level 80")]
	[InlineData ("Level 84", true, "CreditsScene")]
	[InlineData ("Level 91", false, "CreditsScene")]
	public void NextLevelFollowsTheEnding (string scene, bool ending, string next)
	{
		PlayerPrefs.SetInt ("ending", ending ? 1 : 0);
		SceneManager.LoadScene (scene);
		new GameObject ("LevelEnd").AddComponent<UpUI> ().LVL_Next ();
		Assert.Equal (next, Application.loadedLevelName);
	}

	[Fact]
	public void RestartReloadsTheLevelAndThumbGoesToTheMenu ()
	{
		SceneManager.LoadScene ("NewMainMenu");
		SceneManager.LoadScene ("Level 7");
		UpUI up = new GameObject ("LevelEnd").AddComponent<UpUI> ();
		up.LVL_Restart ();
		Assert.Equal ("Level 7", Application.loadedLevelName);
		up.LVL_Thumb ();
		Assert.Equal ("NewMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SfxSliderShowsTheSavedVolumeAndKeepsANewOne ()
	{
		// The volume is saved before the mixer is replaced, so the slider's first frame has to
		// carry -40 from saved data into the new mixer's sfxVol.
		data.SetSFXVolume (-40);
		data.sfx = new UnityEngine.Audio.AudioMixer ();
		Slider slider = UI ("SFX").AddComponent<Slider> ();
		slider.gameObject.AddComponent<SFXSlider> ();
		Host.Frame (0.1f);
		Assert.Equal (-40, slider.value);
		Assert.Equal (-40, SfxVol (data.sfx));

		slider.value = -10;
		Assert.Equal (-10, data.GetSFXVolume ());
		Text label = UI ("Label").AddComponent<Text> ();
		// A volume of -40 is shown as 50 %.
		label.gameObject.AddComponent<VolumeLabel> ().SetVolumeText (-40);
		Assert.Equal ("50 %", label.text);
	}

	[Fact]
	public void TiltRaisesTheRainAndStillnessLowersIt ()
	{
		Input.acceleration = new Vector3 (0, -1, 0);
		GameObject go = new GameObject ("Rain");
		AudioSource audio = go.AddComponent<AudioSource> ();
		Rain rain = go.AddComponent<Rain> ();
		rain.particle = new GameObject ("Drops").AddComponent<ParticleSystem> ();
		rain.difference = 0.1f;
		rain.volumeHigh = 1;
		rain.volumeLow = rain.volumeStart = 0.5f;
		rain.speed = 0.25f;
		rain.time = 0.1f;
		rain.move = 0.5f;
		Frames (5);
		Assert.Equal (0.5f, audio.volume);

		// While held at (0, -1, 0), the rain stays at volumeStart. After the tilt, the drops move
		// to x 0.5 and the volume rises to volumeHigh, then falls back to 0.5 within ten frames,
		// which is why the peak is tracked in loudest.
		Input.acceleration = new Vector3 (0.5f, -1, 0);
		float loudest = 0;
		for (int i = 0; i < 10; i++) {
			Host.Frame (0.1f);
			loudest = System.Math.Max (loudest, audio.volume);
		}
		Assert.Equal (0.5f, rain.particle.transform.localPosition.x);
		Assert.Equal (1f, loudest);
		Assert.Equal (0.5f, audio.volume);
	}

	[Fact]
	public void CameraKeepsTheWidthOnAPortraitScreen ()
	{
		Screen.SetResolution (1080, 1920, true);
		Camera cam = new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ();
		cam.gameObject.AddComponent<SaveWidth> ();
		Host.Frame (0.1f);
		// On a 1080 by 1920 screen, the visible width is orthographicSize × 2 × 1080 / 1920, so
		// 14.56 means a size of about 12.94.
		Assert.Equal (14.56f, cam.orthographicSize * 2 * 1080 / 1920, 3);
	}
}
