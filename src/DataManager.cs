using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The player's saved data, kept in PlayerPrefs. A stage index counts from 0: stage i is the
/// scene "Level i+1".
/// </summary>
public class DataManager : MonoBehaviour
{
	public AudioMixer sfx;

	// Stage captions, and the lines shown once a stage is complete.
	public string[] upperTexts;
	public string[] lowerTexts;

	const int stages = 91;

	// True when this player's game ends through levels 80 to 84, false for 85 to 91.
	public bool GetEnding ()
	{
		return PlayerPrefs.GetInt ("ending") == 1;
	}

	public bool IsStageUnlocked (int stage)
	{
		return stage == 0 || PlayerPrefs.GetInt ("unlocked" + stage) == 1;
	}

	public bool IsStageComplited (int stage)
	{
		return PlayerPrefs.GetInt ("completed" + stage) == 1;
	}

	public int NumberOfStagesUnlocked ()
	{
		int count = 0;
		for (int i = 0; i < stages; i++) {
			if (IsStageUnlocked (i)) {
				count++;
			}
		}
		return count;
	}

	public string GetUpperText (int stage)
	{
		return upperTexts [stage];
	}

	public string GetLowerText (int stage)
	{
		return lowerTexts [stage];
	}

	// In dB, from -80 to 0.
	public void SetSFXVolume (float volume)
	{
		sfx.SetFloat ("sfxVol", volume);
		PlayerPrefs.SetFloat ("sfxVolume", volume);
	}

	public float GetSFXVolume ()
	{
		return PlayerPrefs.GetFloat ("sfxVolume", 0f);
	}

	public void SeenSplash ()
	{
		PlayerPrefs.SetInt ("seenSplash", 1);
	}

	public void SeenTutorial1 ()
	{
		PlayerPrefs.SetInt ("seenTutorial1", 1);
	}

	public bool HasSeenTutorial1 ()
	{
		return PlayerPrefs.GetInt ("seenTutorial1") == 1;
	}

	public void Save ()
	{
		PlayerPrefs.Save ();
	}
}
