/*
 * Creates a tinted child sprite at start, then each frame places it on the ground line under the
 * object, shifted sideways by height. A Projection component, when present, supplies the ground
 * height in place of the field value.
 */
using UnityEngine;


public class Shadow : MonoBehaviour
{
    public Sprite shadow;

    Transform shadowObj;

    public float ground=2;
    float ShadowLayer = 9;
    public float scale = 1;

    public float LightDirection = -0.2f;

    public Color ShadowColor = new Color(0, 0, 0, 0.1f);
    // Use this for initialization
    void Start ()
    {
        GameObject obj = new GameObject("Shadow");
        shadowObj = obj.transform;
        SpriteRenderer spr = obj.AddComponent<SpriteRenderer>();
        spr.color = ShadowColor;
        spr.sprite = shadow;
        obj.transform.localScale = Vector3.one*scale;
        shadowObj.SetParent(transform);

        var pro = GetComponent<Projection>();
        if (pro != null)
        {
            ground = pro.Gravity.Ground;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 shadowPos = transform.position;
        shadowPos.z = ShadowLayer;
        // Example: y 5, ground 2 and LightDirection -0.2 give an x shift of -0.6. The fixed z of 9
        // keeps the shadow at one depth.
        shadowPos.x += (shadowPos.y - ground) * LightDirection;
        shadowPos.y = ground;
        shadowObj.position = shadowPos;
        
	}
}
