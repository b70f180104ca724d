/*
 * Area hit that fires once when it starts. On Start it hits every target within Range in 2D, then
 * plays its sound. Targets come from the list given by SetTargets or, with useFixedTarget, from
 * all targetable objects of FixedTarget. Update destroys it once LifeTime has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explosion : MonoBehaviour {

	static float ExplosionLayer = -55;

	float LifeTimeCount;
	public bool useFixedTarget = false;
	public TargetType FixedTarget;
	public float LifeTime = 1;
	public float Range = 1;
	List<Transform> Targets = new List<Transform>();
	public Damage damage;
	public Vector2 KonkBack ;
	public float KonkBackTime ;
	public bool isSkill;
	public string PlaySound = string.Empty;

	void Start () {
		if (Targets == null) {
			return;
		}

		if (!useFixedTarget)
		{
			foreach (Transform t in Targets) {
				if (t != null && Vector2.Distance (transform.position, t.position) <= Range) {
					this.Hit (t);
				}
			}
		}
		else
		{
			foreach (var i in TargetableObject.GetTargetableObjects(FixedTarget)) {
				if (Vector2.Distance (transform.position, i.transform.position) <= Range) {
					this.Hit (i.transform);
				}
			}
		}
	
		if (PlaySound != string.Empty) {
			Sound.Play (PlaySound , transform.position);
		}
	}

	void Update () { 
		LifeTimeCount += Time.deltaTime;
		if(LifeTimeCount > LifeTime)Destroy(this.gameObject);
	}

	void Hit(Transform t)
	{
		HitInfo h = new HitInfo (transform, t);
		h.KonkBack = KonkBack;
		h.KonkBackTime = KonkBackTime;
		h.isSkill = isSkill;

		// Without a Damage set, the HitInfo keeps its own zero-range default.
		if (damage != null) {
			h.damage = damage;
		}

		OnUnitGetHit.Main (h);
	}

	public void SetTargets(List<Transform> ts)
	{
		// Targets are copied, so later changes to the caller's list do not reach this explosion.
		Targets.Clear ();
		foreach (Transform t in ts) {
			Targets.Add (t);
		}
	}

	/// <summary>
	/// Called on a template: the copy gets z -55, and its targets and damage are set before its
	/// Start runs, which is when the hits happen.
	/// </summary>
	public void Create(Vector3 pos , List<Transform> targets , Damage dmg )
	{
		pos.z = ExplosionLayer;
		GameObject go = Instantiate (gameObject, pos, transform.rotation); 
		Explosion e = go.GetComponent<Explosion> ();
		e.SetTargets (targets);
		e.SetDamage (dmg);
	}

	public void SetDamage(Damage dmg)
	{
		damage = dmg;
	}

	public static GameObject GetDefault()
	{
		return (GameObject)Resources.Load ("Fy/Explosion/Default");
	}
}
