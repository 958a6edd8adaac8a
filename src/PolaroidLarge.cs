/*
 * Runs one polaroid in the larger view, whose object name is its level number. If stage level-1 is
 * locked, Start puts a copy of the Locked-tagged object beside it; otherwise a click fades out
 * into that level. OnLockedPolaroidClick instead scrolls the ScrollRectSnap to the page for this
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PolaroidLarge : MonoBehaviour
{

    ScrollRectSnap scroll;
    FadeOut over;

    // Use this for initialization
    void Start() {
        scroll = GetComponentInParent<ScrollRectSnap>();
        over = GameObject.FindGameObjectWithTag("Fade").GetComponent<FadeOut>();

        // The name must be a number. If parsing fails, level is 0.
        int.TryParse(gameObject.name, out level);

        page = level;

        // A polaroid named 12 checks stage 11.
        if (!GameController.gameController.dataManager.IsStageUnlocked(page-1))
        {
            GameObject lockOriginal = GameObject.FindGameObjectWithTag("Locked");
            GameObject lockCopy = (GameObject)Instantiate(lockOriginal);
            lockCopy.transform.SetParent(this.transform.parent, false);
            lockCopy.transform.SetSiblingIndex(1);
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(() => OnPolaroidClick());
        }

    }

    public void OnPolaroidClick()
    {

        // When the ending flag is false, levels 85 and up map to page level-5; Fade still uses the
        // unmapped level.
        if ((GameController.gameController.dataManager.GetEnding() == false) && (level >= 85))
        {
            page = level - 5;
            Debug.Log("e2");
        }
        StartCoroutine(over.Fade(level));
    }

    public void OnLockedPolaroidClick()
    {

        int level;
        int.TryParse(gameObject.name, out level);
        int page = level;

        if ((GameController.gameController.dataManager.GetEnding() == false) && (level >= 85))
        {
            page = level - 5;
            Debug.Log("e2");
        }
        // points is indexed with page-1, so 87 mapped to 82 reads points[81]. SetText gets the
        // unmapped name minus one.
        scroll.currentPage = page;
        // LerpH is off while the target changes, then back on so the snap eases to the new target.
        scroll.LerpH = false;
        scroll.SetText(level-1);
        scroll.pagination.SetPage(page);
        scroll.targetH = scroll.points[page-1];
        scroll.LerpH = true;
        
    }

    private int level;
    
    private int page;
}
