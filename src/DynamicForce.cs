/*
 * Steps along the direction of Force at ForceSpeed units per second, with the speed falling by
 * ForceResistance each second; Force is normalized, so only its direction counts.
 */
using UnityEngine;

[System.Serializable]
public class DynamicForce : DynamicBehavior
{
    public Vector3 Force;
    public float ForceSpeed;
    public float ForceResistance;
    public bool ForceSpeedNegative = false;
    public DynamicForce()
    { }
    public DynamicForce(Vector3 force,float speed,float resistance)
    {
        Force = force;
        ForceSpeed = speed;
        ForceResistance = resistance;
    }
    protected override Vector3 Update()
    {
        Force = Force.normalized;
        Vector3 calc = Force * ForceSpeed * Time.deltaTime;
        // Speed 10 with resistance 5 reaches 0 after 2 s, covering about 10 units; with
        // ForceSpeedNegative the speed keeps falling and the motion reverses.
        ForceSpeed -= ForceResistance * Time.deltaTime;
        if (!ForceSpeedNegative && ForceSpeed<0f)
        {
            ForceSpeed = 0f;
        }
        return calc;
    }

}
