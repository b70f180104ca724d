/*
 * Jump attack: leaps to a point short of the target by WeaponLength, with a random sideways
 * spread, and turns gravity off for the flight. At the end it restores gravity and, if the unit
 * has come down low enough, spawns an explosion ahead of it that carries this attack's targets and
 * damage. Update samples the per-frame height change, which MakeExplosion turns into a vertical
 * force.
 */
using UnityEngine;

public class AIAttackJump : AIAttack {
	public float JumpHeight = 1.0f;
	public float JumpTimeScale = 0.5f;
	public float RandomRange = 0.5f;
	public float WeaponLength;
	public float HeightOffset;
	public float MinExplosionY = 2.75f;
	public bool AttackGround = true;
	public GameObject ExplosionObj;
	Vector3 ExplosionPosition;

	public override void Attack(Vector3 target, float time){
		Vector3 face = target - transform.position;
		projection.DoFace(face);
		if(AttackGround){ target.y = 2; }
		target -= projection.FaceForward * WeaponLength;
		float randHalf = RandomRange/2;
		// RandomRange 0.5 gives an x offset between -0.25 and 0.25.
		target += Vector3.left * Random.Range(-randHalf, randHalf);
		projection.Move(target, JumpHeight, time*JumpTimeScale);
		gravity = projection.Gravity.Gravity;
		projection.Gravity.Gravity = Vector3.zero;
		// The flight lasts time*JumpTimeScale, for example 0.5*0.5 = 0.25 seconds, and the
		// explosion is timed to its end.
		Invoke("MakeExplosion", time*JumpTimeScale);
	}

	Vector3 gravity;
	void MakeExplosion(){
		projection.Gravity.Gravity = gravity;
		// Gravity is restored before this check, so a disabled unit doesn't stay weightless.
		if(!isActiveAndEnabled){ return; }
		// The last frame's height change divided by BulletTime.NormalTime becomes the vertical
		// force; a rise of 0.1 over 0.02 gives 5.
		projection.Gravity.GraviteForce.y = Ydeff/diffTime;
		// Above MinExplosionY no explosion is made.
		if(transform.position.y <= MinExplosionY){
			ExplosionPosition = transform.position + projection.FaceForward * WeaponLength;
			ExplosionPosition.z = -10;
			ExplosionPosition += Vector3.up * HeightOffset;
			if(ExplosionObj == null){ ExplosionObj = Explosion.GetDefault(); }
			GameObject e = Instantiate(ExplosionObj, ExplosionPosition, ExplosionObj.transform.rotation);
			e.hideFlags = HideFlags.HideInHierarchy;
			Explosion ExpSkill = e.GetComponent<Explosion>();
			if(ExpSkill != null){
				ExpSkill.SetTargets(Targets_Trs);
				ExpSkill.SetDamage(damage);
			}
		};
	}

	float lastY;
	float Ydeff;
	float diffTime;
	void Update(){
		diffTime = BulletTime.NormalTime;
		Ydeff = transform.position.y - lastY;
		lastY = transform.position.y;
	}
}
