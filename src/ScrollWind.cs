/*
 * After a drag whose vertical speed is above 1500, tells each active Polaroid found under this
 * object in Start to run SlowLeft for upward velocity or SlowRight for downward velocity. Slower
 * drags change nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollWind : MonoBehaviour, IEndDragHandler
{
	ScrollRect scroll;
	public Component[] winds;
	// Use this for initialization
	void Start ()
	{
		scroll = gameObject.GetComponent<ScrollRect>();
		winds = transform.GetComponentsInChildren<Polaroid> ();
	}
	
	
	#region IEndDragHandler implementation
	
	public void OnEndDrag (PointerEventData eventData)
	{
		if (Mathf.Abs (scroll.velocity.y) > 1500) {
						
			if (scroll.velocity.y > 0) {
				foreach (Polaroid p in winds) {
						if (p.gameObject.activeInHierarchy) {
								p.SlowLeft ();
						}
				}
			} else {
				foreach (Polaroid p in winds) {
						if (p.gameObject.activeInHierarchy) {
								p.SlowRight ();
						}
				}
			}
		}
	}
	
	#endregion
}
