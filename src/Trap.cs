/*
 * Base class for traps. Dmg is scaled by TrapSystem and applied by subclasses.
 */
using UnityEngine;

public class Trap : MonoBehaviour {

	public Damage Dmg;
}
