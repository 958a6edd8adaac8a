/*
 * Gives each test its own persistent-data folder, a reset Host and a freshly built game
 * controller, and keeps that controller's data manager and music source for the tests to use. The
 * static helpers take the place of scene setup and frame stepping.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty host and fresh saved data, with the object that the splash
/// scene holds for the whole game.
/// </summary>
public abstract class GameTest
{
	protected DataManager data;
	protected AudioSource music;

	protected GameTest ()
	{
		// A fresh Guid in the folder name gives each test its own PERSISTENT_DATA_PATH, so values
		// saved by one test are not there for the next.
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid ()));
		Host.Reset ();
		NewGameController ();
		data = GameController.gameController.dataManager;
		music = GameController.gameController.musicManager.music;
	}

	protected static GameObject NewGameController ()
	{
		GameObject game = new GameObject ("GameController");
		// Unity calls Awake on components of an inactive object only when the object is activated,
		// so sfx and music are both set before the controller wakes at SetActive (true).
		game.SetActive (false);
		game.AddComponent<DataManager> ().sfx = new AudioMixer ();
		game.AddComponent<MusicManager> ().music = game.AddComponent<AudioSource> ();
		game.AddComponent<GameController> ();
		game.SetActive (true);
		return game;
	}

	protected static GameObject UI (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject (name, typeof (RectTransform)) { tag = tag };
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		return go;
	}

	protected static void Frames (int count, float deltaTime = 0.1f)
	{
		for (int i = 0; i < count; i++)
			Host.Frame (deltaTime);
	}

	protected static float SfxVol (AudioMixer mixer)
	{
		mixer.GetFloat ("sfxVol", out float value);
		return value;
	}

	protected static void Unlock (int from, int to)
	{
		// Both ends are inclusive: Unlock (3, 5) writes unlocked3, unlocked4 and unlocked5.
		for (int i = from; i <= to; i++)
			PlayerPrefs.SetInt ("unlocked" + i, 1);
	}
}
