/*
 * Wires its Button by object name: the one named Thumb loads the Thumbnail2 scene at once; any
 * other fades the over image to opaque and loads "Level " plus its own name, e.g. "Level 12" for
 * an object named 12.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class OpenLvl : MonoBehaviour {

    private float timer;

    public float time = 1.0f;  // V sekundah!
    public AnimationCurve cur = AnimationCurve.Linear(0, 0, 1, 1);

    public ScrollRectSnap scroll;
    public GameObject over;

    // Use this for initialization
    void Start () {
        Debug.Log("STRASNO");
        if(gameObject.name == "Thumb")
        {
            GetComponent<Button>().onClick.AddListener(() => th());
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(() => lo());
        }

    }

    public void lo()
    {
        StartCoroutine(FadeOut(time));
    }
    public void th()
    {
        Application.LoadLevel("Thumbnail2");
    }

    IEnumerator FadeOut(float sec)
    {


        // For easing:
        timer = 0;

        timer += Time.deltaTime;
        Image ov = over.GetComponent<Image>();
        while (timer < time)
        {
            Color tmp = ov.color;
            // With the default linear curve and time 1, timer 0.3 gives alpha 0.3.
            tmp.a = Mathf.Lerp(0f, 1f, cur.Evaluate(timer / time));
            ov.color = tmp;
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        Application.LoadLevel("Level " + gameObject.name);
    }
}
