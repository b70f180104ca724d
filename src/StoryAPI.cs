/*
 * Front for the story overlay. Init shows the story panel and makes both street views untouchable;
 * Open_HistoryUI swaps to the history panel filled from StoryScript.GetHistory; Exit_Story hides
 * both panels and restores touch. CanNext reports whether Developers_Scr is touchable, which it is
 * not while a story opened through Init is showing.
 */
using UnityEngine;

public class StoryAPI : MonoBehaviour
{
    public StoryScript StoryUI;
    public HistoryScript HistoryUI;
    public StreetAPI Street_Scr;
	public StreetAPI Developers_Scr;

    public void Init()
    {
        Open_StoryUI();
        gameObject.SetActive(true);
        Street_Scr.SetTouchable(false);
		Developers_Scr.SetTouchable(false);
    }

    public void Open_StoryUI()
    {
        StoryUI.gameObject.SetActive(true);
        HistoryUI.gameObject.SetActive(false);
    }

    public void Open_HistoryUI()
    {
        HistoryUI.gameObject.SetActive(true);
        StoryUI.gameObject.SetActive(false);
        HistoryUI.Init(StoryUI.GetHistory());
    }
	    
    public void Exit_Story()
    {
        Street_Scr.SetTouchable(true);
		Developers_Scr.SetTouchable(true);
        StoryUI.gameObject.SetActive(false);
        HistoryUI.gameObject.SetActive(false);
    }
    
    public void PlayStoryByName (string InName)
    {
        StoryUI.Init(InName);
    }

	public bool CanNext()
	{
		Debug.Log(Street_Scr.isTouchable);
		Debug.Log(Developers_Scr.isTouchable);
		// Only Developers_Scr decides; Street_Scr is just logged.
		if( !Developers_Scr.isTouchable ){ return false;}
		return true;
	}
}
