/*
 * Shows "page/84" in this Text, e.g. SetPage(7) writes 7/84; Awake caches the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pagination : MonoBehaviour
{
    
    private Text text;

    int maxPage = 84;

    void Awake ()
    {
       
        text = GetComponent<Text>();
       
    }
	
    public void SetPage(int page)
    {
        text.text = page + "/" +  maxPage;
    }

}
