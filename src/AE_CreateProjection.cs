/*
 * Fires a burst of projectiles at nearby enemies. DoEvent starts a coroutine that calls
 * CreateProjection once per shot and waits Delay seconds after each shot, including the last. Each
 * shot aims at a random enemy within Range and can strike any enemy within twice that range. Its
 * damage is the hero's damage scaled by DmgMultiple and the event's DamageScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AE_CreateProjection : AttackEvent {

	public enum AttackEventStart
	{
		Hero, Target, ViewCenter
	}

	public Projection ProjectionObj;
	public float DmgMultiple = 1.0f;

	public float Range = 14;
	public int Count = 1;
	public float MoveTime = 1f;
	public float JumpMax, JumpMin;
	public float ProjectionLifeTimeScale = 1;
	public string SoundCreate = string.Empty;

	public float Delay = 0.1f;
	public bool Keep;
	public bool NoTargetRandomAttack;
	public AttackEventStart StartPosition;
	public Vector2 StartOffset;
	public float RandomRange;

	public override void DoEvent (float DamageScale)
	{
		StartCoroutine (AttackCoroutine (DamageScale));
	}

	IEnumerator AttackCoroutine(float DamageScale)
	{
		// With Keep set, i advances only when a shot reports success.
		for (int i = 0; i < Count;) {
			var cast = CreateProjection(DamageScale);

			if (Delay != 0) {
				for (float t = 0; t < Delay; t += Time.deltaTime) {
					yield return 0;
				}
			}

			if (Keep)
			{
				if (cast){
					i++;
				}
			}
			else
			{
				i++;
			}

		}
	}

	bool CreateProjection(float DamageScale)
	{
		List<TargetableObject> aimEnemies = Game.GetNearEnemys (Range);
		// The hit list comes from twice the aim radius, so with Range 14 the projectile can strike
		// enemies up to 28 away.
		List<TargetableObject> hitEnemies = Game.GetNearEnemys (Range*2);
		List<Transform> hitTargets = new List<Transform> ();
		foreach (var i in hitEnemies) {
			hitTargets.Add (i.transform);
		}

		Vector3 TargetPos;
		TargetableObject target;

		Vector3 startPos = Vector3.zero;

		if (aimEnemies.Count > 0) {
			target = aimEnemies [Random.Range (0, aimEnemies.Count)];
			TargetPos = target.transform.position;
		} else {
			// With no enemy in range, the landing point falls back to 4 units right of the hero.
			target = AllyUnit.Hero;
			TargetPos = target.transform.position+Vector3.right*4;
		}

		if(StartPosition == AttackEventStart.Hero)
		{
			startPos = AllyUnit.Hero.transform.position;
		}
		else if(StartPosition == AttackEventStart.Target)
		{
			startPos = target.transform.position;
		}
		else
		{
			startPos = StageCamera.main.transform.position;
			startPos.y = 2;
		}

		if(SoundCreate != string.Empty){
			Sound.Play (SoundCreate);
		}

		// Start and landing points share a z of -55. The landing point is then shifted along x by
		// up to RandomRange either way and pinned to y 2.
		TargetPos.z = startPos.z = -55; 
		TargetPos += Vector3.left * Random.Range (-1f, 1f) * RandomRange;
		TargetPos.y = 2;
		startPos += (Vector3)StartOffset;

		GameObject obj = Instantiate (ProjectionObj.gameObject, startPos, ProjectionObj.transform.rotation);
		Projection p = obj.GetComponent<Projection> ();
		p.SetTargets (hitTargets);
		p.SetDamage (AllyUnit.Hero.DamegeXDamageScale * DmgMultiple*DamageScale);
		p.Move (TargetPos, Random.Range (JumpMin, JumpMax), MoveTime);
		// Lifetime follows flight time; MoveTime 1 with ProjectionLifeTimeScale 1.5 gives 1.5
		// seconds.
		p.LifeTime = MoveTime * ProjectionLifeTimeScale;
		return true;
	}
}
