/*
 * Moves the unit forward in one hop and plays the walk animation for the hop's length.
 */
using UnityEngine;

public class AIMoveJump : AIMove {

    public float JumpHeight = 1;
    public float JumpTimeScale = 0.5f;
    public override void Move(Vector3 target, float time)
    {
        Vector3 Direction = target - transform.position;
        projection.DoFace(Direction);

        // The hop covers MoveSpeed × time × JumpTimeScale along facing: speed 4, time 1 and scale
        // 0.5 move 2 units in 0.5 s.
        projection.Move(transform.position + projection.FaceForward * MoveSpeed * time * JumpTimeScale, JumpHeight, time * JumpTimeScale);

        GetComponent<Animator>().SetBool("Walk", true);
        // Shorter hops make the animator run faster.
        GetComponent<Animator>().speed = 1 / (time * JumpTimeScale);
        Invoke("EndWalk", time * JumpTimeScale);
    }
	
    void EndWalk()
    {
        // The delayed call may fire after the unit was deactivated.
        if(!gameObject.activeInHierarchy) return;
        GetComponent<Animator>().SetBool("Walk", false);
    }
}
