/*
 * Changes every listed value bar when a note resolves. A hit adds score times Multiple. A
 * non-positive score or a miss can instead set the bars to zero when the matching flag is on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 事件觸發音符，進行數值條的增減
/// </summary>
public class FallingSymbolValueCtrl : FallingSymbolEvent
{

    public List<UIValueBar> ValueBar;
    public float Multiple = 1;
    public bool isMissZeroed;
    public bool isBadZeroed;

    public override void OnHit(float score) {
        // With isBadZeroed off, a score of 0 still reaches AddValue and adds nothing.
        if (score <= 0 && isBadZeroed)
        {
            SetValue(0);
        }
        else
        {
            AddValue(score * Multiple);
        }
    }

    public override void OnMiss() {
        if (isMissZeroed)
            SetValue(0);
    }

    void SetValue(float val) {
        foreach(var v in ValueBar) {
            v.Value = val;
        }
    }

    void AddValue(float val) {
        foreach(var v in ValueBar) {
            v.Value += val;
        }
    }
}
