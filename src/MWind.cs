/*
 * Rotates this RectTransform around z in one eased swing of maxSwing degrees either side of its
 * current angle, after a delay of late seconds. The four public methods differ only in direction
 * and length, and the fast ones run 0.5 s shorter. inAnim blocks new swings until the current one
 * ends.
 */
using UnityEngine;
using System.Collections;

public class MWind : MonoBehaviour 
{
    public AnimationCurve CurveLeft;

    float timer;
    public float time;

    RectTransform rect;
    float angle;
    public float late;

    public bool inAnim;
    public RectTransform thumb;

    public float maxSwing = 3f;

    void Start () 
    {
        rect = GetComponent<RectTransform>();
    }

    void Update () 
    {
    }

    // Animations:
    IEnumerator Swing(float startAngle, float endAngle, float mTime, AnimationCurve mCurve)
    {
        // Set before the delay, so calls made during the late wait are ignored as well.
        inAnim = true;
        // For easing:
        timer = 0;

        yield return new WaitForSeconds(late);
        while (timer < mTime)
        {
            angle = Mathf.LerpAngle(startAngle, endAngle, mCurve.Evaluate(timer / mTime));
            rect.eulerAngles = new Vector3(0f, 0f, angle);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        inAnim = false;
    }

    public void SlowLeft()
    {
        if (inAnim != true)
        {
            // Example: z 10 and maxSwing 3 make the rect jump to 7, then ease to 13 over time
            // seconds.
            StartCoroutine(Swing(rect.eulerAngles.z - maxSwing, rect.eulerAngles.z + maxSwing, time, CurveLeft));
        }
    }
    public void FastLeft()
    {
        if (inAnim != true)
        {
            StartCoroutine(Swing(rect.eulerAngles.z - maxSwing, rect.eulerAngles.z + maxSwing, time - 0.5f, CurveLeft));
        }
    }
    public void SlowRight()
    {
        if (inAnim != true)
        {
            StartCoroutine(Swing(rect.eulerAngles.z + maxSwing, rect.eulerAngles.z - maxSwing, time, CurveLeft));
        }
    }
    public void FastRight()
    {
        if (inAnim != true)
        {
            StartCoroutine(Swing(rect.eulerAngles.z + maxSwing, rect.eulerAngles.z - maxSwing, time - 0.5f, CurveLeft));
        }
    }
}
