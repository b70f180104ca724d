/*
 * Pulses an Image's alpha on unscaled time, swinging between the starting alpha and that alpha
 * reduced by the waveScale share, e.g. 1 to 0.9 with the defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WaveColor : MonoBehaviour {

    Image img;
    Color initColor;
    public float waveSpeed = 2;
    public float waveScale = 0.1f;
	// Use this for initialization
	void Start () {
        img = GetComponent<Image>();
        initColor = img.color;
    }
	
	// Update is called once per frame
	void Update () {
        float wave = Mathf.Sin(Time.unscaledTime * waveSpeed * Mathf.PI);
        wave = (wave + 1) / 2 * waveScale;

        
        Color c = initColor;
        c.a = initColor.a - c.a * wave;
        img.color = c;
    }
}
