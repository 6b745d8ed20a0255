/*
 * Switches between animated UI panels so that only one is open at a time. OpenPanel activates a
 * panel, closes the current one, sets its Open animator bool and moves focus to its first usable
 * control. CloseCurrent clears that bool, restores the earlier focus and deactivates the panel
 * once its animator reaches Closed. LevelCompleted advances the saved progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;


public class ScreenManager : MonoBehaviour {
    
    private const string k_OpenTransitionName = "Open";
    private const string k_ClosedStateName = "Closed";

    public Animator initiallyOpen;
    public Animator m_Open;


    private Animator pauseAnim, failAnim, successAnim;
    public Animator backPanel;

   
    /// <summary>
    /// Hash of the Open parameter, set in OnEnable and used by every SetBool and GetBool call here.
    /// </summary>
    private int m_OpenParameterId;                          
    private GameObject m_PreviouslySelected;               
    
    public void OnEnable()
    {
        Time.timeScale = 1;
        if (Application.loadedLevel > 1)
        {
            pauseAnim = GameObject.Find("PauseMenu").GetComponent<Animator>();
            failAnim = GameObject.Find("FailedMenu").GetComponent<Animator>();
        }
        m_OpenParameterId = Animator.StringToHash (k_OpenTransitionName);

        if (initiallyOpen == null)
            return;

        OpenPanel(initiallyOpen);
    }

    public void GamePaused()
    {
        OpenPanel(pauseAnim);
    }

    public void GameOver()
    {
		// Arms the ad countdown on the PauseMenu found on the failed panel or its parents before
		// the panel opens.
		failAnim.GetComponentInParent<PauseMenu>().StartAdTimer();
        OpenPanel(failAnim);
      
    }

    public void LevelCompleted()
    {
        int currentlevel = PlayerPrefs.GetInt("currentlevel");
        int open = PlayerPrefs.GetInt("openlevel");

        // Max keeps openlevel from dropping when an earlier level is replayed: current 2 with open
        // 5 stays 5, and current 5 with open 5 becomes 6.
        PlayerPrefs.SetInt("openlevel", System.Math.Max(open, currentlevel + 1));
        PlayerPrefs.SetInt("currentlevel", currentlevel + 1);
    }

    public void SetBackPanel(Animator back)
    {
        backPanel = back;
    }

    public void OpenPanel(Animator anim)
    {
        // Reopening the panel that is already open does nothing.
        if (m_Open == anim)
            return;       

		anim.gameObject.SetActive(true);
		anim.transform.SetAsLastSibling();
	

        // Focus is captured before CloseCurrent restores the old panel's focus, so the saved value
        // is what was selected just before this call.
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        CloseCurrent();   
        m_PreviouslySelected = selected;
        m_Open = anim;
        m_Open.SetBool(m_OpenParameterId, true);
        
        GameObject go = FindFirstEnabledSelectable(anim.gameObject);
        SetSelected(go);
    }

    static GameObject FindFirstEnabledSelectable (GameObject gameObject)
    {
        GameObject go = null;
        var selectables = gameObject.GetComponentsInChildren<UnityEngine.UI.Selectable>(true);
        foreach (var selectable in selectables)
        {
            if (selectable.IsActive () && selectable.IsInteractable ())
            {
                go = selectable.gameObject;
                break;
            }
        }
        return go;
    }

    public void CloseCurrent()
    {
        if (m_Open == null)
            return;

        m_Open.SetBool(m_OpenParameterId, false);
        SetSelected(m_PreviouslySelected);
        StartCoroutine(DisablePanelDeleyed(m_Open));        
        m_Open = null; 
    }
    
    /// <summary>
    /// Polls at each frame end until the animator settles in Closed or the panel is reopened. The
    /// final check leaves a reopened panel active.
    /// </summary>
    IEnumerator DisablePanelDeleyed(Animator anim)
    {
        bool closedStateReached = false;
        bool wantToClose = true;
        while (!closedStateReached && wantToClose)
        {
            if (!anim.IsInTransition(0))
                closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(k_ClosedStateName);

            wantToClose = !anim.GetBool (m_OpenParameterId);

            yield return new WaitForEndOfFrame();
        }

        if (!anim.GetBool(m_OpenParameterId))
        {
			anim.gameObject.SetActive(false);
		
		}
			
	
    }


    void SetSelected(GameObject go)
    {
        EventSystem.current.SetSelectedGameObject(go);
    }
}
