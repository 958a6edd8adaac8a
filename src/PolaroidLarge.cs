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

        // The name must be a number. If parsing fails, tm is 0.
        int.TryParse(gameObject.name, out tm);

        text = tm;

        // The stage index is one below the name, e.g. name 12 checks stage 11.
        if (!GameController.gameController.dataManager.IsStageUnlocked(text-1))
        {
            // Copies an object already tagged Locked and places it at sibling index 1 of the
            // parent.
            GameObject myPrefab = GameObject.FindGameObjectWithTag("Locked");
            GameObject myPrefab2 = (GameObject)Instantiate(myPrefab);
            myPrefab2.transform.SetParent(this.transform.parent, false);
            myPrefab2.transform.SetSiblingIndex(1);
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(() => OnPolaroidClick());
        }

    }

    public void OnPolaroidClick()
    {

        // Without the ending flag, names 85 and up map 5 lower, e.g. 87 becomes 82.
        if ((GameController.gameController.dataManager.GetEnding() == false) && (tm >= 85))
        {
            text = tm - 5;
            Debug.Log("e2");
        }
        StartCoroutine(over.Fade(tm));
    }

    public void OnLockedPolaroidClick()
    {

        int tm2;
        int.TryParse(gameObject.name, out tm2);
        int text = tm2;

        if ((GameController.gameController.dataManager.GetEnding() == false) && (tm2 >= 85))
        {
            text = tm2 - 5;
            Debug.Log("e2");
        }
        // points is indexed with text-1, so 87 mapped to 82 reads points[81]. SetText gets the
        // unmapped name minus one.
        scroll.currentPage = text;
        scroll.LerpH = false;
        scroll.SetText(tm2-1);
        scroll.pagination.SetPage(text);
        scroll.targetH = scroll.points[text-1];
        scroll.LerpH = true;
        
    }

    private int tm;
    
    private int text;
}
