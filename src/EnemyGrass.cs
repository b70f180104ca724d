/*
 * A trap that reacts when an ally unit enters its trigger. It plays a move animation, summons
 * enemies while Count lasts, and then returns to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyGrass : Trap {
	public Animator ani;
	public SummonEnemys Summons;
	public GameObject DieEffect;

	public int Count = 1;
	bool isPlayMove;

	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D tar){
		if(tar.GetComponent<AllyUnit>() == null){ return; }
		// isPlayMove blocks a second run while one is playing.
		if(!isPlayMove){ StartCoroutine(PlayMotion()); }
	}

	public void Kill(){
		// Kill leaves an active DieEffect copy behind and removes the grass.
		GameObject g = Instantiate(DieEffect, transform.position, DieEffect.transform.rotation);
		g.SetActive(true);
		Destroy(gameObject);
	}

	IEnumerator PlayMotion(){
		isPlayMove = true;
		ani.CrossFade("Move", 0.1f);
		if(Count > 0){
			Summons.Summon();
			Count--;
		}
		AnimatorStateInfo state = ani.GetCurrentAnimatorStateInfo(0);
		// Waits for the length of the state read just after the cross-fade starts.
		for(float i = 0 ; i < state.length ; i+=Time.deltaTime){ yield return 0; }
		ani.CrossFade("Idle", 0.1f);
		isPlayMove = false;
	}
}
