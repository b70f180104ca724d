using UnityEngine;

public class UI_WaveScale : MonoBehaviour {

    Vector3 initScale;
    public float waveSpeed = 2;
    public float waveSize = 0.05f;

	// Use this for initialization
	void Start () {
        initScale = transform.localScale;
    }
	
	// Update is called once per frame
	void Update () {

        // Scale swings by ±waveSize around the starting scale, e.g. ±5%, with period 2 / waveSpeed
        // seconds in unscaled time.
        transform.localScale = initScale + initScale * Mathf.Sin(Time.unscaledTime * Mathf.PI * waveSpeed) * waveSize;
    }
}
