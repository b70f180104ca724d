/*
 * Makes one ally unit a thin front end over its AIFight, Projection, AIMove and Animator
 * components. Incoming hits and cures go to the parent AllyTeam, which owns the HP and later calls
 * Die when the unit's share runs out. Move drives a projected walk that ends the Walk animation on
 * a timer, and SetTargets or ClearTargets turn the fighting AI on or off.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Projection))]
[RequireComponent(typeof(AIFight))]
public class AllyUnit : TargetableObject {

	
	public Damage damege{
		set{
			fight.damage = value;
		}get{
			return fight.damage;
		}
	}

	public float DamageScale{
		set{
			fight.DamageScale = value;
		}get{
			return fight.DamageScale;
		}
	}

	/// <summary>
	/// A new Damage scaled by the current multiplier. DragUnit uses it to size dash damage.
	/// </summary>
	public Damage DamegeXDamageScale{
		get{
			return fight.damage * fight.DamageScale;
		}
	}

	/// <summary>
	/// Set by AllyTeam.SetHero.
	/// </summary>
	public static AllyUnit Hero;


	AIFight fight{
		get{return GetComponent<AIFight>();}
	}

	/// <summary>
	/// Looked up on every access. It only resolves while the unit is parented under a team, as
	/// CreateUnit arranges.
	/// </summary>
	AllyTeam Team{
		get{
			return 	GetComponentInParent<AllyTeam>();
		}
	}




	/// <summary>
	/// Splits one attack cycle into a third for the attack and two thirds for cooldown. Example: 2
	/// hits per second gives a 0.5 s cycle, so 0.167 s of attack and 0.333 s of cooldown, and the
	/// getter returns 1 / 0.5 = 2 again.
	/// </summary>
	public float HitPerSecond{
		set{
			float time = 1f / value;
			float attackTime = time / 3;
			fight.AttackTime = attackTime * 1;
			fight.AttackCDTime = attackTime * 2;
		}get{
			float time = fight.AttackTime + fight.AttackCDTime;			
			return 1f / time;
		}
	}

	public void SetLockTarget(TargetableObject target){
		fight.SetLockTarget(target);
	}
	public float MoveSpeed{
		set{
            AIMove[] mover = GetComponents<AIMove>();
            foreach(AIMove i in mover)
            {
                i.MoveSpeed = value;
            }
		}
	}

	Projection projection{
		get{return GetComponent<Projection>();}
	}
	// Use this for initialization
	void Start () {
		
	}
	Vector3 movePos;
	float MoveJump;
	float MoveTime;
	/// <summary>
	/// Ignored while the component is disabled, which is how DragUnit blocks moves during a jump.
	/// </summary>
	public void Move(Vector3 pos,float jump,float time){

		if(!enabled){
			return;
		}
		movePos = pos;
		MoveJump = jump;
		MoveTime = time;
		DoMove();
	}

	void DoMove(){

		// The move and the walk animation both take 90% of the requested time. The animation flag
		// is cleared by MoveEnd, and a pending MoveEnd is replaced each time a new move starts.
		projection.Move(movePos,MoveJump,MoveTime * 0.9f,true);
		AIStronghold stronghold = GetComponent<AIStronghold>();

        
		GetComponent<Animator>().SetBool("Walk",true);
				
		if(stronghold){
			stronghold.Stronghold = movePos;
		}
		CancelInvoke("MoveEnd");
		Invoke("MoveEnd",MoveTime *0.9f);
	}
	void MoveEnd(){
		GetComponent<Animator>().SetBool("Walk",false);
	}

	/// <summary>
	/// The fighting AI is only switched on when the unit itself is enabled, so a unit in mid-jump
	/// keeps fighting off until JumpEnd.
	/// </summary>
	public void SetTargets(List<Transform> ls){
		fight.SetTargets(ls);
		if(enabled){
			fight.enabled = true;
		}
	}



	public void OnCure(HitInfo hit){

		Team.Cure(hit);
	}

	/// <summary>
	/// Dead units ignore hits. Damage is not applied here; the team subtracts it from the shared
	/// pool and decides which units die.
	/// </summary>
	public override void OnHit (HitInfo hit)
	{
		if(isDead){
			return;
		}

		

		if(Team){
			Team.OnHit(this,hit);
		}
	}


	public void Die(HitInfo hit){

		isDead = true;
		// Stops pending calls such as MoveEnd.
		CancelInvoke();
		hit.Target = this;
		OnUnitDie.Main(hit);
		
		projection.ClearTargets();
	}



	public void ClearTargets(){
		fight.enabled = false;
	}

	void OnDestroy(){
		CancelInvoke();
	}
}
