/*
 * Restores the mana, skill and info UI after a falling-symbol round. If the group has a skill, it
 * fires that skill with power set by the score.
 */
using UnityEngine;


public class OnFallingEnd
{
    public static void Main(FallingSymbolRespond Respond)
    {
        ManaSystem.SetActive(true);
        SkillSystem.SetViewable(true);

        AttackEvent SkillEvent = Respond.Group.SkillEvent;

        
        GameInfo.SetViewable(true);

        if (SkillEvent != null)
        {
            Game.main.SkillPower.gameObject.SetActive(false);

            // Score over group length gives the fraction: 3 of 4 with powers 0.5 to 1.5 fires at
            // 1.25.
            float Precent = Respond.Score / Respond.Group.Length;

            float power = Mathf.Lerp(SkillEvent.MinPower, SkillEvent.MaxPower, Precent);

            SkillEvent.DoEvent(power);
        }
    }
}
