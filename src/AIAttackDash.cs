/*
 * Dash attack: faces the target and pushes the unit along the ground toward it. For the dash time
 * it swaps the unit's collision handler for AICollision, which carries this attack's targets and
 * damage, then swaps the old handler back.
 */
using UnityEngine;

public class AIAttackDash : AIAttack {

	public float DashRange = 10;
	public ProjectionCollision AICollision;
	ProjectionCollision initCollision;

	public override void Attack(Vector3 target, float time){
		// Facing uses a point at height 2, while the force uses the unit's own height so the dash
		// stays level.
		target.y = 2;
		Vector3 face = target - transform.position;
		target.y = transform.position.y;
		projection.DoFace(face);
		// With DashRange 10 and time 0.5, the two values are 10/0.5*2 = 40 and 10/0.25*2 = 80.
		projection.AddForce(target-transform.position, DashRange/time*2, (DashRange/time/time)*2, time);
		SetCollision(time);
	}

	void SetCollision(float delayTime){
		AICollision.SetTargets(Targets_Trs);
		AICollision.SetDamage(damage);
		AICollision.SetTransform(transform);
		initCollision = projection.MyCollision;
		projection.MyCollision = AICollision;
		Invoke("ReductionCollision", delayTime);
	}

	void ReductionCollision(){
		projection.MyCollision = initCollision;
	}
}
