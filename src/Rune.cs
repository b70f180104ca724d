/*
 * A collectable pickup that rises to a point above its spawn and circles there while growing to
 * Scale. After 10 seconds of life it fades and is removed through RuneSystem. Hovering over it
 * once it is ready charges mana, and on success applies its buffs and announces the pickup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rune : TouchableObject
{
    public List<Data_Buff> AddBuffs = new List<Data_Buff>();
    Vector3 StartPos;
    public GameObject ClickEffect;
    public GameObject UnitBuffEffect;
    float StartTime = 0;
    SpriteRenderer sprite;
    float life = 10f;
    bool isGetable = false;
    public string clickMsg = string.Empty;
    public float Cost = 0.3f;
    public float Scale = 1f;
    Vector3 Target = new Vector3();
    void Start()
    {
        // The target lies 30 to 60 percent of the screen height higher and up to 2 units to either
        // side, with its height held between 3 and 6.5.
        Vector3 targetPos = Vector3.up * (ViewInfo.ScreenWorldSize.y * UnityEngine.Random.Range(0.3f, 0.6f));
        targetPos += Vector3.left * Random.Range(-2f, 2f);
        Target = transform.position + targetPos;
        Target.y = Mathf.Clamp(Target.y, 3, 6.5f);
        transform.localScale = Vector3.zero;
        StartTime = Time.time;
        sprite = GetComponent<SpriteRenderer>();
        // Input is ignored for the first 0.75 s, while the rune grows in from zero scale.
        Invoke("OpenGetable", 0.75f);
    }
    float r = 0.2f;
    void Update()
    {
        // The angle advances 180 degrees per second, giving one full circle of radius 0.8 every 2
        // seconds; lerping by deltaTime makes the rune ease toward this moving point.
        float calcRad = toRadian(((Time.time + StartTime) * 360f) * 0.5f);
        Vector3 calcPos = new Vector3(r * Mathf.Cos(calcRad), r * Mathf.Sin(calcRad), 0f) *4f;
        transform.position = Vector3.Lerp(transform.position, Target + calcPos, Time.deltaTime );

        RuneState();
    }
    void OpenGetable()
    {
        isGetable = true;
    }
    void RuneState()
    {
        life = Mathf.Max(0, life - Time.deltaTime);
        if (life <= 5f)
        {
            Color c = sprite.color;
            // Alpha swings between 0 and 1 once per second during the last 5 seconds.
            c.a = (Mathf.Sin(Mathf.PI * Time.time * 2)+1f)/2f;
            sprite.color = c;
        }
        if (life <= 1f)
        {
            // Shrinks linearly to zero over the final second.
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one * Scale, life);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * Scale, Time.deltaTime);
        }

        if (life <= 0f)
        {
            RuneSystem.Remove(this);
        }
    }
    float toRadian(float degree)
    {
        return (degree * Mathf.PI) / 180;
    }
    public override void OnInputOver()
    {
        if (!isGetable)
        {
            return;
        }
        if (ManaSystem.Cost(Cost))
        {
            GameObject effect = GameObject.Instantiate(ClickEffect, transform.position, transform.rotation);
            effect.SetActive(true);
            foreach (Data_Buff buf in AddBuffs)
            {
                BuffSystem.Add(buf);
            }
            OnRuneGet.Main(this);
            RuneSystem.Remove(this);
            Sound.Play("RuneGet");
            DamageDisplay.Display(clickMsg, transform.position, Color.green,true);
        }
    }
}
