using UnityEngine;

public class GameSetting
{
    /// <summary>
    /// Ally damage is summed and shown as one number every 0.4 s; when false it is not shown.
    /// </summary>
    public static bool IsYeildDamage = true;

    /// <summary>
    /// Map styles tint the stage light; when false StageLighting.SetColor does nothing.
    /// </summary>
    public static bool stageLight = true;

    /// <summary>
    /// Damage numbers are shown multiplied by this and rounded, so 12.4 shows as "124".
    /// </summary>
    public static float DamageDisplayMultiples = 10;
}
