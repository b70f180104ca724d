/*
 * Routes a cure hit. A unit gets OnCure, and a team gets Cure plus a cure effect on each living
 * member.
 */
using UnityEngine;

public class OnUnitCure
{
    public static void Main(HitInfo hit)
    {
        Component Target = hit.Target;

        AllyUnit Unit = Target.GetComponent<AllyUnit>();
        if (Unit != null) Unit.OnCure(hit);

        // Both checks run, so an object with both components is cured both ways.
        AllyTeam Team = Target.GetComponent<AllyTeam>();
        if (Team != null)
        {
            Team.Cure(hit);

            foreach (AllyUnit child in Team.Units)
            {
                if (!child.isDead) GameEffect.Attach("Effect_Buff_Cure", child, Vector3.up * 0.5f);
            }
        }
    }
}
