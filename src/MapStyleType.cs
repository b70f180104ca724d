using UnityEngine;

/// <summary>
/// Four map styles, the last of which is named Custom.
/// </summary>
public enum MapStyleType {
    Plain,
    Basin,
    Cave,
    Custom
}
