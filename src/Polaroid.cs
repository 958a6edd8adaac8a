/*
 * Drives one thumbnail polaroid in a scrolling grid and its twin in the larger view. A click on an
 * unlocked polaroid, or on the first locked one after an unlocked one, runs ToLarger, whose Zoom
 * coroutine scales the grid to double size around this thumb and then cross-fades to LargerMenu;
 * ReturnToThumb runs UnZoom to reverse this and scroll the grid back. The swing methods rotate
 * whichever view is showing, and Update copies that angle to the other view. zoomFin, unzoomFin
 * and inThumb are static, so every polaroid shares them and one transition blocks all others.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Polaroid : MonoBehaviour, IPointerClickHandler 
{
    RectTransform thumb;                // Should remain still
    RectTransform thumbForSwing;        // Swing start definede by animations in scene Thumbnail
    public RectTransform larger;        // Swing start definede by animations in scene LargerView
    /// <summary>
    /// Set by the swing methods to choose which way Update copies the angle; Swing clears both when
    /// it ends.
    /// </summary>
    bool thumbAnim;
    bool largerAnim;

    void Start () 
    {
        thumb = GetComponent<RectTransform>();
        thumbForSwing = transform.GetChild(0).GetComponent<RectTransform>();
        // rect starts as thumb, but each swing method reassigns it before Swing reads it.
        rect = thumb;

        parentRect = transform.parent.GetComponent<RectTransform>();

        scrollRect = transform.parent.parent.parent.GetComponent<ScrollRect>();

        // Start the larger view at the same tilt as the thumbnail's swinging child.
        larger.eulerAngles = thumbForSwing.eulerAngles;

        // These flags are static, so each instance's Start resets them for all polaroids.
        zoomFin = true;
        unzoomFin = true;

        if (!GameController.gameController.dataManager.IsStageUnlocked(pic))
        {
            // A locked stage gets a lock copy in both views; sibling index 1 places it after the
            // first child, so it draws above that child.
            GameObject thumbLock = (GameObject)Instantiate(locked);
            thumbLock.transform.SetParent(thumbForSwing, false);
            thumbLock.transform.SetSiblingIndex(1);
            GameObject largerLock = (GameObject)Instantiate(locked);
            largerLock.transform.SetParent(larger, false);
            largerLock.transform.SetSiblingIndex(1);
            // Only the first locked stage after an unlocked one gets a larger-view handler, which
            // scrolls there through OnLockedPolaroidClick; deeper locked stages get none.
            if ((pic > 0) && (GameController.gameController.dataManager.IsStageUnlocked(pic - 1)))
            {
                larger.GetComponentInChildren<Button>().onClick.AddListener(larger.GetComponentInChildren<PolaroidLarge>().OnLockedPolaroidClick);
            }
        }
        else
        {
            larger.GetComponentInChildren<Button>().onClick.AddListener(larger.GetComponentInChildren<PolaroidLarge>().OnPolaroidClick);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Same rule as the lock setup: pic 0 opens only when unlocked, and pic n also opens when
        // n-1 is unlocked; with stages 0 to 3 unlocked, pic 4 opens but pic 5 does not.
        if ((GameController.gameController.dataManager.IsStageUnlocked(pic) == true) || ((pic > 0) && (GameController.gameController.dataManager.IsStageUnlocked(pic-1) == true)))
        {
            ToLarger();
        }
    }

    void Update () 
    { 
        // THUMB
        if (thumbAnim == true)
        {
            // The thumb swing is the source, so mirror its angle and the larger view shows the
            // same tilt when opened.
            larger.eulerAngles = thumbForSwing.eulerAngles;
        }
        // LARGER
        else if (largerAnim == true)
        {
            // The larger swing is the source, so mirror it back to the thumbnail.
            thumbForSwing.eulerAngles = larger.eulerAngles;
        }
    }

    IEnumerator Zoom(Vector2 startPos, Vector2 endPos, float mTime, AnimationCurve mCurve) 
    {
        // For easing:
        timer = 0;
        timer += Time.deltaTime;
        zoomFin = false;

        // Phase one moves the grid and scales it from 1x to 2x, both eased by moveCurve.
        while (timer < mTime) 
        {
            Vector2 tmp = Vector2.Lerp(startPos, endPos, moveCurve.Evaluate(timer / mTime));
            Vector3 tmpSc = parentRect.localScale;

            tmpSc.x = Mathf.Lerp(1f, 2f, moveCurve.Evaluate(timer / mTime));
            tmpSc.y = tmpSc.x;

            parentRect.localScale = tmpSc;
            parentRect.anchoredPosition = tmp;
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        timer = 0;
        timer += Time.deltaTime;
        // Phase two swaps views: it shows LargerMenu scrolled to pic, hides this thumb and the
        // grid's background image, and stops the thumbnail group taking clicks before it fades.
        LargerMenu.SetActive(true);
        larger.GetComponentInParent<ScrollRectSnap>().SetLargerViewPos(pic);
        larger.GetComponentInParent<CanvasGroup>().alpha = 1;
        gameObject.GetComponent<CanvasGroup>().alpha = 0;
        thumb.parent.parent.GetComponent<Image>().enabled = false;
        thumb.parent.parent.parent.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;

        while (timer < mTime)
        {
            // Cross-fade: the thumbnail group goes from 1 to 0 while LargerMenu goes from 0 to 1,
            // over the same mTime.
            thumb.parent.parent.parent.parent.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0f, moveCurve.Evaluate(timer / mTime));
            LargerMenu.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0f, 1f, moveCurve.Evaluate(timer / mTime));
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    
        // Restores this thumb's own alpha; its group stays faded, so the thumb shows again only
        // when UnZoom brings the group back.
        gameObject.GetComponent<CanvasGroup>().alpha = 1;

        zoomFin = true;
    }

    public void ToLarger()
    {
        // Both static flags must be true, so no polaroid starts zooming while any zoom or unzoom
        // is running.
        if ((unzoomFin == true) && (zoomFin == true))
        {
             // Viewport centre in content space: content y grows as the list scrolls down, so the
             // centre sits at -y minus half the viewport height.
             Vector2 endPositionScreen = new Vector2(scrollRect.content.anchoredPosition.x, (scrollRect.content.anchoredPosition.y * -1) - scrollRect.GetComponent<RectTransform>().rect.height / 2);
            // The thumb is counted twice because the grid doubles. Example: thumb (100,-500),
            // content (0,400), a 1000-high viewport, grid at 0 and a centred pivot give centre
            // (0,-900) and offset (200,-100). If the grid scales about its anchored point, it ends
            // at (-200,100) and the thumb at 2*(100,-500)+(-200,100)=(0,-900).
            Vector2 endPositionImage = thumb.anchoredPosition - this.PositionAsCentered(endPositionScreen) + thumb.anchoredPosition - parentRect.anchoredPosition;
            // From here on, swings drive the larger view.
            inThumb = false;

            StartCoroutine(this.Zoom(parentRect.anchoredPosition, parentRect.anchoredPosition - endPositionImage, ZoomTime, moveCurve));
            animThumbButton.SetBool("Thumbnail", false);
        }
    }

    public void ReturnToThumb()
    {
        // Refuses to start while a zoom is in progress.
        if (zoomFin == true)
        {
            Vector2 endPositionScreen = new Vector2(scrollRect.content.anchoredPosition.x, (scrollRect.content.anchoredPosition.y * -1) - scrollRect.GetComponent<RectTransform>().rect.height / 2);
            // Same target as in ToLarger, but with the grid taken at the origin, giving the 2x
            // offset for this polaroid wherever the grid sits now.
            Vector2 endPositionImage = thumb.anchoredPosition - this.PositionAsCentered(endPositionScreen) + thumb.anchoredPosition - Vector2.zero;

            // Snap the grid to that zoomed offset so the shrink starts centred on this polaroid.
            parentRect.anchoredPosition = Vector2.zero - endPositionImage;

            // From here on, swings drive the thumbnail.
            inThumb = true;

            // The current scroll height is passed in so UnZoom can ease the list from it to the
            // new target.
            StartCoroutine(this.UnZoom(Vector2.zero, Vector2.zero - endPositionImage, ZoomTime, moveCurve, scrollRect.content.anchoredPosition.y));
            animThumbButton.SetBool("Thumbnail", true);
        }
    }

   IEnumerator UnZoom(Vector2 startPos, Vector2 endPos, float mTime, AnimationCurve mCurve, float startContentY)
   {
        // For easing:
        timer = 0;
        timer += Time.deltaTime;
        unzoomFin = false;

        // Re-enable clicks on the thumbnail group before it fades back in.
        thumb.parent.parent.parent.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
        while (timer < mTime)
        {
                // Reverse cross-fade: the thumbnail group goes from 0 to 1 and LargerMenu from 1
                // to 0.
                thumb.parent.parent.parent.parent.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0f, 1f, moveCurve.Evaluate(timer / mTime));
                LargerMenu.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(1f, 0f, moveCurve.Evaluate(timer / mTime));
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
        }

        gameObject.GetComponent<CanvasGroup>().alpha = 1;
        thumb.parent.parent.GetComponent<Image>().enabled = true;
        
        // The larger view is hidden and deactivated only after it has faded out.
        larger.GetComponentInParent<CanvasGroup>().alpha = 0;
        LargerMenu.SetActive(false);

        timer = 0;
        timer += Time.deltaTime;

        // This thumb's y in the grid, which is more negative further down, picks where the list
        // ends.
        float polHeight = GetComponent<RectTransform>().anchoredPosition.y;
        float screenHeight = scrollRect.GetComponent<RectTransform>().rect.height;

        float end = 0f;
        // At y -1024 or above, end stays 0. In the middle range the thumb is centred, e.g. y -3000
        // with a 1000-high viewport gives end |500-3000| = 2500. At -16628 or below, end holds at
        // 15358.5.
        if ((polHeight < -1024) && (polHeight >  -16628) )
        {
           end = Mathf.Abs((screenHeight / 2 + polHeight));
        }
        else if (polHeight <= -16628)
        {
            end = 15358.5f;
        }

        while (timer < mTime) 
        {
            // Eases from endPos back to startPos while the scale goes from 2 to 1 and the content
            // y from startContentY to end.
            Vector2 tmp = Vector2.Lerp(endPos, startPos, moveCurve.Evaluate(timer / mTime));
            Vector3 tmpSc = parentRect.localScale;

            tmpSc.x = Mathf.Lerp(2f, 1f, moveCurve.Evaluate(timer / mTime));
            tmpSc.y = tmpSc.x;

            float tmpAnc = Mathf.Lerp(startContentY, end, moveCurve.Evaluate(timer / mTime));
            scrollRect.content.anchoredPosition = new Vector2(0, tmpAnc);

            parentRect.localScale = tmpSc;
            parentRect.anchoredPosition = tmp;

            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The loop stops short of the end, so the grid is set to its final scale and place.
        parentRect.localScale = new Vector3(1f, 1f, parentRect.localScale.z);
        parentRect.anchoredPosition = startPos;
        scrollRect.content.anchoredPosition = new Vector2(0, end);

        unzoomFin = true;
   }

    Vector2 PositionAsCentered(Vector2 pos)
    {
        // Shifts pos by (pivot - 0.5) times this rect's size. A pivot of (0.5,0.5) leaves pos
        // unchanged; a pivot of (0,1) on a 200x300 rect subtracts 100 from x and adds 150 to y.
        RectTransform currentRectMain = GetComponent<RectTransform>();
        Vector2 pivot = currentRectMain.pivot;
        return new Vector2(pos.x + currentRectMain.rect.width * pivot.x - currentRectMain.rect.width * 0.5f, pos.y + currentRectMain.rect.height * pivot.y - currentRectMain.rect.height * 0.5f);
    }

    // Swing
    IEnumerator Swing(float startAngle, float endAngle, float mTime, AnimationCurve mCurve)
    {
        // inAnim is set before the delay, so calls made during the late wait are ignored too.
        inAnim = true;
        // For easing:
        timer = 0;
        timer += Time.deltaTime;
        yield return new WaitForSeconds(late);
        while (timer < mTime)
        {
            // Example: z 0 and maxSwing 3 give -3 to 3, and the rect first jumps to -3.
            angle = Mathf.LerpAngle(startAngle, endAngle, mCurve.Evaluate(timer / mTime));
            rect.eulerAngles = new Vector3(0f, 0f, angle);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Clearing both flags stops Update mirroring once the swing ends.
        thumbAnim = false;
        largerAnim = false;
        inAnim = false;
    }

    public void SlowLeft()
    {
        if (inAnim != true)
        {
            Debug.Log("Levo");
            // inThumb picks the view now showing, and the matching flag tells Update which way to
            // copy.
            if (inThumb == true)
            {
                thumbAnim = true;
                rect = thumbForSwing;
            }
            else
            {
                largerAnim = true;
                rect = larger;
            }
            StartCoroutine(Swing(rect.eulerAngles.z - maxSwing, rect.eulerAngles.z + maxSwing, time, SwingCurve));
        }
    }
    public void FastLeft()
    {
        if (inAnim != true)
        {
            if (inThumb == true)
            {
                thumbAnim = true;
                rect = thumbForSwing;
            }
            else
            {
                largerAnim = true;
                rect = larger;
            }

            // Fast variants run 0.5 s shorter; with time at 0.5 or less the loop body is skipped
            // and only the flags are reset.
            StartCoroutine(Swing(rect.eulerAngles.z - maxSwing, rect.eulerAngles.z + maxSwing, time - 0.5f, SwingCurve));
        }
    }
    public void SlowRight()
    {
        if (inAnim != true)
        {
            if (inThumb == true)
            {
                thumbAnim = true;
                rect = thumbForSwing;
            }
            else
            {
                largerAnim = true;
                rect = larger;
            }
            // Right swings are the mirror of the left ones, running from z + maxSwing down to z -
            // maxSwing.
            StartCoroutine(Swing(rect.eulerAngles.z + maxSwing, rect.eulerAngles.z - maxSwing, time, SwingCurve));
        }
    }
    public void FastRight()
    {
        if (inAnim != true)
        {
            if (inThumb == true)
            {
                thumbAnim = true;
                rect = thumbForSwing;
            }
            else
            {
                largerAnim = true;
                rect = larger;
            }

            StartCoroutine(Swing(rect.eulerAngles.z + maxSwing, rect.eulerAngles.z - maxSwing, time - 0.5f, SwingCurve));
        }
    }
    public AnimationCurve SwingCurve;

    float timer;
    public float time;

    RectTransform rect;
    float angle;
    public float late;

    public bool inAnim;

    /// <summary>
    /// Length in seconds of each of the two phases in Zoom and UnZoom, so a full transition takes
    /// twice this.
    /// </summary>
    public float ZoomTime;

    /// <summary>
    /// This is the grid that Zoom and UnZoom scale and move; Start overwrites the inspector value
    /// with this object's parent.
    /// </summary>
    public RectTransform parentRect;
    /// <summary>
    /// Start overwrites this with the ScrollRect three parents up.
    /// </summary>
    public ScrollRect scrollRect;
    public AnimationCurve moveCurve;

    public GameObject LargerMenu;
    /// <summary>
    /// Stage index passed to IsStageUnlocked and SetLargerViewPos.
    /// </summary>
    public int pic;

    /// <summary>
    /// Static, shared by all polaroids; true when no zoom or unzoom is running.
    /// </summary>
    private static bool zoomFin;
    private static bool unzoomFin;

    public float maxSwing = 3f;

    public GameObject locked;
    public Animator animThumbButton;

    /// <summary>
    /// Static and shared; true while the thumbnail grid is the view showing, so swings target
    /// thumbForSwing.
    /// </summary>
    private static bool inThumb = false;
   }
