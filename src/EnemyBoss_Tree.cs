using UnityEngine;

public class EnemyBoss_Tree : EnemyBoss {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only plays the death animation with a 0.1 s crossfade; the base Die is not called.
	/// </summary>
	public override void Die ()
	{
		ani.CrossFade("Dead",0.1f);
		
	}
}
