/*
 * Base movement behaviour holding a speed; its Move is empty until a subclass overrides it.
 */
using UnityEngine;

public class AIMove : AIBehaviour
{
    public float MoveSpeed;

    public virtual void Move(Vector3 target, float time)
    {

    }
}
