/*
 * Starts the shared music source only when it is silent, and pauses or resumes it.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public AudioSource music;

	public void StartMusic ()
	{
		if (!music.isPlaying) {
			music.Play ();
		}
	}

	public void Pause (bool pause)
	{
		if (pause) {
			music.Pause ();
		} else {
			music.UnPause ();
		}
	}
}
