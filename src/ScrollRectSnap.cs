/*
 * Snaps a horizontal page scroller to evenly spaced normalized positions, one per page. Awake
 * sizes the content from the number of unlocked stages. Drags record the page nearest the drag
 * start, and DragEnd picks a target page, tells the matching polaroids child how to animate,
 * updates the captions and pagination, and sets the target that Update lerps toward. Update also
 * fades the caption texts out and in following animSettings transitions. When idle, it links their
 * alpha to how close the scroll sits to a page. Without the ending, page indices from 79 onward
 * are offset by 5 from stage and child indices.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ScrollRectSnap : MonoBehaviour, IDragHandler,IEndDragHandler
{
	[Tooltip("how many screens or pages are there within the content (steps)")]
	public int screens=1;
	[Tooltip("How quickly the GUI snaps to each panel")]
	public float snapSpeed;
	// Threshold for snapping
	public float inertiaCutoffMagnitude;
	[Tooltip("Snap horizontally")]
	public bool snapInH=true;
	[Tooltip("Snap vertically")]
	public bool snapInV=true;
	/// <summary>
	/// Normalized page positions i/(screens-1); for example, 4 screens give 0, 1/3, 2/3 and 1.
	/// </summary>
	public float[] points;
	//Panel steps
	float stepSize;
	ScrollRect scroll;
	//Snap horizontally
	public bool LerpH;
	public float targetH;
	bool LerpV;
	float targetV;
	bool dragInit = true;
	int dragStartNearest;
	public int currentPage=1;
	float time=0.3f;
	public Pagination pagination;
	public Text UpText, DownText, UpTextShadow, DownTextShadow;
	public GameObject polaroids;
	float poluInterval;
	//Settings animations
	public Animator animSettings;
	/// <summary>
	/// Set by OnEnable and by the animator transitions in Update; Update clears each one when its
	/// fade finishes.
	/// </summary>
	public bool FadeOut, FadeIn;
	/// <summary>
	/// Shared by both fades and reset to Time.deltaTime, not 0, when a fade ends.
	/// </summary>
	float timer;

	void OnEnable(){
		if(!FadeIn){
			FadeIn = true;
		}
	}


	
	void Awake(){


		scroll=gameObject.GetComponent<ScrollRect>();
		scroll.inertia = true;
		Debug.Log(GameController.gameController.dataManager.NumberOfStagesUnlocked()+1);
		// One page per unlocked stage plus one, reduced by one if it exceeds 84 (with ending) or
		// 86 (without).
		screens = GameController.gameController.dataManager.NumberOfStagesUnlocked()+1;
		if (GameController.gameController.dataManager.GetEnding ()) {
			if (screens > 84) {
				screens--;	
			}
		} else {
			if (screens > 86) {
				screens--;	
			}
		}

		SetContentWidth();
		if (screens - 1 != 0) {
			// Half the distance between pages; for example, 5 screens give 1/8.
			poluInterval = (1f / (2 * (screens-1)));
		}
		if (screens > 0) {
			
			points = new float[screens];
			
			stepSize=1f/ (screens - 1);
			
			// Example: with 3 screens, stepSize is 0.5 and points become 0, 0.5, 1.
			for(int i=0; i<screens;i++){
				points[i]=i*stepSize;
			}
		}else{
		
			points[0]=0;
		}
		}
	
	//Set the content width according to how many pages there are
	void SetContentWidth(){

		// 1536 units for the first page plus 984 for each further one; 3 pages give 3504.
		scroll.content.sizeDelta=new Vector2(1536 + (screens - 1) * 984,scroll.content.rect.height);
		scroll.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(4608, scroll.content.rect.height);

	}

	/// <summary>
	/// page is a stage index; without the ending, stages 79 and up map to page page-5, so stage 85
	/// becomes page index 80 and currentPage 81. The text still uses the stage index.
	/// </summary>
	public void SetLargerViewPos(int page){
		int pom = page;
		if (!GameController.gameController.dataManager.GetEnding ()) {
			if (pom >= 79) {
				pom = pom - 5;	
			}
		}
		currentPage = pom + 1;
		// Stops any snap in progress, so the lerp does not pull the scroll away from the position
		// set here.
		LerpH = false;
		scroll.horizontalNormalizedPosition = points [pom];
		SetText (page);
		pagination.SetPage (pom + 1);
	}
	void Update(){

		AnimatorTransitionInfo state = animSettings.GetAnimatorTransitionInfo (0);

		if (animSettings.IsInTransition (0)) {
			
			if (state.IsName ("PM_Setting -> PM_Normal")) {
				if(!FadeIn) {FadeIn= true;}
			} else if (state.IsName ("PM_Normal -> PM_Setting")) {
				if(!FadeOut){FadeOut = true;}
			}
		}
		
		AnimatorStateInfo stateInfo = animSettings.GetCurrentAnimatorStateInfo(0);
		AnimatorTransitionInfo stateTransitionInfo = animSettings.GetAnimatorTransitionInfo(0);

		if ((stateInfo.IsName("Base Layer.PM_Setting") && !FadeIn) || stateTransitionInfo.IsName("PM_Normal -> PM_Setting")) {
			
			if (FadeOut) {
				if (timer < time) {
					Color alpha = UpText.color;
					Color alpha2 = UpTextShadow.color;
					// Fades text alpha from 0.8 and shadow alpha from 0.784 to 0 over time (0.3
					// s).
					alpha.a = Mathf.Lerp (.8f, 0, (timer / time));
					alpha2.a = Mathf.Lerp (.784f, 0, (timer / time));
					UpText.color = alpha;
					DownText.color = alpha;
					UpTextShadow.color = alpha2;
					DownTextShadow.color = alpha2;
					timer += Time.deltaTime;
				} else {
					UpText.color = new Color(UpText.color.r,UpText.color.g,UpText.color.b,0);
					DownText.color = UpText.color;
					UpTextShadow.color = new Color(UpTextShadow.color.r,UpTextShadow.color.g,UpTextShadow.color.b,0);
					DownTextShadow.color = UpTextShadow.color;
					FadeOut = false;
					// Leaves FadeOut false, so this branch does nothing until a new transition
					// sets it again.
					timer = Time.deltaTime;
				}
			}
		} else if (stateInfo.IsName("Base Layer.PM_Normal") || stateTransitionInfo.IsName("PM_Setting -> PM_Normal")) {

			if (FadeIn) {
				if (timer < time) {
					Color alpha = UpText.color;
					Color alpha2 = UpTextShadow.color;
					alpha.a = Mathf.Lerp (0, .8f, (timer / time));
					alpha2.a = Mathf.Lerp (0, .784f, (timer / time));
					UpText.color = alpha;
					DownText.color = alpha;
					UpTextShadow.color = alpha2;
					DownTextShadow.color = alpha2;
					timer += Time.deltaTime;
				} else {
					FadeIn = false;
					timer = Time.deltaTime;
				}
			} else {
				// Only within half a page beyond either end of the 0..1 range.
				bool pom = scroll.horizontalNormalizedPosition > -poluInterval && scroll.horizontalNormalizedPosition < (1 + poluInterval);
				if (pom) {

					Color alpha = UpText.color;
					// |cos(pos*(screens-1)*π)| is 1 on each page point and 0 halfway between. With
					// 3 screens, pos 0.25 gives alpha 0 and pos 0.5 gives 0.8.
					alpha.a = Mathf.Lerp (0, .8f, Mathf.Abs (Mathf.Cos (scroll.horizontalNormalizedPosition * (screens - 1) * (Mathf.PI))));
					UpText.color = alpha;
					DownText.color = alpha;

					Color alpha1 = UpTextShadow.color;
					alpha1.a = Mathf.Lerp (0, .784f, Mathf.Abs (Mathf.Cos (scroll.horizontalNormalizedPosition * (screens - 1) * (Mathf.PI))));
					UpTextShadow.color = alpha1;
					DownTextShadow.color = alpha1;

				}

			}

		}







		if (LerpH) {		
			// Each frame covers the fraction snapSpeed*deltaTime of the remaining gap, slowing as
			// it nears; the snap ends once the values are approximately equal.
			scroll.horizontalNormalizedPosition=Mathf.Lerp(scroll.horizontalNormalizedPosition,targetH,snapSpeed*Time.deltaTime);
			
			if(Mathf.Approximately(scroll.horizontalNormalizedPosition,targetH)){
				LerpH=false;

			}
		}
		
		if (LerpV) {
			scroll.verticalNormalizedPosition=Mathf.Lerp(scroll.verticalNormalizedPosition,targetV,snapSpeed*Time.deltaTime);
			if(Mathf.Approximately(scroll.verticalNormalizedPosition,targetV)) LerpV=false;




		}


	}
	//Find the closest point and save as target
	public void DragEnd(){

		int nearestPoint=FindNearest(scroll.horizontalNormalizedPosition,points);
		// A flick that ends on the starting page still turns one page if it is fast enough.
		// Negative x velocity goes to the next page, x velocity above 1 goes to the previous one,
		// and the result is clamped to the valid pages.
		if (nearestPoint == dragStartNearest) {
			if (scroll.velocity.sqrMagnitude > inertiaCutoffMagnitude * inertiaCutoffMagnitude) {
				if (scroll.velocity.x < 0) {
					nearestPoint = dragStartNearest + 1;
				} else {
					if (scroll.velocity.x > 1) {
						nearestPoint = dragStartNearest - 1;
					}

				}
				nearestPoint = Mathf.Clamp (nearestPoint, 0, points.Length - 1);
			}
		}
		// Page index to stage and child index; without the ending, page 80 becomes 85.
		int pom = nearestPoint;
		if (!GameController.gameController.dataManager.GetEnding ()) {
			if (pom >= 79) {
				pom = pom + 5;	
			}
		}

		// Staying on the same page picks FastRight when the scroll has not passed the page point
		// (and is not at 1), otherwise FastLeft. Moving back picks SlowLeft, and moving forward
		// picks SlowRight.
		if (currentPage == nearestPoint + 1) {
			if (points [nearestPoint] >= scroll.horizontalNormalizedPosition &&scroll.horizontalNormalizedPosition != 1) {
				polaroids.transform.GetChild (pom).GetComponent<Polaroid> ().FastRight ();
			} else {
				polaroids.transform.GetChild (pom).GetComponent<Polaroid> ().FastLeft ();
			}
		} else if (currentPage > nearestPoint + 1) {
			polaroids.transform.GetChild (pom).GetComponent<Polaroid> ().SlowLeft ();
		} else {
			polaroids.transform.GetChild (pom).GetComponent<Polaroid> ().SlowRight ();
		}

		currentPage = nearestPoint+1;

		SetText(pom);

		pagination.SetPage(currentPage);
		
		
		
		// No snap starts when the position is exactly 0 or 1 or outside that range.
		if(scroll.horizontal && snapInH && scroll.horizontalNormalizedPosition>0 && scroll.horizontalNormalizedPosition<1){
		targetH=points[nearestPoint];
		LerpH=true;
	}
		
		if(scroll.vertical && snapInV && scroll.verticalNormalizedPosition>0 && scroll.verticalNormalizedPosition<1){
			// The vertical target reuses the horizontal points array.
			targetV=points[nearestPoint];
			LerpV=true;
		}
		// Lets the next OnDrag record a fresh starting page.
		dragInit = true;


		
	}

	/// <summary>
	/// target is a stage index. The upper caption shows only for unlocked stages and the lower one
	/// only for completed stages; each shadow copies its text.
	/// </summary>
	public void SetText(int target){
		if (GameController.gameController.dataManager.IsStageUnlocked (target)) {
			UpText.text = GameController.gameController.dataManager.GetUpperText (target);
			UpTextShadow.text = UpText.text;
		} else {
			UpText.text = string.Empty;
			UpTextShadow.text = UpText.text;
		}
		if (GameController.gameController.dataManager.IsStageComplited (target)) {
			DownText.text = GameController.gameController.dataManager.GetLowerText (target);
			DownTextShadow.text = DownText.text;
		} else {
			DownText.text = string.Empty;
			DownTextShadow.text = DownText.text;
		}
	}


	//If the user presses the gui...
	public void OnDrag(){
		//If it is the first press
		if(dragInit){
			//Find the closest point to the user's press
			dragStartNearest=FindNearest(scroll.horizontalNormalizedPosition,points);
			dragInit=false;
		}
		LerpH=false;
		LerpV=false;
	}

	//Return the closest point from the current position
	int FindNearest(float f, float[] array){
		float distance=Mathf.Infinity;
		int output=0;
		for(int p=0; p<array.Length; p++){
			if(Mathf.Abs(array[p]-f)<distance){
				distance=Mathf.Abs (array[p]-f);
				output=p;

			}
			
		}
		return output;
	}

	#region IEndDragHandler implementation
	
	public void OnEndDrag (PointerEventData eventData)
	{
		DragEnd();
	}

	public void OnDrag(PointerEventData eventData){
		
		int nearestPoint=FindNearest(scroll.horizontalNormalizedPosition,points);
		// Changes captions during a drag only while they are nearly invisible, so the swap is not
		// seen.
		if (UpText.color.a < 0.2f) {
			int pom = nearestPoint;
			if (!GameController.gameController.dataManager.GetEnding ()) {
				if (pom >= 79) {
					pom = pom + 5;	
				}
			}

			SetText(pom);
		}
		OnDrag ();
	}
	
	#endregion

	/// <summary>
	/// currentPage is 1-based, so the threshold is 80 rather than 79. currentPage 80 maps to stage
	/// 85 and child 84, matching DragEnd's mapping.
	/// </summary>
	public void ReturnToThumb(){

		int pom = currentPage;
		if (!GameController.gameController.dataManager.GetEnding ()) {
			if (pom >= 80) {
				pom = pom + 5;	
			}
		}
		polaroids.transform.GetChild (pom - 1).GetComponent<Polaroid> ().ReturnToThumb ();
	}

	
}
