/*
 * Fade, run as a coroutine, ramps the first child Image from clear to opaque over time seconds,
 * then loads the scene named "Level " plus lvl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class FadeOut : MonoBehaviour {



    private float timer;

    public float time = 1.0f;  // V sekundah!
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

    private Image over;

// Use this for initialization
    void Start () {
        // Fade relies on this cached Image, so it has to start after Start has run.
        over = transform.GetChild(0).GetComponent<Image>();
    }
    public IEnumerator Fade( int lvl)
    {

        // For easing:
        timer = 0;

        over.gameObject.SetActive(true);
        timer += Time.deltaTime;
        while (timer < time)
        {
            Color tmp = over.color;
            // With the default linear curve and time 1, timer 0.4 gives alpha 0.4.
            tmp.a = Mathf.Lerp(0f, 1f, curve.Evaluate(timer / time));
            over.color = tmp;
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Application.LoadLevel("Level "+lvl);
    }

}
