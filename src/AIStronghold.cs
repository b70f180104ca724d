/*
 * Holds a home point, by default the start position, and a range used to check distance from it
 * and to pick wander points.
 */
using UnityEngine;

public class AIStronghold : AIBehaviour {

	public Vector3 Stronghold;
	public bool SetInitPos = true;
	public float StrongholdRange = 10;

	void Start () {
		if(SetInitPos){ Stronghold = transform.position; }
	}

	public bool CheckOutRange(){
		if(StrongholdDistance <= StrongholdRange){ return false; }
		return true;
	}

	/// <summary>
	/// A 3D distance, so y and z count too.
	/// </summary>
	public float StrongholdDistance{get{ return Vector3.Distance(Stronghold, transform.position); }}
	/// <summary>
	/// StrongholdRange 10 gives a point up to 5 either side along x.
	/// </summary>
	public Vector3 RandomPosition{get{
		float StrongholdHalfRange = StrongholdRange/2;
		return Stronghold + Vector3.left * Random.Range(-StrongholdHalfRange, StrongholdHalfRange);
	}}

}
