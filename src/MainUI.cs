/*
 * Top-level screen switcher. Start stores this instance in the static MainScr and opens the start
 * logo. The Goto_ methods open named views through UIList, turning street movement off for the
 * hero house and stories, and the Close_ methods turn it back on.
 */
using UnityEngine;
using System.Collections;

public class MainUI : MonoBehaviour {
	public UIList UIList_Scr;

	public static MainUI MainScr;
	public GameObject Street;
	public StartMenuScript StartMenu;
	// Use this for initialization
	void Start () {
		// Set in Start, so scripts that read MainScr before this runs find null.
		MainScr = this;
		Goto_StartLOGO();
	}

	public void Goto_StartLOGO()
	{
		UIList_Scr.Open("StartLogo");
	}
	
	public void Goto_StartMenu()
	{
		UIList_Scr.Open("StartMenu");
	}
	
	public void Goto_Street()
	{
		StartCoroutine(GotoStreet());
	}
	
	IEnumerator GotoStreet () {
		ScreenEffect.FadeIn(1);
		Sound.Play("SkillCast");
		StartMenu.CloseCanvas();		
		// Waits about one second under the fade before ending the menu and opening the street.
		for(float t=0;t<1;t+=Time.deltaTime) {yield return 0;}
		ScreenEffect.FadeOut(1);		
		StartMenu.End();
		UIList_Scr.Open("Street");
		StageLighting.SetColor(Color.white);
		
		// On a first game, the FirstPlayGame story opens on top of the street.
		if(MainData.isFirstGame)
		{
			UIList_Scr.Open("Story");
			UIList_Scr.LookStory("FirstPlayGame");
		}
	}
	
	public void Goto_DevelopersIntroduce()
	{
		UIList_Scr.Open("DevelopersIntroduce");
	}
	
	public void Goto_Milestone()
	{
		UIList_Scr.Open("Milestone");
	}
	
	public void Goto_HeroHouse()
	{
		UIList_Scr.Open("HeroHouse");
		Debug.Log("HeroHouse11");
		UIList_Scr.StreetMoveSW(false);
		
	}
	
	public void Close_HeroHouse()
	{
		UIList_Scr.closePevDisplay ();
		UIList_Scr.StreetMoveSW(true);
	}
	
	public void Goto_Story(string InName)
	{
		UIList_Scr.Open("Story");
		UIList_Scr.LookStory(InName);
		UIList_Scr.StreetMoveSW(false);
	}
	public void Close_Story()
	{
		// Only restores street movement; the story view is not closed here.
		UIList_Scr.StreetMoveSW(true);
	}
	
	public void Close_Fighting()
	{
	}
	
	public float GetMaxFloor_W()
	{
		return UIList_Scr.Street.GetComponent<StreetAPI>().StageWidth;
	}

}
