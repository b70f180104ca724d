/*
 * Wanders while enabled. At each random interval it either idles, with chance ChanceIdle, or sends
 * each AIMove a point, with an optional random face. The point is near the stronghold if there is
 * one, otherwise within one unit sideways.
 */
using UnityEngine;

public class AIIdle : MonoBehaviour {
	public float ReactionTime = 0.5f;
	public float ChanceIdle = 0.5f;
	public string[] MoveFace;

	void OnEnable () {
		Invoke("Reaction", ReactionTime);
	}

	void Start(){
		
	}

	void Reaction () {
		if(!enabled){ return; }
		// ReactionTime 0.5 gives 0.04 to 0.6 seconds; that one value is used for the face, the
		// move and the next call.
		float timeRandom = ReactionTime * Random.Range(0.08f, 1.2f);
		AIStronghold stronghold = GetComponent<AIStronghold>();
		if(Random.Range(0f,1f) <= ChanceIdle){ Invoke("Reaction", timeRandom); return; }
		foreach(AIMove mover in GetComponents<AIMove>()){
			UnitSkin action = GetComponent<UnitSkin>();
			if(action != null && MoveFace.Length > 0){
				action.SetFace(MoveFace[Random.Range(0, MoveFace.Length)], timeRandom);
			}
			if(stronghold != null){
				mover.Move(stronghold.RandomPosition, timeRandom);
			}else{
				mover.Move(transform.position+Vector3.left*Random.Range(-1f,1f), timeRandom);
			}
		}
		Invoke("Reaction", timeRandom);
	}
	void OnDisable(){
		// Stops the Invoke chain; OnEnable starts it again.
		CancelInvoke();
	}
	void Update () {
		
	}
}
