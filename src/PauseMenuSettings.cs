/*
 * Button handlers for a smaller pause menu. Like PauseMenu, they branch on the current layer-0
 * state of their own Animator and set bools through AnimSetBool. They also drive a separate thumb
 * Animator and a help Animator. Opening settings pauses music, and closing it resumes music and
 * saves through GameController.gameController.dataManager. Opening help shows help and canvasBG,
 * hides canvas and backButton and swaps the sprite on the parent's first child. FromHelp reverses
 * each of these steps, and no level Animator is involved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

//Script de los botones de el menu de pausa pequeñito, el que tiene las thumb que giran
public class PauseMenuSettings : MonoBehaviour
{
    public Animator anim;

    public AnimBoolEvent AnimSetBool;

    [System.Serializable]
    public class AnimBoolEvent : UnityEvent<string, bool>
    {
    }

    public GameObject canvas;
    public GameObject help;

    public Slider music;
    public Slider sfx;

    public GameObject canvasBG;

    public Sprite vinjetaThumb;
    public Sprite vinjetaHelp;

    public Animator helpAnim;

    public ResetTutorial[] res;

    public GameObject backButton;

    public Animator thumbAnim;
    
    public void Start()
    {
        // Replaces any Animator assigned in the inspector with this object's own, so Start must
        // run before the handlers.
        anim = GetComponent<Animator>();
    }

    public void OnPausedClick()
    {
        // Only the Paused bool changes here, and music and thumbAnim stay as they are.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Paused"))
        {
            AnimSetBool.Invoke("Paused", false);
        }
        else
        {
            AnimSetBool.Invoke("Paused", true);
        }
    }

    public void OnSettingsClick()
    {
        // From PM_Normal it opens settings and sets Help on thumbAnim. From PM_Paused it fires
        // PauseSetting and swaps Paused for Settings. From any other state it closes settings,
        // clears Help, resumes music and saves.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Normal"))
        {
            AnimSetBool.Invoke("Settings", true);

            thumbAnim.SetBool("Help", true);

            GameController.gameController.musicManager.Pause(true);
        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Paused"))
        {
            anim.SetTrigger("PauseSetting");
            AnimSetBool.Invoke("Settings", true);
            AnimSetBool.Invoke("Paused", false);
        }
        else
        {
            GameController.gameController.musicManager.Pause(false);

           thumbAnim.SetBool("Help", false);

            AnimSetBool.Invoke("Settings", false);

            // Saving happens only in this closing branch, after Settings is cleared.
            GameController.gameController.dataManager.Save();
        }
    }

    public void OnHelpClick()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Paused") || anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Setting"))
        {
            foreach (ResetTutorial r in res)
            {
                r.ResetGO();
            }
            thumbAnim.SetBool("Tutorial", true);

            // The coroutine clears the help Animator's Fin bool two seconds later, undoing the
            // true set by CompletedTutorial, while Tutorial is raised at once.
            StartCoroutine(helSetBool());
            AnimSetBool.Invoke("Tutorial", true);
        }
    }
    /// <summary>
    /// If this object is deactivated before the two seconds pass, Unity stops the coroutine and Fin
    /// stays true.
    /// </summary>
    public IEnumerator helSetBool()
    {
        yield return new WaitForSeconds(2f);
        helpAnim.SetBool("Fin", false);
    }

    public void ToHelp()
    {
        help.SetActive(true);
        canvas.SetActive(false);
        canvasBG.SetActive(true);
        backButton.SetActive(false);

        // Needs the first child of this object's parent to carry an Image, and FromHelp puts
        // vinjetaThumb back the same way.
        transform.parent.GetChild(0).GetComponent<Image>().sprite = vinjetaHelp;
    }

    /// <summary>
    /// Clears the menu bools and resumes music but leaves thumbAnim's Help and Tutorial set;
    /// FromHelp or CompletedTutorial clear them.
    /// </summary>
    public void ExitTutorial()
    {
        AnimSetBool.Invoke("Tutorial", false);
        AnimSetBool.Invoke("Paused", false);
        AnimSetBool.Invoke("Settings", false);

        GameController.gameController.musicManager.Pause(false);
    }

    public void FromHelp()
    {
        thumbAnim.SetBool("Help", false);
        thumbAnim.SetBool("Tutorial", false);

        help.SetActive(false);
        canvas.SetActive(true);
        canvasBG.SetActive(false);
        backButton.SetActive(true);

        transform.parent.GetChild(0).GetComponent<Image>().sprite = vinjetaThumb;
    }

    public void CompletedTutorial()
    {
        thumbAnim.SetBool("Help", false);
        thumbAnim.SetBool("Tutorial", false);

        anim.SetTrigger("Completed");
        // This Fin stays true until helSetBool resets it, two seconds after help is next opened.
        helpAnim.SetBool("Fin", true);
    }

    public void ContinueFromTutorial()
    {
        // Same steps as ExitTutorial, preceded by the ExitTutorial trigger on anim.
        anim.SetTrigger("ExitTutorial");
        AnimSetBool.Invoke("Tutorial", false);
        AnimSetBool.Invoke("Paused", false);
        AnimSetBool.Invoke("Settings", false);

        GameController.gameController.musicManager.Pause(false);
    }
}
