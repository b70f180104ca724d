/*
 * Screen-wide skill strike centred on the camera. The coroutine spawns the effect at the camera's
 * x with y 2 plus Offest, then slows time and darkens the stage for Delay seconds. It then lifts
 * both and deals Comble rounds of damage, CombleDelay seconds apart, to enemies within Range.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AE_FullScreenAttack : AttackEvent {

	public Vector3 Offest;
	public GameObject Effect;

	public bool RemoveGrass;

	public float BaseDamageByHero = 1.0f;

	public float Range = 16;

	public float Delay = 0.1f;

	public float ShakeTime = 1;
	public float ShakePower = 0.05f;
	public Vector2 KonkBack = Vector2.zero;
	public float KonkBackTime = 0.5f;

	public string SoundStart = string.Empty;
	public string SoundHit = string.Empty;

	public int Comble = 1;
	public float CombleDelay = 0.5f;

	public float RangeY = 100;

	public override void DoEvent (float DamageScale)
	{
		StartCoroutine (AttackCoroutine (DamageScale));
	}

	IEnumerator AttackCoroutine(float DamageScale)
	{
		Vector3 StartPos = StageCamera.main.transform.position;
		StartPos.y = 2;

		StartPos += Offest;
		GameEffect.Create (this.Effect.name, StartPos);

		if(this.SoundStart != string.Empty){
			Sound.Play (SoundStart);
		}

		// Bullet time and darkness are keyed by this object's name, and the cancel calls below use
		// the same key.
		BulletTime.SetValue (this.name, 0.25f);
		StageLighting.SetDark (this.name);

		for(float t = 0;t<Delay;t+=Time.deltaTime)
		{
			yield return 0;
		}

		if(this.SoundHit != string.Empty){
			Sound.Play (SoundHit);
		}

		BulletTime.Cancel (this.name);
		StageLighting.CancleDark (this.name);

		if (RemoveGrass) {
			foreach (var i in GameObject.FindObjectsOfType<EnemyGrass>()) {
				// The 2D distance ignores z, so grass within 9 units of the effect centre in x and
				// y is removed.
				if (Vector2.Distance (StartPos, i.transform.position) < 9) {
					i.Kill ();
				}
			}
		}

		for (int h = 0; h < Comble; h++) {
			// The enemy list is fetched again each round, so units that enter or leave Range
			// between rounds are counted accordingly.
			List<TargetableObject> units = Game.GetNearEnemys (Range);
			if(ShakeTime>0)StageCamera.Shake(ShakeTime,ShakePower);
			var dmg = AllyUnit.Hero.DamegeXDamageScale * BaseDamageByHero *DamageScale;
			foreach (TargetableObject unit in units) {
				// Only units whose world y is below RangeY are hit.
				if (unit.transform.position.y < RangeY) {
					OnUnitGetHit.Main (new HitInfo (this, unit) { 
						damage = dmg, 
						KonkBack = KonkBack, 
						isSkill = true, 
						KonkBackTime = KonkBackTime});
				}
			}

			for (float t = 0; t < CombleDelay; t += Time.deltaTime) {
				yield return 0;
			}
		}
	}

	void Update()
	{
	}
}
