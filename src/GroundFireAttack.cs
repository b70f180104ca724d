/*
 * Runs a timed damage zone. On start, a coroutine calls HitTargets about every 0.25 seconds for
 * AttackTime seconds. It then turns off particle emission, lets existing particles play for two
 * more seconds, and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class GroundFireAttack: MonoBehaviour
{
	public Damage Dmg;
	public Collider2D hitArea;
	public ParticleSystem particle;

	public TargetType Target;
	public Vector2 KonkBack;
	public float KonkBackTime;

	public bool isAllyAttack = true;

	public float AttackTime = 1;
	
	void Start()
	{
		StartCoroutine(Attack());
	}
	IEnumerator Attack()
	{
		float attackRate = 0;
		for (float i = 0; i < AttackTime; i += Time.deltaTime)
		{
			attackRate += Time.deltaTime;
			// With AttackTime 1 and steady frames this fires about four times. The accumulator
			// resets to zero instead of subtracting 0.25, so any time over 0.25 is dropped.
			if (attackRate >= 0.25f)
			{
				attackRate = 0;
				HitTargets();
			}
			yield return 0;
		}
		particle.enableEmission =false;
		for (float i = 0; i < 2; i += Time.deltaTime)
		{
			
			yield return 0;
		}
		Destroy (gameObject);
	}

		
	void HitTargets()
	{
		foreach (TargetableObject obj in TargetableObject.GetTargetableObjects(Target))
		{
			// A target is hit only when its transform position lies inside hitArea. A target whose
			// body overlaps the area but whose origin is outside is skipped.
			if (hitArea.OverlapPoint(obj.transform.position))
			{
				OnUnitGetHit.Main(new HitInfo(this, obj) { damage = Dmg, KonkBack = KonkBack, KonkBackTime = KonkBackTime });
			}
		}
	}
}
