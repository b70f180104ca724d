/*
 * Runs the unit's fight loop while enabled. The Reaction coroutine waits ReactionTime, scaled by
 * TimeScale and held off by FreezeTime. It then backs away from a target that is too close,
 * attacks the targets inside range, or walks toward one. Attack picks one AIAttack component by
 * weight, aims it, hands it targets and damage, and then holds for the cooldown. A lock target
 * overrides the target list; OnEnable and OnDisable set and restore the angry face, and Die stops
 * the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UnitSkin))]
public class AIFight : MonoBehaviour {
	protected UnitSkin action {get{ return GetComponent<UnitSkin>(); }}
	public int AttackType = 0;
	public float AttackTime = 0.5f;
	public float AttackCDTime = 0.5f;
	public float ReactionTime = 0.5f;
	public float AttackRange = 5.0f;
	public float AttackRangeMin = 0.0f;
	public float DamageScale = 1.0f;
	public Damage damage;
	public float TimeScale = 1.0f;
	public float FreezeTime = 0;
	TargetableObject LockTarget;
	List<TargetableObject> Targets = new List<TargetableObject>();

	/// <summary>
	/// A lock target is returned alone and unfiltered; otherwise only live targets that are active
	/// in the hierarchy are returned.
	/// </summary>
	List<TargetableObject> ActiveTargets{
		get{
			List<TargetableObject> ls = new List<TargetableObject>();
			if(LockTarget == null){
				foreach(TargetableObject target in Targets){
					if(!target.isDead && target.gameObject.activeInHierarchy){ ls.Add(target); }
				}
			}else{
				ls.Add(LockTarget);
			}
			return ls;
		}
	}

	string BaseFace;

	void OnEnable(){
		StartCoroutine(Reaction());
		GetComponent<Animator>().SetFloat("AttackType", AttackType);
		BaseFace = action.BaseFace;
		action.SetBaseFace("Angry");
	}

	public void SetLockTarget(TargetableObject target){
		LockTarget = target;
	}

	IEnumerator Attack(List<TargetableObject> ls){
		// AttackTime varies by up to 20% and is then divided by TimeScale; AttackTime 0.5 at
		// TimeScale 1 gives 0.4 to 0.6 seconds.
		float time = AttackTime + Random.Range(-0.2f, 0.2f) * AttackTime;
		time /= TimeScale;
		if(ls.Count > 0){
			action.SetAnimationBool("Attack", time, 1 / time);
			action.SetFace("XD", time);
			SendMessage("Sound_Attack", SendMessageOptions.DontRequireReceiver);

			WeightDice<AIAttack> attackDice = new WeightDice<AIAttack>();
			foreach(AIAttack i in GetComponents<AIAttack>()){
				attackDice[i] = i.Weight;
			}
			// Cast returns one of the AIAttack components, using their Weight values; a null
			// result skips the hit but not the cooldown.
			AIAttack atk = attackDice.Cast();
			if(atk != null){
				atk.Attack(GetTarget(ls), time);
				// After aiming, the list grows with every other live, enabled target, so the
				// chosen attack can hit targets outside range too.
				foreach(TargetableObject i in Targets){
					if(i.isDead){ continue; }
					if(!i.isActiveAndEnabled){ continue; }
					if(ls.Contains(i)){ continue; }
					ls.Add(i);
				}
				atk.SetTargets(ls);

				atk.SetDamage(damage * DamageScale);
			}
		}
		// The cooldown runs even when the list was empty, and it counts scaled time.
		for(float i = 0 ; i < AttackCDTime ; i += Time.deltaTime * TimeScale){ yield return 0; }
	}

	IEnumerator Reaction(){
		float ReactionTimeCount = 0;

		while(true){
			ReactionTimeCount += Time.deltaTime * TimeScale;
			if(FreezeTime > 0){ FreezeTime = Mathf.Max(FreezeTime-Time.deltaTime * TimeScale, 0f); }
			if(ReactionTimeCount > ReactionTime && FreezeTime <= 0){
			
				// Reacts only while below height 2.1, so a unit in the air waits until it comes
				// down.
				if(transform.position.y < 2.1f){
					// Subtracting, rather than resetting, keeps any overshoot for the next round.
					ReactionTimeCount -= ReactionTime;
					GetComponent<Animator>().speed = TimeScale;
					List<TargetableObject> targets = ActiveTargets;
					float half = ReactionTime * 0.5f;
					// ReactionTime 0.5 gives a move time of 0.5 to 0.75.
					float nextTime = ReactionTime + Random.Range(0.0f, half);
					if(!CheckTargetInMinDistance(targets, nextTime)){
						List<TargetableObject> atkList = new List<TargetableObject>();
						foreach(TargetableObject target in targets){ 
							if(!target.gameObject.activeInHierarchy){ continue; }
							if(target.isDead){ continue; }
							Vector3 targetPosition = target.transform.position;
							// Distance is measured with the target at height 2 and at this unit's
							// z. The range includes AttackRangeMin and excludes AttackRange.
							targetPosition.y = 2;
							targetPosition.z = transform.position.z;
							float distance = Vector3.Distance(targetPosition, transform.position);
							if(distance < AttackRange && distance >= AttackRangeMin){ atkList.Add(target); }
						}
						
						if(atkList.Count > 0){
							// The loop pauses until the attack and its cooldown finish. Adding
							// ReactionTime back restores the amount taken above, so the next frame
							// can react again at once.
							yield return StartCoroutine(Attack(atkList));
							ReactionTimeCount += ReactionTime;
						}else{
							Vector3 move = GetTarget(targets);
							Move(move, nextTime);
						}
					}
				}
			}
			
			yield return 0;
		}
	}

	bool CheckTargetInMinDistance(List<TargetableObject> ls, float nextTime){
		// With no targets this returns the origin, so the retreat needs a target.
		Vector2 target = NearTargetPosition(ls);
		// When a target is too close, the unit moves to the point mirrored through itself; from x
		// 3 with the target at x 4, it heads for x 2.
		if(ls.Count > 0 && Vector2.Distance(target, (Vector2)transform.position) < AttackRangeMin){
			Vector2 disPlus = target - (Vector2)transform.position;
			Vector2 go = (Vector2)transform.position - disPlus;
			Move(go, nextTime);
			return true;
		}
		return false;
	}

	void Move(Vector3 pos, float time){
		// Every AIMove component gets the same order.
		foreach(AIMove mover in GetComponents<AIMove>()){
			mover.Move(pos, time);
		}
	}

	Vector3 GetTarget(List<TargetableObject> ls){
		List<TargetableObject> targets = new List<TargetableObject>();
		foreach(TargetableObject target in ls){ targets.Add(target); }
		// With no targets, the unit aims at its own position.
		if(targets.Count == 0){ return transform.position; }
		// Picks one target at random and matches its z to this unit.
		Vector3 go = targets[Random.Range(0, targets.Count)].transform.position;
		go.z = transform.position.z;
		return go;
	}

	Vector2 NearTargetPosition(List<TargetableObject> ls){
		float nearDistance = float.MaxValue;
		Vector2 nearTarget = Vector2.zero;
		foreach(TargetableObject target in ls){
			// Compared in 2D, so z is ignored.
			float dis = Vector2.Distance(transform.position, target.transform.position);
			if(dis < nearDistance){
				nearDistance = dis;
				nearTarget = target.transform.position;
			}
		}
		return nearTarget;
	}

	public void OnHit(HitInfo hit){
		action.SetAnimationBool("Hurt", 0.1f);
		action.SetFace("Cry", 0.4f);
	}

	public void SetTargets(List<Transform> targets){
		ClearTargets();
		AddTargets(targets);
	}

	public void AddTargets(List<Transform> targets){
		foreach(Transform target in targets){
			AddTarget(target);
		}
	}

	/// <summary>
	/// Transforms without a TargetableObject are ignored, and so are repeats.
	/// </summary>
	public void AddTarget(Transform target){
		TargetableObject t = target.GetComponent<TargetableObject>();
		if(t != null){
			if(!Targets.Contains(t)){
				Targets.Add(t);
			}
		}
	}

	public void ClearTargets(){
		Targets.Clear();
	}

	void OnDisable(){
		action.SetBaseFace(BaseFace);
		// Stopping the coroutines ends Reaction; OnEnable starts a new one.
		StopAllCoroutines();
	}

	/// <summary>
	/// The component is disabled first, so the BaseFace that OnDisable restores gives way to "Dead".
	/// </summary>
	public void Die(){
		ClearTargets();
		StopAllCoroutines();
		enabled = false;
		action.SetBaseFace("Dead");
		action.SetAnimationBool("Dead");
	}
}
