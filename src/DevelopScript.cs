/*
 * Developers area screen: its buttons open an external page, start the developers' foreword story,
 * or fade back to the street, and enabling it shows the UI and clears talk bubbles.
 */
using UnityEngine;
using System.Collections;

public class DevelopScript : MonoBehaviour {
	public StreetAPI MainStreet;
	public GameObject UI;
	public StoryAPI Story;
	
	public void Btn_GoToFB()
	{
		Sound.Play("UiIn");
		// Mobile devices get a mobile-site address, and others the desktop one.
		if(ViewTouch.isMobile) {
			Application.OpenURL("https://m.facebook.com/example.studio?_rdr");
		} else {
			Application.OpenURL("https://www.facebook.com/example.studio");		
		}
	}
	
	public void OnEnable () {
		UI.SetActive(true);
		GameTalkBubble.Clear();
	}
	
	
	public void Btn_Exit()
	{
		Sound.Play("UiIn");
		StartCoroutine(GotoScene());
	}
	
	IEnumerator GotoScene () {
		ScreenEffect.FadeIn(1);
		UI.SetActive(false);
		// Waits about one second of frame time under the fade before handing control back to the
		// street.
		for(float t=0;t<1;t+=Time.deltaTime) {yield return 0;}
		ScreenEffect.FadeOut(1);
		gameObject.SetActive(false);
		MainStreet.SetEnable(true);
	}
	
	//劇情呼叫
	public void Btn_GameStory()
	{
		Sound.Play("UiIn");
		Story.gameObject.SetActive(true);
		Story.Init();
		Story.PlayStoryByName("DevelopersForeword");		
	}
}
