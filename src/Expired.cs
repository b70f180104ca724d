/*
 * Shows DisplayMsg once the current date has reached the set Year and month; otherwise it loads
 * MainScene.
 */
using UnityEngine;

public class Expired : MonoBehaviour {
	public int Year;
	public int month;
	public GameObject DisplayMsg;

	void Start () {
		if(Check()){
			DisplayMsg.SetActive(true);
		}else{
			Application.LoadLevel("MainScene");
		}
	}

	bool Check(){
		System.DateTime now = System.DateTime.Now;
		int Y = now.Year;
		int M = now.Month;
		if(Y > Year){ return true; }
		// Within the same year, the check is true from the set month onward.
		if(Y == Year && M >= month){ return true; }
		return false;
	}
}
