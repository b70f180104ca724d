using UnityEngine;

/// <summary>
/// The squad attacks the clicked target first, until it is released.
/// </summary>
public class TargetSystem
{
    static TargetableObject LockTarget;

    public static void TargetClick(TargetableObject target)
    {
        LockTarget = target;
        Game.main.allys.SetLockTarget(target);
    }

    /// <summary>
    /// Only the locked target is released; disabling any other unit changes nothing.
    /// </summary>
    public static void DisableObj(TargetableObject target)
    {
        if (LockTarget != target)
            return;
        LockTarget = null;
        Game.main.allys.SetLockTarget(null);
    }
}
