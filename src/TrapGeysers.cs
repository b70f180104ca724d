/*
 * Runs a geyser that alternates between idle and eruption. Each coroutine starts the other when it
 * ends, so the cycle goes on for the object's life. While erupting, it hits every ally unit inside
 * hitArea about every quarter second.
 */
using UnityEngine;
using System.Collections;

public class TrapGeysers : Trap {

	public ParticleSystem paritcle;
	public Collider2D hitArea;

	public float IdleTime = 1f;
	public float AttackTime = 1f;

	// Use this for initialization
	void Start () {
		StartCoroutine(Idle());
	}
	IEnumerator Idle(){
		paritcle.enableEmission = false;
		for(float t = 0;t<IdleTime;t+=Time.deltaTime){
			yield return null;
		}
		// Starts the next phase as a new coroutine, and this one then finishes.
		StartCoroutine(Attack());
	}
	IEnumerator Attack(){
		float attackRate = 0f;
		paritcle.enableEmission = true;
		for(float t = 0;t<AttackTime;t+=Time.deltaTime){
			attackRate += Time.deltaTime;
			// Resetting to zero drops any leftover time, so hits come at least 0.25 s apart.
			if(attackRate>=0.25f){
				attackRate = 0;
				HitTargets();
			}
			yield return null;
		}
		StartCoroutine(Idle());
	}
	void HitTargets(){
		// Checks only each unit's pivot point against the area. Units already dead are included.
		foreach(AllyUnit u in Allys.Units){
			if(hitArea.OverlapPoint(u.transform.position)){
				OnUnitGetHit.Main(new HitInfo(this,u){damage = Dmg});
			}
		}
	}
}
