/*
 * Applies a hit: plays the target's hurt sound if it has one and attaches a "Hit" effect half a
 * unit above it. It then passes the hit to its fight AI and TargetableObject, when present.
 */
using UnityEngine;

using System.Collections.Generic;

public class OnUnitGetHit
{
    public static List<HitInfo> Hits = new List<HitInfo>();

    public static void Main(HitInfo hit)
    {
        Component Target = hit.Target;

        // DontRequireReceiver makes the hurt sound optional per target.
        Target.SendMessage("Sound_Hurt", SendMessageOptions.DontRequireReceiver);

        Effect(Target.transform);

        AIFight AI = Target.GetComponent<AIFight>();
        // The AI is told of the hit before TargetableObject.OnHit runs.
        if (AI != null) AI.OnHit(hit);

        TargetableObject Targetable = Target.GetComponent<TargetableObject>();
        if (Targetable != null)
        {
            Targetable.OnHit(hit);
        }
    }

    static void Effect(Transform target)
    {
        GameEffect.Attach("Hit", target, Vector3.up * 0.5f);
    }
}
