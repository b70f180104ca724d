/*
 * When a note is hit with a nonzero score, fires the assigned attack event; misses do nothing.
 */
using UnityEngine;

/// <summary>
/// 事件觸發音符，進行攻擊事件操作
/// </summary>
public class FallingSymbolAttack : FallingSymbolEvent
{

    public AttackEvent attackEvent;

    public override void OnHit(float score) {
        if (score == 0)
            return;
        attackEvent.DoEvent();
    }

    public override void OnMiss() {
    }
}
