using UnityEngine;

/// <summary>
/// Lists three target groups: Ally, Enemy and All.
/// </summary>
public enum TargetType {

    Ally,
    Enemy,
    All,

}
