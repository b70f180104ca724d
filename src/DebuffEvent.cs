/*
 * Holds a Range setting; Start and Update do nothing.
 */
using UnityEngine;

public class DebuffEvent : MonoBehaviour {

	public float Range = 14;

	void Start () {
		
	}

	void Update () {
	
	}
}
