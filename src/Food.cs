/*
 * Pickup dropped during play. It is launched with a random push and becomes collectable after 0.75
 * seconds. When touched, it heals every ally team by Percentage and removes itself through
 * FoodSystem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Food : TouchableObject {

	public GameObject Effect;
	bool isGetable;

	public float Percentage = 0.2f;

	// Use this for initialization
	void Start () {
		float force = Random.Range (4f, 6F);
		Projection p = GetComponent<Projection>();
		// The direction has a random sideways part between -2 and 2 and an upward part of 1, with
		// force drawn from 4 to 6.
		p.AddForce(new Vector3(Random.Range(-2f,2f),1,0) , force , force ,1);
		Invoke ("OpenGetable", 0.75f);
	}

	void OpenGetable()
	{
		isGetable = true;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public override void OnInputOver()
	{
		if(!isGetable){
			return;
		}
		GameObject go = Instantiate(Effect , transform.position , transform.rotation);
		go.SetActive (true);
		Sound.Play ("FoodGet");
		// A Percentage of 0.2 shows as "20%".
		DamageDisplay.Display (Mathf.Round (Percentage * 100f) + "%", transform.position, Color.green, true);
		foreach(AllyTeam t in Allys.Teams){
			OnUnitCure.Main (new HitInfo(transform ,t.transform){ Percentage = Percentage });
		}

		FoodSystem.Remove (this);
	}
}
