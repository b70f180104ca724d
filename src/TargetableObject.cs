using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Anything on the field that can be hit: allied units and enemies.
/// </summary>
public class TargetableObject : MonoBehaviour {

	public bool isDead;

	/// <summary>
	/// Called by OnUnitGetHit after the AI has reacted; subclasses take the damage.
	/// </summary>
	public virtual void OnHit(HitInfo hit){
	}

	public static void DisplayDamage(float damage, Vector3 position, Color color){
		DamageDisplay.Display(damage, position, color);
	}

	/// <summary>
	/// A new list of the living targets on the given side: allies, awake enemies, or both.
	/// </summary>
	public static List<TargetableObject> GetTargetableObjects(TargetType type){
		List<TargetableObject> ls = new List<TargetableObject>();
		if(type != TargetType.Enemy){
			foreach(AllyUnit u in Allys.Units){
				if(!u.isDead){
					ls.Add(u);
				}
			}
		}
		if(type != TargetType.Ally){
			ls.AddRange(Enemys.Units);
		}
		return ls;
	}
}
