/*
 * Base for the AI parts, looking up the unit's Projection and UnitSkin on each access.
 */
using UnityEngine;

public class AIBehaviour : MonoBehaviour {
	protected Projection projection {get{ return GetComponent<Projection>(); }}
	protected UnitSkin action {get{ return GetComponent<UnitSkin>(); }}
}
