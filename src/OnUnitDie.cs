/*
 * Handles any unit death. It plays the target's die sound if it has one, disables its 2D collider
 * and tells its fight AI. It then hands off to the enemy or ally death handler, depending on which
 * component is present.
 */
using UnityEngine;

public class OnUnitDie
{
    public static void Main(HitInfo hit)
    {
        Component Target = hit.Target;
        // DontRequireReceiver lets targets with no Sound_Die method die without an error.
        Target.SendMessage("Sound_Die", SendMessageOptions.DontRequireReceiver);

        SetCollider(Target);

        SetFightAI(Target);

        // Both checks run, so an object with both components triggers both handlers.
        EnemyUnit enemy = Target.GetComponent<EnemyUnit>();
        if (enemy != null) OnEnemyDie.Main(hit);

        AllyUnit ally = Target.GetComponent<AllyUnit>();
        if (ally != null) OnAllyDie.Main(ally, hit);
    }


    static void SetCollider(Component Target)
    {
        if (Target.GetComponent<Collider2D>() != null)
        {
            Target.GetComponent<Collider2D>().enabled = false;
        }
    }

    static void SetFightAI(Component Target)
    {
        AIFight AI = Target.GetComponent<AIFight>();
        if (AI != null) AI.Die();
    }
}
