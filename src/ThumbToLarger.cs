/*
 * Clicking this item zooms its parent rect from scale 1 to 2 while sliding it so the item lands at
 * the scroll view's vertical centre. It then activates LargerMenu, sets the larger view to pic,
 * and cross-fades thumb out and LargerMenu in. ReturnToThumb runs the same phases in reverse: it
 * fades back first, then shrinks and slides the parent back to zero. Both coroutines share the
 * timer field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class ThumbToLarger : MonoBehaviour, IPointerClickHandler {

	private float timer;
	public float time;
	public AnimationCurve moveCurve;
	public RectTransform parentRect;
	public RectTransform rect;
	public ScrollRect scrollRect;
	public GameObject thumb;
	public GameObject larger;
	public GameObject LargerMenu;
	public int pic;

	void Start () {
		rect = GetComponent<RectTransform> ();
		parentRect = transform.parent.GetComponent<RectTransform> ();
		// The ScrollRect is expected on this item's great-grandparent; the parent is the rect that
		// gets scaled and moved.
		scrollRect = transform.parent.parent.parent.GetComponent<ScrollRect> ();
	}

	IEnumerator Zoom(Vector2 startPos, Vector2 endPos, float mTime, AnimationCurve mCurve) {
		timer = 0;
		// Timer starts at one frame's delta, so the first frame already advances the curve.
		timer += Time.deltaTime;
		while (timer < mTime) {
			Vector2 tmp = Vector2.Lerp (startPos, endPos, moveCurve.Evaluate(timer/mTime));
			Vector3 tmpSc = parentRect.localScale;
			tmpSc.x = Mathf.Lerp (1, 2, moveCurve.Evaluate (timer / mTime));
			tmpSc.y = tmpSc.x;
			parentRect.localScale = tmpSc;
			parentRect.anchoredPosition = tmp;
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		timer = 0;
		timer += Time.deltaTime;
		// Once zoomed, the larger view takes over: this item is hidden, the thumb's first
		// grandchild image is disabled and the thumb stops catching clicks.
		LargerMenu.SetActive (true);
		larger.GetComponentInChildren<ScrollRectSnap> ().SetLargerViewPos (pic);
		larger.GetComponent<CanvasGroup> ().alpha = 1;
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
		thumb.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = false;
		thumb.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		while (timer < mTime) {
			thumb.GetComponent<CanvasGroup> ().alpha = Mathf.Lerp (1, 0, moveCurve.Evaluate(timer/mTime));
			LargerMenu.GetComponent<CanvasGroup> ().alpha = Mathf.Lerp (0, 1, moveCurve.Evaluate(timer/mTime));
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
	}

	public void ReturnToThumb() {
		// Centre of the scroll view in content space: content y negated minus half the view
		// height, e.g. content y 300 and view height 800 give y -700.
		Vector2 posFromDown = new Vector2 (scrollRect.content.anchoredPosition.x, -scrollRect.content.anchoredPosition.y - scrollRect.GetComponent<RectTransform> ().rect.height / 2);
		Vector2 reverseMove = (rect.anchoredPosition - PositionAsCentered(posFromDown)) + rect.anchoredPosition - Vector2.zero;
		// The parent jumps to the zoomed offset for the current scroll position, so the shrink
		// starts from where the zoom would have ended.
		parentRect.anchoredPosition = Vector2.zero - reverseMove;
		StartCoroutine (UnZoom ((Vector2.zero), (Vector2.zero - reverseMove), time, moveCurve));
	}

	IEnumerator UnZoom(Vector2 startPos, Vector2 endPos, float mTime, AnimationCurve mCurve) {
		timer = 0;
		timer += Time.deltaTime;
		thumb.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		while (timer < mTime) {
			thumb.GetComponent<CanvasGroup> ().alpha = Mathf.Lerp (0, 1, moveCurve.Evaluate(timer/mTime));
			LargerMenu.GetComponent<CanvasGroup> ().alpha = Mathf.Lerp (1, 0, moveCurve.Evaluate(timer/mTime));
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		this.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
		thumb.transform.GetChild (0).GetChild (0).GetComponent<Image> ().enabled = true;
		// LargerMenu is deactivated only after its fade-out completes, so the fade stays visible.
		LargerMenu.SetActive (false);
		timer = 0;
		timer += Time.deltaTime;
		while (timer < mTime) {
			Vector2 tmp = Vector2.Lerp (endPos, startPos, moveCurve.Evaluate(timer/mTime));
			Vector3 tmpSc = parentRect.localScale;
			tmpSc.x = Mathf.Lerp (2, 1, moveCurve.Evaluate (timer / mTime));
			tmpSc.y = tmpSc.x;
			parentRect.localScale = tmpSc;
			parentRect.anchoredPosition = tmp;
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		Vector2 posFromDown = new Vector2 (scrollRect.content.anchoredPosition.x, -scrollRect.content.anchoredPosition.y - scrollRect.GetComponent<RectTransform> ().rect.height / 2);
		// Equals twice the item position minus the centred view point minus the parent position.
		// Example: item (100,-500), centred (0,-700), parent (0,0) give (200,-300), so the parent
		// ends at (-200,300). At scale 2 the item sits at (200,-1000), which lands it on the view
		// centre.
		Vector2 reverseMove = (rect.anchoredPosition - PositionAsCentered (posFromDown)) + rect.anchoredPosition - parentRect.anchoredPosition;
		StartCoroutine (Zoom (parentRect.anchoredPosition, parentRect.anchoredPosition - reverseMove, time, moveCurve));
	}

	Vector2 PositionAsCentered(Vector2 pos){
		RectTransform rect = GetComponent<RectTransform> ();
		Vector2 pivot = rect.pivot;
		// Shifts pos by (pivot - 0.5) times the size on each axis. Pivot (0.5,0.5) returns pos
		// unchanged; pivot (0,1) with a 100x200 rect gives x-50, y+100.
		return new Vector2 (pos.x + (rect.rect.width * pivot.x) - (rect.rect.width * 0.5f), pos.y + (rect.rect.height * pivot.y) - (rect.rect.height * 0.5f));
	}
}
