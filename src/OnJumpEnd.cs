/*
 * Reverses OnJumpStart: UI back on, JumpSystem off, and the Jump-keyed slowdown and darkening
 * cancelled.
 */
using UnityEngine;

public class OnJumpEnd : MonoBehaviour
{
    public static void Main()
    {
        ManaSystem.SetActive(true);
        SkillSystem.SetViewable(true);

        JumpSystem.SetActive(false);

        GameInfo.SetViewable(true);

        BulletTime.Cancel("Jump");
        StageLighting.CancleDark("Jump");
    }
}
