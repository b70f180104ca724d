/*
 * Starts a falling-symbol round by hiding the mana, skill and info UI. For a group with a skill,
 * it clears the stage title and shows a fresh power bar labelled with the minimum power.
 */
using UnityEngine;

public class OnFallingStart : MonoBehaviour
{
    public static void Main(FallingSymbolRespond Respond)
    {
        ManaSystem.SetActive(false);
        SkillSystem.SetViewable(false);

        AttackEvent SkillEvent = Respond.Group.SkillEvent;

        GameInfo.SetViewable(false);

        if (SkillEvent != null)
        {
            MsgDisplayer.Clear("StageTitle");

            Game.main.SkillPower.Min = 0;
            // The bar spans 0 to the group's length, so each scored symbol fills one step.
            Game.main.SkillPower.Max = Respond.Group.Length;
            Game.main.SkillPower.Clear();
            Game.main.SkillPower.gameObject.SetActive(true);

            // Shows MinPower as a percentage with one decimal: 0.5 shows 50 and 0.1234 shows 12.3.
            float p = Mathf.Round(SkillEvent.MinPower * 1000) / 10f;

            Game.main.SkillPower.GetComponentInChildren<UnityEngine.UI.Text>().text = "Damage x " + p + "%";
        }
    }
}
