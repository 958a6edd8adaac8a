/*
 * Checks whether this sprite object sits close enough to a target point, and at a matching z
 * angle, to count as placed. When it does, it sets EndPosition and glides to the target. It then
 * sets the sprite's alpha to 1 and fades it back down in steps. Start picks the allowed distance
 * from the loaded scene name, and PulsatingPeaces stops as soon as EndPosition turns true.
 */
using UnityEngine;
using System.Collections;

public class PieceEndPositions : MonoBehaviour
{

	public Vector3 endPosition;
	public float endAngle;
	public bool EndPosition;
	public AnimationCurve curve;
	/// <summary>
	/// Radius of the placement check, set in Start. The check compares squared x,y distance with
	/// its square, so z plays no part.
	/// </summary>
	private float positionError;
	IEnumerator corutine;



	// Use this for initialization
	void Start ()
	{
		// The "NewMainMenu" scene gets a tolerance ten times wider: 6 units instead of 0.6.
		if (Application.loadedLevelName == "NewMainMenu") {
			positionError = 6f;
		} else {
			positionError = 0.6f;
		}
	}
	
	public  void InEndPosition ()
	{
		var pos = transform.position;
		float angle = transform.rotation.eulerAngles.z;
		Debug.Log (pos);
		// Example with radius 0.6: pos (1,1) and endPosition (1.3,1.4) give 0.09+0.16=0.25, which
		// is at most 0.36, so near is true.
		var near = (pos.x - endPosition.x) * (pos.x - endPosition.x) + (pos.y - endPosition.y) * (pos.y - endPosition.y) <= positionError * positionError;
		Debug.Log (near);
		

		// Unlike InEndPositionWithRotation, the angle gets no snapping here and must equal
		// endAngle within float tolerance.
		if (near && Mathf.Approximately (angle, endAngle)) {
			EndPosition = true;
			MoveToEndPosition ();

		} else {
			EndPosition = false;
		}
		
		
	}

	public void InEndPositionWithRotation (float angle)
	{
		var pos = transform.position;
		// Tests the angle the piece would have after turning by angle, not its current one. For
		// example, z 270 plus 90 gives 360, which wraps to 0.
		float ang = transform.rotation.eulerAngles.z + angle;
		// The sum is brought back into 0..360, so turning either way past 0 or 360 wraps round.
		ang = (ang % 360 + 360) % 360;
		
		// Only angles within 10 degrees of 0 are snapped to 0, for example 355 or 8; angles near
		// any other endAngle get no tolerance.
		if (ang >= 350 || ang <= 10) {
			ang = 0f;
			
		}
		var near = (pos.x - endPosition.x) * (pos.x - endPosition.x) + (pos.y - endPosition.y) * (pos.y - endPosition.y) <= positionError * positionError;
		Debug.Log (ang + ":" + endAngle);

		if (near && Mathf.Approximately (ang, endAngle)) {
			EndPosition = true;
			MoveToEndPosition ();
		} else {
			EndPosition = false;
		}

		
		
	}
	
	public void MoveToEndPosition ()
	{
		// Glides from the current position to endPosition over 0.5 seconds.
		StartCoroutine (Move (transform.position, endPosition, 0.5f));

	}

	/// <summary>
	/// The curve maps normalized time 0..1 to the lerp factor. Because the parameters are Vector2,
	/// every assigned position has z set to 0.
	/// </summary>
	IEnumerator Move (Vector2 startPos, Vector2 endPos, float mTime)
	{
		float timer = 0;
		while (timer < mTime) {
			transform.position = Vector2.Lerp (startPos, endPos, curve.Evaluate (timer / mTime));
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		// Puts the piece exactly on the target, since the loop can end with the curve short of 1.
		transform.position = endPos;
		int step = 10;
		float timeForWaiting = 0.01f;
		// Computed before alpha is forced to 1, so the ten steps bring alpha back down to its old
		// value. An old alpha of 0.5 gives a step of 0.05, applied after a 0.5 s hold, with 0.05 s
		// between steps.
		float alphaStep = (1f - GetComponent<SpriteRenderer> ().color.a) / step;
		Color pomColor = new Color (GetComponent<SpriteRenderer> ().color.r, GetComponent<SpriteRenderer> ().color.g, GetComponent<SpriteRenderer> ().color.b, 1);
		GetComponent<SpriteRenderer> ().color = pomColor;
		yield return new WaitForSeconds (timeForWaiting * 50);
		for (int i = 0; i < step; i++) {
			Color alpha = new Color (GetComponent<SpriteRenderer> ().color.r, GetComponent<SpriteRenderer> ().color.g, GetComponent<SpriteRenderer> ().color.b, GetComponent<SpriteRenderer> ().color.a - alphaStep);
			GetComponent<SpriteRenderer> ().color = alpha;
			yield return new WaitForSeconds (timeForWaiting * 5);
		}
	}

	/// <summary>
	/// Raises alpha by 0.01 thirty times at 0.0125 s each, then lowers it thirty times at 0.05 s
	/// each, and repeats. EndPosition is checked before every step and ends the loop.
	/// </summary>
	IEnumerator PulsatingPeaces ()
	{
		int step = 30;
		float timeForWaiting = 0.05f;
		float alphaStep = 0.01f;
		while (true) {
			for (int i = 0; i < step; i++) {
				if (EndPosition) {
					yield break;
				}
				Color pomColor = new Color (GetComponent<SpriteRenderer> ().color.r, GetComponent<SpriteRenderer> ().color.g, GetComponent<SpriteRenderer> ().color.b, GetComponent<SpriteRenderer> ().color.a + alphaStep);
              
				GetComponent<SpriteRenderer> ().color = pomColor;
				yield return new WaitForSeconds (timeForWaiting / 4);
			}
			for (int i = 0; i < step; i++) {
				if (EndPosition) {
					yield break;
				}
				
				Color pomColor = new Color (GetComponent<SpriteRenderer> ().color.r, GetComponent<SpriteRenderer> ().color.g, GetComponent<SpriteRenderer> ().color.b, GetComponent<SpriteRenderer> ().color.a - alphaStep);

				
				GetComponent<SpriteRenderer> ().color = pomColor;
				yield return new WaitForSeconds (timeForWaiting);
			}
		}
	}
}
