/*
 * Runs a tappable crystal that drifts in a small circle and, when tapped, restores mana and then
 * locks itself for CDTime seconds. OnInputDown starts the CouldDown coroutine, which plays
 * feedback, grants mana, swaps the sprite, and clears the lock flag when the wait ends.
 */
using UnityEngine;
using System.Collections;

public class Crystal : TouchableObject {

	public  float RecoveryMana = 35;


	private Vector3 StartPos;
	public Sprite ActiveCrystal;
	public Sprite UnactiveCrystal;
	public float CDTime = 20f;

	public GameObject Effect;

	bool isCouldDown;
	SpriteRenderer sprite;
	void Start () {
		StartPos = transform.position;
		sprite = GetComponent<SpriteRenderer>();
	}

	float r = 0.1f;
	// Update is called once per frame
	void Update () {

		// 36 degrees per second, so one full circle takes 10 seconds. The radius is r times 4,
		// which is 0.4.
		float radians = toRadian(Time.time*360*0.1F);
		Vector3 d = new Vector3(r*Mathf.Cos(radians),r*Mathf.Sin(radians), 0) * 4;
		// Lerping by deltaTime each frame eases the crystal toward the moving point, so it trails
		// the circle instead of jumping to it.
		transform.position = Vector3.Lerp(transform.position,StartPos + d,Time.deltaTime);
	}

	float toRadian(float degree) { 
		return degree * Mathf.PI / 180; 
	}

	public override void OnInputDown ()
	{
		// Taps during cooldown do nothing.
		if(isCouldDown){
			return;
		}
		StartCoroutine(CouldDown());
	}

	IEnumerator CouldDown(){

		Sound.Play("SymbolPerfect",transform.position);
		DamageDisplay.Display(RecoveryMana+"%", transform.position,Color.blue,true);

		GameObject effect = Instantiate(Effect,transform.position,Effect.transform.rotation);
		effect.SetActive(true);
		
		isCouldDown = true;
		ManaSystem.RecoveryMana(RecoveryMana);
		sprite.sprite = UnactiveCrystal;
		// Counts frame time up to CDTime, so the wait follows game time.
		for(float i = 0;i<CDTime;i+=Time.deltaTime){
			yield return null;
		}
		sprite.sprite = ActiveCrystal;
		isCouldDown = false;

	}
}
