/*
 * Shows each logo in LogoList in turn, fading it in, holding it and fading it out, then opens the
 * start menu. Init starts an Invoke chain of Run, Display and Hide; with the defaults each logo
 * takes 5 seconds after a 1.5 second lead-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoRun : MonoBehaviour {
	public GameObject[] LogoList;
	private Image NowImage;
	private int Count;
	private float FadeTime = 1f;
	private float DisplayTime = 1.5f;
	private float waitTime = 1.5f;
	public void Init(){
		InitSet();
		Invoke ("Run",waitTime);
	}
	private void InitSet(){
		Count = 0;
	}
	private void Run(){
		if(NowImage){
			NowImage.gameObject.SetActive(false);
		}
		if(Count >= LogoList.Length){
			End();
		}else{
			GameObject NewObj = LogoList[Count];
			NowImage = NewObj.GetComponent<Image>();
			NewObj.SetActive(true);
			NowImage.CrossFadeAlpha(0,0,true);
			Count ++;
			Display();
		}
	}
	private void Display(){
		NowImage.CrossFadeAlpha(1,FadeTime,true);
		Invoke ("Hide",FadeTime + DisplayTime);
	}
	private void Hide(){
		NowImage.CrossFadeAlpha(0,FadeTime,true);
		Invoke ("Run",FadeTime + waitTime);
	}
	private void End(){
		MainUI.MainScr.Goto_StartMenu();
	}
}
