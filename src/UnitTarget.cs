/*
 * Tapping a unit makes it the current target through TargetSystem unless it is dead, and disabling
 * the object tells TargetSystem to drop it.
 */
using UnityEngine;

public class UnitTarget : TouchableObject {
	public TargetableObject SetTarget;
	
	public override void OnInputDown() {
		if(SetTarget.isDead){ return; }//點選死亡單位，不給目標
		Sound.Play("UiIn");
		TargetSystem.TargetClick(SetTarget);
	}
	
	void OnDisable() {
		TargetSystem.DisableObj(SetTarget);
	}
}
