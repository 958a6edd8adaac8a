/*
 * Drives the gallery scripts without a scene: each test sets saved progress, builds the objects
 * those scripts expect, calls the handlers that taps, drags and buttons would, runs frames, and
 * checks positions, alphas, page labels and the loaded scene. Build wires a grid of thumbnails,
 * three to a row, to a larger view with one page a stage; Pages builds only the snapping view, for
 * tests that read just its page layout. The expected numbers keep one rule seen in the asserts: a
 * page's normalized position is its index over the page count less one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GalleryTests : GameTest
{
	GameObject canvas, grid, largerMenu;
	ScrollRect thumbScroll, largerScroll;
	ScrollRectSnap snap;
	Animator settings, thumbButton;
	Text up, down, page;
	Image fadeOver;
	Polaroid[] polaroids;
	PolaroidLarge[] large;

	// The larger view's snapping scroll view, with its pages holder.
	static ScrollRectSnap Pages (GameObject parent = null)
	{
		GameObject go = UI ("LargerView", parent);
		UI ("Background", go);
		// The ScrollRect and its Pages content go on before ScrollRectSnap, because the theory
		// below reads points with no frame run, so the snap must find them as it is added.
		go.AddComponent<ScrollRect> ().content = UI ("Pages", go).GetComponent<RectTransform> ();
		return go.AddComponent<ScrollRectSnap> ();
	}

	// The gallery scene: a grid of thumbnails in a vertical scroll view, and the larger view with
	// one page a stage; both are built after the saved data is set.
	void Build (int count)
	{
		data.upperTexts = Enumerable.Range (0, 91).Select (i => "up " + i).ToArray ();
		data.lowerTexts = Enumerable.Range (0, 91).Select (i => "down " + i).ToArray ();
		GameObject fade = UI ("Fade", tag: "Fade");
		fadeOver = UI ("Over", fade).AddComponent<Image> ();
		fadeOver.gameObject.SetActive (false);
		fade.AddComponent<FadeOut> ();
		// The locked-page test expects an object tagged Locked under each locked page, and Locks
		// counts its Image.
		GameObject locked = UI ("Locked", tag: "Locked");
		locked.AddComponent<Image> ();
		thumbButton = new GameObject ("ThumbButton").AddComponent<Animator> ();

		canvas = UI ("Thumbnail");
		canvas.AddComponent<CanvasGroup> ();
		GameObject view = UI ("ScrollView", canvas);
		view.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1536, 1536);
		thumbScroll = view.AddComponent<ScrollRect> ();
		GameObject content = UI ("Content", view);
		content.AddComponent<Image> ();
		thumbScroll.content = content.GetComponent<RectTransform> ();
		grid = UI ("Grid", content);
		view.AddComponent<ScrollWind> ();

		largerMenu = UI ("LargerMenu");
		largerMenu.AddComponent<CanvasGroup> ().alpha = 0;
		snap = Pages (largerMenu);
		largerScroll = snap.GetComponent<ScrollRect> ();
		snap.snapSpeed = 5;
		snap.inertiaCutoffMagnitude = 100;
		snap.polaroids = grid;
		snap.animSettings = settings = new GameObject ("Settings").AddComponent<Animator> ();
		settings.Play ("PM_Normal");
		snap.UpText = up = UI ("Up").AddComponent<Text> ();
		snap.DownText = down = UI ("Down").AddComponent<Text> ();
		snap.UpTextShadow = UI ("UpShadow").AddComponent<Text> ();
		snap.DownTextShadow = UI ("DownShadow").AddComponent<Text> ();
		page = UI ("Page").AddComponent<Text> ();
		snap.pagination = page.gameObject.AddComponent<Pagination> ();

		polaroids = new Polaroid[count];
		large = new PolaroidLarge[count];
		for (int i = 0; i < count; i++) {
			GameObject larger = UI ("Larger " + i, largerScroll.content.gameObject);
			GameObject picture = UI ((i + 1).ToString (), larger);
			picture.AddComponent<Button> ();
			large [i] = picture.AddComponent<PolaroidLarge> ();

			GameObject thumb = UI ("Polaroid " + i, grid);
			RectTransform rect = thumb.GetComponent<RectTransform> ();
			rect.sizeDelta = new Vector2 (400, 600);
			// Three to a row, 500 apart, with rows 700 apart: thumbnail 4 sits at (750, -1050), in
			// the middle of the second row.
			rect.anchoredPosition = new Vector2 (250 + 500 * (i % 3), -350 - 700 * (i / 3));
			thumb.AddComponent<CanvasGroup> ();
			UI ("Picture", UI ("Swing", thumb));
			Polaroid p = polaroids [i] = thumb.AddComponent<Polaroid> ();
			p.pic = i;
			p.larger = larger.GetComponent<RectTransform> ();
			p.locked = locked;
			p.LargerMenu = largerMenu;
			p.animThumbButton = thumbButton;
			p.moveCurve = AnimationCurve.Linear (0, 0, 0.5f, 1);
			p.ZoomTime = 0.5f;
			p.SwingCurve = AnimationCurve.Linear (0, 0, 1, 1);
			p.time = 1;
		}
		// Start runs on the scripts only now, after their fields are set; AddComponent already ran
		// Awake while the fields were still empty.
		Host.Frame (0.1f);
	}

	/// <summary>
	/// Counts Image components anywhere under c, inactive ones included; Build gives thumbnails and
	/// pages no Image of their own, so a count of 1 means a lock image was put under it.
	/// </summary>
	static int Locks (Component c)
	{
		return c.GetComponentsInChildren<Image> ().Length;
	}

	[Fact]
	public void PolaroidsLockLockedStagesAndOpenOnlyUnlockedOrNext ()
	{
		Unlock (1, 1);
		Build (4);
		Assert.Equal (new[] { 0, 0, 1, 1 }, polaroids.Select (Locks));
		Assert.Equal (0, Locks (polaroids [1].larger));

		// Thumbnail starts true, so a click that opens the larger view shows as it turning false:
		// polaroid 3 leaves it true, while polaroid 2, locked but next after the open stages,
		// clears it.
		thumbButton.SetBool ("Thumbnail", true);
		polaroids [3].OnPointerClick (null);
		Assert.True (thumbButton.GetBool ("Thumbnail"));
		polaroids [2].OnPointerClick (null);
		Assert.False (thumbButton.GetBool ("Thumbnail"));
	}

	[Fact]
	public void PolaroidZoomsIntoItsPageSwingsAndReturnsWithoutAJump ()
	{
		Unlock (1, 4);
		Build (6);
		RectTransform gridRect = grid.GetComponent<RectTransform> ();
		Transform thumbSwing = polaroids [4].transform.GetChild (0);
		// Scrolls the grid by one row, 700, so polaroid 4 is zoomed from a scrolled position.
		thumbScroll.content.anchoredPosition = new Vector2 (0, 700);
		polaroids [4].OnPointerClick (null);
		Frames (12);
		Assert.True (largerMenu.activeSelf);
		Assert.Equal (2, gridRect.localScale.x);
		Assert.Equal (0, canvas.GetComponent<CanvasGroup> ().alpha);
		Assert.Equal (5, snap.currentPage);
		Assert.Equal ("5/84", page.text);
		// Unlock (1, 4) gives six pages, so page index 4 sits at 4 / 5 = 0.8, and currentPage
		// counts from 1.
		Assert.Equal (0.8f, largerScroll.horizontalNormalizedPosition);

		// Zoomed in, a swing turns the larger view and the thumbnail follows.
		polaroids [4].larger.eulerAngles = new Vector3 (0, 0, 10);
		polaroids [4].SlowLeft ();
		Frames (12);
		// From 10 degrees, one swing is expected to add between 1 and 3.
		Assert.InRange (polaroids [4].larger.eulerAngles.z, 11, 13);
		Assert.Equal (polaroids [4].larger.eulerAngles.z, thumbSwing.eulerAngles.z);

		Vector2 zoomed = gridRect.anchoredPosition;
		snap.ReturnToThumb ();
		// Checked before any frame runs, so the return has to start from the zoomed spot rather
		// than snap the grid back.
		Assert.Equal (zoomed, gridRect.anchoredPosition);
		Frames (12);
		Assert.False (largerMenu.activeSelf);
		Assert.Equal (1, gridRect.localScale.x);
		Assert.Equal (1, canvas.GetComponent<CanvasGroup> ().alpha);

		// Back in the grid, a swing turns the thumbnail and the larger view follows.
		thumbSwing.eulerAngles = new Vector3 (0, 0, 20);
		polaroids [4].SlowLeft ();
		Frames (12);
		Assert.InRange (thumbSwing.eulerAngles.z, 21, 23);
		Assert.Equal (thumbSwing.eulerAngles.z, polaroids [4].larger.eulerAngles.z);
	}

	[Fact]
	public void AFastVerticalFlickSwingsTheActivePolaroids ()
	{
		Build (3);
		polaroids [2].gameObject.SetActive (false);
		ScrollWind wind = thumbScroll.GetComponent<ScrollWind> ();
		// Only a fast downward flick swings anything; 1000 upward must leave all three still.
		thumbScroll.velocity = new Vector2 (0, 1000);
		wind.OnEndDrag (null);
		Assert.DoesNotContain (polaroids, p => p.inAnim);

		thumbScroll.velocity = new Vector2 (0, -2000);
		wind.OnEndDrag (null);
		Assert.True (polaroids [0].inAnim && polaroids [1].inAnim);
		Assert.False (polaroids [2].inAnim);
		Frames (12);
		// 356 to 358 is a tilt of 2 to 4 degrees to the negative side, wrapped by eulerAngles.
		Assert.InRange (polaroids [0].larger.eulerAngles.z, 356, 358);
	}

	[Theory]
	[InlineData (84, true, 84)]
	[InlineData (84, false, 85)]
	[InlineData (86, false, 86)]
	public void PagesAreTheUnlockedStagesPlusOneCappedByTheEnding (int unlocked, bool ending, int pages)
	{
		// Pages are the open stages plus one, capped at 84 with the ending and at 86 without it:
		// 91 stages less the seven levels, 85 to 91, or the five, 80 to 84, of the ending not
		// taken.
		Unlock (1, unlocked - 1);
		PlayerPrefs.SetInt ("ending", ending ? 1 : 0);
		ScrollRectSnap pagesSnap = Pages ();
		Assert.Equal (pages, pagesSnap.points.Length);
		Assert.Equal (1f, pagesSnap.points [pages - 1], 4);
		// For 84 pages the content is 1536 + 83 × 984 = 83208 wide.
		Assert.Equal (1536 + (pages - 1) * 984, pagesSnap.GetComponent<ScrollRect> ().content.sizeDelta.x);
	}

	[Fact]
	public void DragSnapsToTheNearestPageAndAFlickMovesOnePage ()
	{
		Unlock (1, 4);
		PlayerPrefs.SetInt ("completed2", 1);
		Build (6);
		// Dragged from 0.38 to 0.47 with a velocity under the cutoff of 100, the view snaps to the
		// nearest point, 0.4, which is page 3.
		largerScroll.horizontalNormalizedPosition = 0.38f;
		snap.OnDrag (null);
		largerScroll.horizontalNormalizedPosition = 0.47f;
		largerScroll.velocity = new Vector2 (-10, 0);
		snap.OnEndDrag (null);
		Frames (30);
		Assert.Equal (0.4f, largerScroll.horizontalNormalizedPosition, 4);
		Assert.Equal ("3/84", page.text);
		Assert.Equal (new[] { "up 2", "down 2" }, new[] { up.text, down.text });

		snap.OnDrag (null);
		largerScroll.horizontalNormalizedPosition = 0.42f;
		// At 3000, over the cutoff, a flick from 0.42 moves one page on, to 0.6, even though 0.4
		// is nearer.
		largerScroll.velocity = new Vector2 (-3000, 0);
		snap.OnEndDrag (null);
		Frames (30);
		Assert.Equal (0.6f, largerScroll.horizontalNormalizedPosition, 4);
		Assert.Equal ("4/84", page.text);
		// Stage 3 is open but not completed, so only its upper caption shows; stage 5, the page
		// past the open ones, shows neither.
		Assert.Equal (new[] { "up 3", "" }, new[] { up.text, down.text });

		snap.SetText (5);
		Assert.Equal (new[] { "", "" }, new[] { up.text, down.text });
	}

	[Fact]
	public void WithoutTheEndingLatePagesMapToTheOtherEndingsPolaroids ()
	{
		Unlock (1, 79);
		Build (91);
		// Without the ending, polaroids from 84 on sit five pages earlier: polaroid 84 is page 80,
		// at points[79], and so page 80 (points[80]) belongs to polaroid 85, not 80.
		snap.SetLargerViewPos (84);
		Assert.Equal ("80/84", page.text);
		Assert.Equal (snap.points [79], largerScroll.horizontalNormalizedPosition);

		polaroids [79].GetComponent<CanvasGroup> ().alpha = 0;
		polaroids [84].GetComponent<CanvasGroup> ().alpha = 0;
		// Returning brings back the alpha of the polaroid that the page stands for, 84, and leaves
		// 79 hidden.
		snap.ReturnToThumb ();
		Frames (12);
		Assert.Equal (0, polaroids [79].GetComponent<CanvasGroup> ().alpha);
		Assert.Equal (1, polaroids [84].GetComponent<CanvasGroup> ().alpha);

		largerScroll.horizontalNormalizedPosition = snap.points [80];
		snap.OnDrag (null);
		snap.OnEndDrag (null);
		Assert.True (polaroids [85].inAnim);
		Assert.False (polaroids [80].inAnim);
	}

	[Fact]
	public void CaptionsFadeOutWhenSettingsOpenAndBackInWhenTheyClose ()
	{
		Unlock (1, 2);
		Build (3);
		Frames (6);
		Assert.Equal (0.8f, up.color.a, 3);
		// The captions sit at 0.8 while Settings is in PM_Normal and fall to 0 once it fades to
		// PM_Setting.
		settings.CrossFade ("PM_Setting", 0.3f);
		Frames (6);
		Assert.Equal (0, up.color.a);
		settings.CrossFade ("PM_Normal", 0.3f);
		Frames (10);
		Assert.Equal (0.8f, up.color.a, 3);
	}

	[Fact]
	public void LargePolaroidsOpenTheirLevelOrScrollToTheNextLockedPage ()
	{
		Unlock (1, 2);
		Build (5);
		// A locked page gets an object tagged Locked as its second child; the open page 2 has no
		// Image under its parent.
		Assert.Equal ("Locked", large [3].transform.parent.GetChild (1).gameObject.tag);
		Assert.Equal (0, Locks (large [2].transform.parent));

		// With Unlock (1, 2) there are four pages, so clicking locked page 3 scrolls to the last
		// point, 1; page 4 lies past the pages and its click changes nothing.
		large [3].GetComponent<Button> ().onClick.Invoke ();
		Frames (30);
		Assert.Equal (1f, largerScroll.horizontalNormalizedPosition, 4);
		Assert.Equal ("4/84", page.text);
		large [4].GetComponent<Button> ().onClick.Invoke ();
		Assert.Equal ("4/84", page.text);

		large [2].GetComponent<Button> ().onClick.Invoke ();
		// Opening page 2 fades the Over image first and loads Level 3, the stage index plus one,
		// only after the fade.
		Frames (3);
		Assert.InRange (fadeOver.color.a, 0.01f, 0.99f);
		Frames (10);
		Assert.Equal ("Level 3", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void EndingsSwitchOnTheSetOfTheSavedEnding (bool ending)
	{
		PlayerPrefs.SetInt ("ending", ending ? 1 : 0);
		GameObject[] sets = Enumerable.Range (0, 4).Select (i => new GameObject ("Set " + i)).ToArray ();
		GameObject holder = new GameObject ("Endings");
		// The holder starts off so that both scripts first wake on SetActive (true), after their
		// arrays are set; the sets start off so that the check sees only what the scripts turn on.
		holder.SetActive (false);
		foreach (GameObject set in sets)
			set.SetActive (false);
		EndingLarger larger = holder.AddComponent<EndingLarger> ();
		larger.ending1 = new[] { sets [0] };
		larger.ending2 = new[] { sets [1] };
		EndingThumb thumb = holder.AddComponent<EndingThumb> ();
		thumb.ending1 = new[] { sets [2] };
		thumb.ending2 = new[] { sets [3] };
		holder.SetActive (true);
		Assert.Equal (new[] { ending, !ending, ending, !ending }, sets.Select (s => s.activeSelf));
	}

	[Fact]
	public void FirstGalleryZoomsInAndBack ()
	{
		Unlock (1, 2);
		Build (3);
		GameObject go = UI ("Old thumb", grid);
		go.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400, 600);
		// The first cell of the second row, empty because Build (3) fills only the first row.
		go.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (750, -1050);
		go.AddComponent<CanvasGroup> ();
		ThumbToLarger zoom = go.AddComponent<ThumbToLarger> ();
		zoom.time = 0.5f;
		zoom.moveCurve = AnimationCurve.Linear (0, 0, 0.5f, 1);
		zoom.thumb = canvas;
		zoom.larger = zoom.LargerMenu = largerMenu;
		zoom.pic = 2;
		// Runs Start on the new ThumbToLarger now that its fields are set.
		Host.Frame (0.1f);
		RectTransform gridRect = grid.GetComponent<RectTransform> ();

		zoom.OnPointerClick (null);
		Frames (12);
		Assert.Equal (2, gridRect.localScale.x);
		// pic 2 shows as currentPage 3, as currentPage counts from 1.
		Assert.Equal (3, snap.currentPage);
		Assert.Equal (1, largerMenu.GetComponent<CanvasGroup> ().alpha);
		Vector2 zoomed = gridRect.anchoredPosition;
		zoom.ReturnToThumb ();
		Assert.Equal (zoomed, gridRect.anchoredPosition);
		Frames (12);
		Assert.Equal (1, gridRect.localScale.x);
		Assert.False (largerMenu.activeSelf);
	}

	[Fact]
	public void FirstGalleryWindSwingsOnce ()
	{
		MWind wind = UI ("Wind").AddComponent<MWind> ();
		wind.CurveLeft = AnimationCurve.Linear (0, 0, 1, 1);
		wind.time = 1;
		// SlowRight right after SlowLeft is expected to change nothing: the wind swings once, from
		// 10 to between 12 and 13, and stops.
		wind.late = 0.2f;
		wind.transform.eulerAngles = new Vector3 (0, 0, 10);
		Host.Frame (0.1f);
		wind.SlowLeft ();
		wind.SlowRight ();
		Frames (15);
		Assert.False (wind.inAnim);
		Assert.InRange (wind.transform.eulerAngles.z, 12, 13);
	}

	static Button LevelButton (string name)
	{
		GameObject go = UI (name);
		Button button = go.AddComponent<Button> ();
		go.AddComponent<OpenLvl> ().over = UI ("Over");
		go.GetComponent<OpenLvl> ().over.AddComponent<Image> ();
		Host.Frame (0.1f);
		return button;
	}

	[Fact]
	public void FirstGalleryButtonsOpenTheirLevelAfterTheFadeOrTheThumbnails ()
	{
		// The button object's name picks the target: Thumb loads Thumbnail2 with no frame run,
		// while a number loads that level only once the fade has run for more than 5 frames.
		LevelButton ("Thumb").onClick.Invoke ();
		Assert.Equal ("Thumbnail2", Application.loadedLevelName);

		LevelButton ("7").onClick.Invoke ();
		Frames (5);
		Assert.Equal ("Thumbnail2", Application.loadedLevelName);
		Frames (6);
		Assert.Equal ("Level 7", Application.loadedLevelName);
	}
}
