/*
 * Moves a projectile by summing the displacements of a list of DynamicBehavior steps each frame;
 * Start registers a built-in target, force and gravity, and Move and AddForce feed more. Update
 * applies the sum through DoMove, which keeps the projectile above Gravity.Ground. It then drops
 * ended steps, runs collision, counts lifetime and updates facing and fade. Lifecycle hooks go out
 * by SendMessage (OnProjectionStart, Sound_Move, OnProjectionDie), so sibling components can react
 * without holding references.
 */
using UnityEngine;
using System.Collections.Generic;

public class Projection : MonoBehaviour
{
    public bool FaceLeft;
    public bool FaceAngle;
    public float LifeTime;
    float LifeTimeCount;
    public float FadeOut;
    float initAlpha;
    SpriteRenderer sprite;
    public bool OnGround;
    /// <summary>
    /// When the lifetime ends, true destroys the whole object, while false removes only this
    /// component.
    /// </summary>
    public bool LifeTimeDestroyGameObject = true;

    public ProjectionCollision MyCollision = new ProjectionCollision();
    List<DynamicBehavior> DynamicEvent = new List<DynamicBehavior>();

    private DynamicTarget Target = new DynamicTarget();
    public DynamicForce Force = new DynamicForce();
    public DynamicGravity Gravity = new DynamicGravity();
    public bool GroundClearForce = true;

    /// <summary>
    /// Scratch list, so ended steps are removed after the loop.
    /// </summary>
    List<DynamicBehavior> del = new List<DynamicBehavior>();

    public void Move(Vector3 target, float jump, float time)
    {
        Move(target, jump, time, false);
    }

