/*
 * Base for timed motion effects. After SetTransform, each DoDynamic call advances a clock and
 * waits StartTime seconds. It then returns the subclass's Update vector each frame until LifeTime
 * runs out, and zero at all other times.
 */
using UnityEngine;

public class DynamicBehavior
{ 
    protected Transform transform;
    public float StartTime = 0f;
    public float LifeTime = 0f;
    float TimeCount =0f;
    bool _isStart = false;
    bool _isEnd = false;
    public DynamicBehavior()
    {
    }
    public bool isEnd
    { get { return _isEnd; } }
    public bool isStart
    { get { return _isStart; } }
    public void SetTransform(Transform trs)
    {
        transform = trs;
    }
    public Vector3 DoDynamic()
    {
        Vector3 calc = Vector3.zero;
        // Without a transform the clock does not advance at all.
        if (transform == null)
        {
            return calc;
        }
        if(_isEnd)
        {
            return calc;
        }
        TimeCount += Time.deltaTime;


        if (!_isStart)
        {
            if (TimeCount > StartTime)
            {
                _isStart = true;
                // The overshoot is kept, so with StartTime 1 and a clock of 1.02 the active phase
                // begins at 0.02.
                TimeCount -= StartTime;
            }
        }
        else
        {
            // A LifeTime of 0 means the effect never ends.
            if (TimeCount > LifeTime && LifeTime != 0f)
            {
                _isEnd = true;
            }
            else
            {
                calc = Update();
            }
        }
        return calc;
    }
    protected virtual Vector3 Update()
    { return Vector3.zero; }
}
