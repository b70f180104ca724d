/*
 * Base for the attack behaviours. AIFight picks one by Weight and calls Attack first, then hands
 * it the targets and the damage that its hit uses later.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIAttack : AIBehaviour {
	protected Damage damage;
	public float Weight = 1f;
	protected List<TargetableObject> Targets = new List<TargetableObject>();
	
	/// <summary>
	/// Copies the entries, so later changes to the caller's list don't reach Targets.
	/// </summary>
	public void SetTargets(List<TargetableObject> targets){
		Targets.Clear();
		foreach(TargetableObject target in targets){
			Targets.Add(target);
		}
	}

	/// <summary>
	/// Built fresh on each read, skipping destroyed targets.
	/// </summary>
	public List<Transform> Targets_Trs{get{
		List<Transform> res = new List<Transform>();
		foreach(TargetableObject target in Targets){
			if(target != null){
				res.Add(target.transform);
			}
		}
		return res;
	}}

	public void SetDamage(Damage dmg){
		damage = dmg;
	}

	public virtual void Attack(Vector3 target, float time){}
}