    /// <summary>
    /// Reuses the single Target step; doface first turns the sprite toward the goal.
    /// </summary>
    public void Move(Vector3 target, float jump, float time, bool doface)
    {
        if (doface)
        {
            DoFace(target - transform.position);
        }
        Target.SetTransform(transform);
        Target.Move(target, jump, time);    //移動
        SendMessage("Sound_Move", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Adds a separate timed force step alongside the built-in Force.
    /// </summary>
    public void AddForce(Vector3 force, float speed, float resistance, float time)
    {
        DynamicForce tmp = new DynamicForce(force, speed, resistance);
        tmp.LifeTime = time;
        AddDynamic(tmp);
    }

    /// <summary>
    /// Removes every step whose exact type is DynamicTarget; subclasses do not match the GetType
    /// comparison.
    /// </summary>
    public void ClearTargets()
    {
        del.Clear();
        for (int i = 0; i < DynamicEvent.Count; i++)
        {
            DynamicBehavior dyn = DynamicEvent[i];
            if (dyn.GetType() == typeof(DynamicTarget))
            {
                del.Add(dyn);
            }
        }
        for (int i = 0; i < del.Count; i++)
        {
            DynamicEvent.Remove(del[i]);
        }
    }

    /// <summary>
    /// FaceLeft means the unflipped art faces left, so moving right with FaceLeft set makes scale.x
    /// negative; a diff with x of 0 leaves the scale alone.
    /// </summary>
    public void DoFace(Vector3 diff)
    {
        Vector3 scale = transform.localScale;
        scale.x = Mathf.Abs(scale.x);
        if (diff.x > 0)
        {
            if (FaceLeft)
            {
                scale.x *= -1;
            }
            transform.localScale = scale;
        }
        else if (diff.x < 0)
        {
            if (!FaceLeft)
            {
                scale.x *= -1;
            }
            transform.localScale = scale;
        }
    }

    /// <summary>
    /// Reads the flip back: a positive scale with FaceLeft gives left, a negative one gives right,
    /// and a zero scale gives zero.
    /// </summary>
    public Vector3 FaceForward
    {
        get
        {
            if (transform.localScale.x > 0)
            {
                if (FaceLeft)
                {
                    return Vector3.left;
                }
                else
                {
                    return Vector3.right;
                }
            }
            else if (transform.localScale.x < 0)
            {
                if (FaceLeft)
                {
                    return Vector3.right;
                }
                else
                {
                    return Vector3.left;
                }
            }
            return Vector3.zero;
        }
    }

    public void SetDamage(Damage dmg)
    {
        MyCollision.SetDamage(dmg);
    }


    /// <summary>
    /// With FaceAngle set, the sprite starts hidden until DoFaceAngle sees movement and shows it.
    /// </summary>
    void Start()
    {
        AddDynamic(Target);
        AddDynamic(Force);
        AddDynamic(Gravity);
        MyCollision.SetTransform(transform);
        sprite = GetComponentInChildren<SpriteRenderer>();
        if (FaceAngle)
        {
            sprite.enabled = false;
        }
        if (sprite != null)
        {
            initAlpha = sprite.color.a;
        }
        SendMessage("OnProjectionStart", SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        del.Clear();
        Vector3 diff = Vector3.zero;
        for (int i = 0; i < DynamicEvent.Count; i++)
        {
            DynamicBehavior dyn = DynamicEvent[i];
            // An ending step still adds its displacement this frame before it is removed.
            diff += dyn.DoDynamic();
            if (dyn.isEnd)
                del.Add(dyn);
        }

        DoMove(diff);

        for (int i = 0; i < del.Count; i++)
        {
            DynamicEvent.Remove(del[i]);
        }

        if (MyCollision.DoCollision())
        {
        }
        DoLifeTime();

        if (FaceAngle)
        {
            DoFaceAngle(diff);
        }

        FadeOutUpdate();
    }

    /// <summary>
    /// Moving up clears OnGround, and dropping below Gravity.Ground clamps the height and sets it
    /// again.
    /// </summary>
    void DoMove(Vector3 offset)
    {
        if (OnGround && offset.y > 0)
        {
            OnGround = false;
        }

        Vector3 goalPos = transform.position + offset;

        if (goalPos.y < Gravity.Ground)
        {
            goalPos.y = Gravity.Ground;
            if (!OnGround && offset.y < 0)
            {
                OnGround = true;
            }
        }

        transform.position = goalPos;
    }

    /// <summary>
    /// FadeOut is the time at which fading starts, not its length: alpha falls linearly to zero at
    /// LifeTime, e.g. LifeTime 2, FadeOut 1.5 and a count of 1.75 give half the starting alpha.
    /// </summary>
    void FadeOutUpdate()
    {
        if (sprite != null && FadeOut > 0 && LifeTime > 0)
        {
            if (LifeTimeCount >= FadeOut)
            {
                float l = LifeTime - FadeOut;
                float lc = LifeTimeCount - FadeOut;
                Color c = sprite.color;
                c.a = initAlpha * (1 - (lc / l));
                sprite.color = c;
            }
        }
    }

    /// <summary>
    /// LifeTime 0 means no limit. Destroy takes effect at the end of the frame, so the rest of
    /// Update still runs.
    /// </summary>
    void DoLifeTime()
    {
        if (LifeTime == 0)
            return;

        LifeTimeCount += Time.deltaTime;
        if (LifeTimeCount >= LifeTime)
        {
            SendMessage("OnProjectionDie", SendMessageOptions.DontRequireReceiver);
            if (LifeTimeDestroyGameObject)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }
    }

    public void SetTargets(List<Transform> targets)
    {
        MyCollision.SetTargets(targets);
    }

    /// <summary>
    /// Points forward along the motion and turns the resulting x angle into a z roll, e.g. moving
    /// straight right gives x 0 and z 450, which is the same as 90 degrees.
    /// </summary>
    void DoFaceAngle(Vector3 diff)
    {
        if (diff.magnitude == 0)
            return;
        GetComponentInChildren<SpriteRenderer>().enabled = true;
        Vector3 angle = transform.eulerAngles;

        transform.forward = diff.normalized;

        if (diff.x > 0)
        {
            angle.z = 450 - transform.eulerAngles.x;
        }
        else
        {
            angle.z = transform.eulerAngles.x - 90;
        }
        transform.eulerAngles = angle;
    }

    /// <summary>
    /// Binds the step to this transform before it is run.
    /// </summary>
    void AddDynamic(DynamicBehavior dyn)
    {
        dyn.SetTransform(transform);
        DynamicEvent.Add(dyn);
    }
}
