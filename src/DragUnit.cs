/*
 * Turns a drag on a unit into a slingshot jump for every living ally. The static DragKernel lets
 * only one drag run at a time across all instances. OnInputStay previews the pull through
 * JumpSystem. OnInputUp launches the units, disables them, and schedules JumpEnd to turn them back
 * on after jumpTime. DashEvent can also attach a damaging projection to each unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragUnit : TouchableObject {


	static AllyTeam team;
	static DragUnit DragKernel;
	static Vector2 StartPos;

	public Projection DashDamage;
	float jumpTime = 0.8f;

	void Start(){
		
	}

	public override void OnInputDown ()
	{
		// A second finger on another DragUnit is ignored until the first drag is released.
		if(DragKernel != null){
			return;
		}
		DragKernel = this;
		StartPos = touchPosition;
		
	}
	public override void OnInputUp ()
	{
		if(DragKernel != this){
			return;
		}
		DragKernel = null;
		
		Vector2 force = GetForce(touchPosition);
		// Releases under 0.2 of full pull cancel the jump. That is a drag shorter than about 4% of
		// the screen.
		if(force.magnitude < 0.2f){
			return;
		}

		Sound.Play("JumpFly");

		DashEvent();

		foreach(AllyTeam t in Allys.Teams){
			foreach(AllyUnit unit in t.Units){
				if(unit.isDead){
					continue;
				}
				if(Game.isFighting){
					unit.GetComponent<AIFight>().enabled = false;
				}

				unit.enabled = false;
                // Speed and acceleration both scale with pull strength. At full pull the values
                // are 30 / 0.8 = 37.5 and 30 / 0.64 = 46.875.
                float moveScale = force.magnitude * 30f;
				unit.GetComponent<Projection>().AddForce(force,moveScale / jumpTime,
					moveScale/jumpTime/jumpTime,
					jumpTime);
			}
		}
		Invoke("JumpEnd",jumpTime);

		// Raised right after launch, not when JumpEnd runs.
		OnJumpEnd.Main();	
	}

	void DashEvent(){
		// A dash value of 0 or less means the hero has no dash damage.
		float dash = MainData.Hero.GetDash();
		if(dash <= 0){
			return;
		}
		List<Transform> target = new List<Transform>();
		foreach(TargetableObject enemy in Game.GetNearEnemys(16)){
			target.Add(enemy.transform);
		}
		// Copies the DashDamage projection onto each unit in Allys.Units, dead ones included. Each
		// copy aims at the enemies found within range 16.
		foreach(AllyUnit unit in Allys.Units){
			Projection p = ComponentUtility.CopyComponent(DashDamage,unit.gameObject);
			p.SetTargets(target);
			p.SetDamage(unit.DamegeXDamageScale * dash);
		}
	}
	public void JumpEnd(){

		foreach(AllyTeam t in Allys.Teams){
			foreach(AllyUnit unit in t.Units){
				if(unit.isDead){
					continue;
				}
				if(Game.isFighting){
					unit.GetComponent<AIFight>().enabled = true;
				}
				
				unit.enabled = true;
			}
		}
	}

	void OnDestroy(){
		CancelInvoke();
	}
	
	public override void OnInputStay ()
	{
		
		Vector2 force = GetForce(touchPosition);
		JumpSystem.SetForce(force,force.magnitude);
	}

	/// <summary>
	/// Gives the reversed drag as a fraction of the screen, limited to a length of 0.2 and then
	/// divided by 0.2 to map to 0..1. Example: pulling back 10% of the width and 10% of the height
	/// gives (0.1, 0.1), length 0.14, which becomes (0.5, 0.5).
	/// </summary>
	Vector2 GetForce(Vector2 touch){
		Vector2 force = touch - StartPos;
		force.x = force.x / Screen.width;
		force.y = force.y / Screen.height;
		force *= -1;
		if(force.magnitude > 0.2f){
			force = force.normalized * 0.2f;
		}
		force /= 0.2f;
		return force;
	}
}
