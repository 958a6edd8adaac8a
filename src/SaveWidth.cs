using UnityEngine;

public class SaveWidth : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Keeps the visible width at 14.56 world units; 1080x1920 gives a size of about 12.94.
		Camera.main.orthographicSize = 7.28f / Screen.width * Screen.height;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
