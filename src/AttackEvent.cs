/*
 * Base for attack events: the parameterless DoEvent forwards a scale of 1, and StopAll halts
 * coroutines on every AttackEvent found in the scene.
 */
using UnityEngine;
public class AttackEvent : MonoBehaviour
{

    public float MinPower = 1;

    public float MaxPower = 2;

    public virtual void DoEvent() { DoEvent(1); }
    public virtual void DoEvent(float DmageScale) { }

    public static void StopAll() {
        foreach (AttackEvent a in FindObjectsOfType<AttackEvent>()) { a.StopAllCoroutines(); }
    }
}
