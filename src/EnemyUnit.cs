using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An enemy with its own HP; it dies when a hit takes the HP to zero.
/// </summary>
public class EnemyUnit : TargetableObject {

	public float HP = 10;

	Projection projection{
		get{return GetComponent<Projection>();}
	}

	public override void OnHit (HitInfo hit)
	{
		// Dead enemies ignore hits.
		if(isDead){
			return;
		}
		float dmg = hit.damage.GetDamage();
		HP -= dmg;

		// The push starts at the length of KonkBack and stops after a second at most; KonkBackTime
		// cuts it shorter.
		if(hit.KonkBack != Vector2.zero && projection != null){
			float force = hit.KonkBack.magnitude;
			projection.AddForce(hit.KonkBack, force, force, hit.KonkBackTime);
		}

		if(HP <= 0){
			Die(hit);
		}

		// Skill hits are shown in yellow, larger and longer.
		DisplayDamage(dmg, transform.position, hit.isSkill ? Color.yellow : Color.white);
	}

	public virtual void Die(HitInfo hit){
		isDead = true;
		hit.Target = this;
		// Drops the squad's lock on this enemy, so the allies do not keep attacking the body.
		TargetSystem.DisableObj(this);
		OnUnitDie.Main(hit);

		if(projection != null){
			projection.ClearTargets();
		}
	}

	/// <summary>
	/// Points the fight AI at the given targets and wakes it.
	/// </summary>
	public virtual void SetTargets(List<Transform> ls){
		AIFight fight = GetComponent<AIFight>();
		if(fight != null){
			fight.SetTargets(ls);
			fight.enabled = true;
		}
	}
}
