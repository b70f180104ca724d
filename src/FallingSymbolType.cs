using UnityEngine;

/// <summary>
/// Four kinds of falling symbol: single, link head, link tail and long.
/// </summary>
public enum FallingSymbolType {
    Single,
    LinkHead,
    LinkTail,
    Long
}
