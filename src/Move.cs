/*
 * Moves its object once along a sine arc: on Start it records the position, and each frame port
 * goes from 0 to 1 over T seconds, giving x = X·port and height sin(π·port)·Y.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public float port;
    private float JumpTime;
    private Vector3 StartPos;
    private float JumpHeight;
    private float JumpX;
    public float X;
    public float Y;
    public float T;

    // Use this for initialization
    void Start()
    {
        JumpTo(X, Y, T);
    }

    private void JumpTo(float x, float Height, float time)
    {
        StartPos = transform.position;
        JumpTime = time;
        JumpHeight = Height;
        JumpX = x;
    }

    // Update is called once per frame
    private void Update()
    {
        if (JumpTime == 0)
        {
            return;
        }
        // Clamped to 1 so the last frame lands exactly on the start plus (X, 0); setting JumpTime
        // to 0 then stops updates. With T = 0 the object never moves, and with T = 2 it peaks at
        // height Y after 1 s.
        port = Mathf.Min(port + Time.deltaTime/JumpTime, 1);
        float y = Mathf.Sin(Mathf.PI*port)*JumpHeight;
        float x = JumpX*port;
        transform.position = StartPos + new Vector3(x, y, 0);
        if (port >= 1)
        {
            JumpTime = 0;
        }
    }
}
