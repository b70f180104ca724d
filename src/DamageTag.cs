using UnityEngine;

/// <summary>
/// Lists three damage tags: melee, magic and projection, in that order.
/// </summary>
public enum DamageTag {
    melee,
    magic,
    projection
}
