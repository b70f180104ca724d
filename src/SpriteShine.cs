/*
 * Pulses the scale between Scale1 and Scale2 once per second. The pulse restarts at Scale2 each
 * time the component is enabled, since sin(π/2) maps to a blend factor of 1.
 */
using UnityEngine;

public class SpriteShine : MonoBehaviour
{
    float starttime;
	SpriteRenderer sprite;

    public Vector3 Scale1 = Vector3.one;
    public Vector3 Scale2 = Vector3.one;

    void Start()
    {
        
    }
    void OnEnable()
    {
        starttime = Time.time;
    }
	// Update is called once per frame
	void Update () 
    {
        float time = (Time.time - starttime) * Mathf.PI * 2;
        transform.localScale = Vector3.Lerp(Scale1, Scale2, (Mathf.Sin(time+Mathf.PI*0.5f)+1)/2);
	}
}
