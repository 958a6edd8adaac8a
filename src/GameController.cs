using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
	public static GameController gameController;

	public DataManager dataManager;
	public MusicManager musicManager;

	void Awake ()
	{
		// The first instance holds the game together across scenes; a later one, as when the
		// splash scene is loaded again, removes itself.
		if (gameController == null) {
			gameController = this;
			DontDestroyOnLoad (gameObject);
			dataManager = GetComponent<DataManager> ();
			musicManager = GetComponent<MusicManager> ();
		} else {
			Destroy (gameObject);
		}
	}

	public void backButton ()
	{
		SceneManager.LoadScene ("NewMainMenu");
	}
}
