/*
 * Updates the skill power bar when a falling symbol is hit; misses do nothing.
 */
using UnityEngine;

public class OnSymbolHit : MonoBehaviour
{
    public static void Main(bool isHit)
    {
        if(isHit)
        {//技能命中
            FallingSymbolRespond Respond = FallingSystem.GroupRespond;
            // With no current GroupRespond, a hit changes nothing.
            if (Respond != null)
            {
                OnGroupDown(Respond);
            }
        }
    }

    static void OnGroupDown(FallingSymbolRespond Respond)
    {
        UIValueBar bar = Game.main.SkillPower;
        AttackEvent SkillEvent = Respond.Group.SkillEvent;

        if (SkillEvent != null)
        {
            bar.Value = Respond.Score;

            // Power is read from the bar's Slider after its Value is set. Slider 0.5 with powers
            // 0.5 and 1.5 shows "Damage x 100%".
            float p = Mathf.Lerp(SkillEvent.MinPower, SkillEvent.MaxPower, bar.Slider);
            p = Mathf.Round(p * 1000) / 10f;

            Game.main.SkillPower.Value = Respond.Score;

            Game.main.SkillPower.GetComponentInChildren<UnityEngine.UI.Text>().text = "Damage x " + p + "%";
        }
    }

    public static void Reset()
    {
        
    }
}
