/*
 * Binds a slider to the stored SFX volume: it starts at the saved value, and each change is passed
 * to SetSFXVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXSlider : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		Slider slider = GetComponent<Slider> ();
		slider.onValueChanged.AddListener (GameController.gameController.dataManager.SetSFXVolume);
		slider.value = GameController.gameController.dataManager.GetSFXVolume ();
	}
}
