using UnityEngine;

/// <summary>
/// Two horizontal directions, with right-to-left as zero and left-to-right as one.
/// </summary>
public enum Direction2D {
    RightToLeft = 0,
    LeftToRight = 1,
}
