/*
 * Button handlers for a pause menu. Each handler reads the current state on layer 0 of the menu's
 * own Animator and acts on it. It sends bool parameters through the AnimSetBool event, copies the
 * "Paused" bool onto the Animator of the object tagged "Level", and pauses or resumes music
 * through GameController.gameController.musicManager. Start fills anim and lvl, so it must run
 * before any click handler. The help handlers switch visibility between the help and level
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PauseMenu : MonoBehaviour {

    public Animator anim;

    /// <summary>
    /// Each Invoke passes a parameter name and a value to the listeners wired in the inspector, so
    /// what the bool changes depends on those listeners.
    /// </summary>
    public AnimBoolEvent AnimSetBool;

    [System.Serializable]
    public class AnimBoolEvent : UnityEvent<string, bool>
    {

    }

    public GameObject level;
    public GameObject help;

    public Slider music;
    public Slider sfx;

    private Animator lvl;


    public ResetTutorial[] res;

    public void Start()
    {
        // Replaces any Animator assigned in the inspector with the one on this object.
        anim = GetComponent<Animator>();

        // FindGameObjectWithTag returns null when no object has the tag, so the GetComponent call
        // below needs a tagged object in the scene.
        level = GameObject.FindGameObjectWithTag("Level");
        lvl = level.GetComponent<Animator>();
    }

    public void OnPausedClick()
    {
        // This toggles. From PM_Paused it clears Paused and resumes music. From any other state,
        // including PM_Setting, it sets Paused and pauses music.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Paused"))
        {
            AnimSetBool.Invoke("Paused", false);
            lvl.SetBool("Paused", false);

            GameController.gameController.musicManager.Pause(false);
        }
        else
        {
            AnimSetBool.Invoke("Paused", true);
            lvl.SetBool("Paused", true);

            GameController.gameController.musicManager.Pause(true);
        }
    }

    public void OnSettingsClick()
    {
        // From PM_Normal it opens settings and pauses level and music. From PM_Paused it fires
        // PauseSetting and swaps Paused for Settings, which leaves level and music paused. From
        // any other state it closes settings and resumes.
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Normal"))
        {
            AnimSetBool.Invoke("Settings", true);
            lvl.SetBool("Paused", true);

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
            AnimSetBool.Invoke("Settings", false);
            lvl.SetBool("Paused", false);

            GameController.gameController.musicManager.Pause(false);
        }
    }

    public void OnHelpClick()
    {
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Paused") || anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PM_Setting"))
        {
            // Every ResetTutorial in res is reset before Tutorial is raised, and clicks in other
            // states do nothing.
            foreach(ResetTutorial r in res)
            {
                r.ResetGO();
            }
            AnimSetBool.Invoke("Tutorial", true);
        }
    }

    public void ToHelp()
    {
        help.SetActive(true);
        level.SetActive(false);
    }

    /// <summary>
    /// Clears all three menu bools and resumes music, but leaves the "Paused" bool on the level
    /// Animator as it is.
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
        help.SetActive(false);
        level.SetActive(true);
    }

    public void CompletedTutorial()
    {
        anim.SetTrigger("Completed");
    }

    public void ContinueFromTutorial()
    {
        anim.SetTrigger("ExitTutorial");
        AnimSetBool.Invoke("Tutorial", false);
        AnimSetBool.Invoke("Paused", false);
        AnimSetBool.Invoke("Settings", false);

        GameController.gameController.musicManager.Pause(false);
    }
}
