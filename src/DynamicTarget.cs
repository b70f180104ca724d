/*
 * Produces a jump arc toward a point. Move records the offset from the current position. Each
 * frame, Update returns that frame's share of the offset plus a sine-shaped vertical lift, and
 * stops after TargetTime seconds.
 */
using UnityEngine;

[System.Serializable]
 public class DynamicTarget : DynamicBehavior 
{
    float TargetJump = 0f;
    float TargetTime = 0f;
    float _TimeCount = 0f;
    bool TargetisStart = false;
    Vector3 offset = new Vector3();
    float lastJump = 0f;
    float Ycount = 0f;
    public DynamicTarget() { }

    protected override Vector3 Update()
    {
        if (TargetisStart == false) return Vector3.zero;
        float lastTime = _TimeCount;
        _TimeCount += Time.deltaTime;
        // Clamping makes the horizontal shares add up to exactly offset, and lets the equality
        // test below detect the final frame.
        if (_TimeCount > TargetTime) _TimeCount = TargetTime;
        float calctime = _TimeCount / TargetTime;
        Vector3 calc = offset * (_TimeCount - lastTime) / TargetTime;
        // The sine of 0 to π peaks at half time, so with a jump of 2 the lift is highest, at 2
        // units, midway through the move.
        float jumping = Mathf.Sin(calctime * Mathf.PI);
        Ycount += jumping - lastJump;
        calc += TargetJump * (jumping - lastJump) * Vector3.up;
        lastJump = jumping;
        if (_TimeCount==TargetTime)
        {
            calc += Vector3.up * Ycount;
            TargetisStart = false;
        }
        return calc;
    }
    public void Move(Vector3 target, float jump, float time)
    {
        TargetisStart = true;
        _TimeCount = 0f;
        TargetJump = jump;
        TargetTime = time;
        offset = target - transform.position;
        lastJump = 0f;
        Ycount = 0f;
    }
}
