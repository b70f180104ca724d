using UnityEngine;

/// <summary>
/// Six paper-doll fitting slots, numbered from zero starting with Head.
/// </summary>
public enum PaperDollFittingType {
    Head = 0,
    Body,
    Weapon,
    Wind,
    Tail,
    Scarf
}
