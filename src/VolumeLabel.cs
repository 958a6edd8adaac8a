/*
 * Writes a volume value into the attached Text as a rounded percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeLabel : MonoBehaviour {

	Text t;

	void Awake () {
		
		t = GetComponent<Text> ();

	}
	
	public void SetVolumeText (float vol) {
		
		// Example: vol -80 shows 0 %, vol 0 shows 100 %.
		t.text = Mathf.Round((1.25f * vol) + 100).ToString() + " %";

	}
}
