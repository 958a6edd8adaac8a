/*
 * Ties an audio volume and a particle offset to device shake. Each frame the acceleration is
 * compared with the previous frame's. A change above difference on any axis fades the volume
 * toward volumeHigh and shifts the particle sideways; otherwise the volume fades toward volumeLow.
 * VolumeUpRunning keeps a new fade from starting while one is running, and Start begins a fade to
 * volumeStart.
 */
using UnityEngine;
using System.Collections;

public class Rain : MonoBehaviour
{
	public ParticleSystem particle;
	public float difference;
	public float volumeHigh;
	public float volumeLow;
	public float volumeStart;
	public float speed;
	public float time;
	public bool VolumeUpRunning;
	public float move;
	Vector3 lastPos, newPos;

	// Use this for initialization
	void Start ()
	{
		lastPos = Input.acceleration;
		StartCoroutine (VolumeUp (volumeStart));
	}
	// Update is called once per frame
	void Update ()
	{
		newPos = Input.acceleration;

		if (Different ()) {
			if (!VolumeUpRunning) {
				StartCoroutine (VolumeUp (volumeHigh));
			}
			// Moves the particle toward the other side of local x 0 each shaken frame, so it
			// swings back and forth.
			if (particle.transform.localPosition.x > 0) {
				particle.transform.Translate (-move, 0, 0);
			} else {
				particle.transform.Translate (move, 0, 0);
			}
		} else if (!VolumeUpRunning) {
			StartCoroutine (VolumeUp (volumeLow));
		}
		lastPos = newPos;
		
	}

	bool Different ()
	{
		// Each axis is tested on its own, and one axis over the threshold is enough.
		if (Mathf.Abs (lastPos.x - newPos.x) > difference || 
		    Mathf.Abs (lastPos.y - newPos.y) > difference || 
		    Mathf.Abs (lastPos.z - newPos.z) > difference) {
			return true;
		}
		return false;
	}

	IEnumerator VolumeUp (float volume)
	{
		AudioSource audio = GetComponent<AudioSource> ();
		VolumeUpRunning = true;
		// Steps by speed until the volume reaches the target, kept within the volume's 0..1 range;
		// the last step stops at the target.
		volume = Mathf.Clamp (volume, 0f, 1f);
		// Example: volume 0.2, target 0.5, speed 0.1 gives 0.3, 0.4, 0.5, with one step every time
		// seconds.
		while (!Mathf.Approximately (audio.volume, volume)) {
			if (audio.volume < volume) {
				audio.volume = Mathf.Clamp (audio.volume + speed, 0f, volume);
			} else if (audio.volume > volume) {
				audio.volume = Mathf.Clamp (audio.volume - speed, volume, 1f);
			}
			yield return new WaitForSeconds (time);
		}
		VolumeUpRunning = false;
		yield return null;
	}
}
