/*
 * Enters the jump phase. It hides the UI, enables JumpSystem, clears the stage title, and applies
 * a 0.1 time scale and darkening, both keyed "Jump" so OnJumpEnd can cancel them.
 */
using UnityEngine;

public class OnJumpStart
{
    static float SlowTimeScale = 0.1f;

    public static void Main()
    {
        ManaSystem.SetActive(false);
        SkillSystem.SetViewable(false);

        JumpSystem.SetActive(true);

        MsgDisplayer.Clear("StageTitle");

        GameInfo.SetViewable(false);

        BulletTime.SetValue("Jump", SlowTimeScale);
        StageLighting.SetDark("Jump");
    }
}
