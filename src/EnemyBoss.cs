using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stage boss. Its full death (OnUnitDie, Die, OnBossDie, its chest shown) runs in
/// Die(HitInfo), so subclasses that override only Die() still die completely.
/// </summary>
public class EnemyBoss : EnemyUnit {

	/// <summary>
	/// The boss chest, an inactive child shown when the boss dies; opening it brings the win menu.
	/// </summary>
	public Chest Chest;

	protected Animator ani{
		get{return GetComponentInChildren<Animator>(true);}
	}

	/// <summary>
	/// The boss is found when its team is pulled into the fight.
	/// </summary>
	public override void SetTargets(List<Transform> ls){
		base.SetTargets(ls);
		OnBossFind.Main(this);
	}

	public override void Die(HitInfo hit){
		base.Die(hit);
		Die();
		OnBossDie.Main(this);
		if(Chest != null){
			Chest.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Plays the death animation.
	/// </summary>
	public virtual void Die(){
		ani.CrossFade("Dead",0.1f);
	}
}
