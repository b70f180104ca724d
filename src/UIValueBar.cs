/*
 * Draws a bar whose fill follows Slider (0–1), while Value maps Min..Max onto Slider. Each frame,
 * Update clamps Slider, eases the fill's right edge toward its target and tints between ColorMin
 * and ColorMax. It can then pulse the color at full and hide the children at empty. NoLerp snaps
 * the fill without easing, and GetBar finds a bar by object name and caches it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIValueBar : MonoBehaviour
{

    public float Min;           //最小值
    public float Max;           //最大值
    public float Slider;        //值的Slider表示法

    public Color ColorMin = Color.white;        //最小值顏色
    public Color ColorMax = Color.white;        //最大值顏色

    public bool isFullEffect;                   //啟動是否有滿值特效
    public Color FullEffect1 = Color.white;     //滿值外框色彩(淺)
    public Color FullEffect2 = Color.white;     //滿值外框色彩(深)

    public bool isEmptyHidden;                  //啟動是否歸零隱藏

    public RectTransform Fill;       //填充的部分
    public RectTransform FillField;  //填充的依歸
    Image image;

    private void Start() {
        image = Fill.GetComponent<Image>();
        NoLerp();
    }

    public void Clear() {
        Slider = 0;
        NoLerp();
    }

    void Update() {
        Vector2 targetPos = Fill.offsetMax;
        Slider = Mathf.Clamp(Slider, 0, 1);
        // The target right offset is minus the unfilled width: a 200-wide field at Slider 0.25
        // targets -150.
        targetPos = Vector2.right * -(FillField.rect.width - FillField.rect.width * Slider);

        image.color = Color.Lerp(ColorMin, ColorMax, Slider);

        // Closes 15% of the remaining gap each frame, so the easing speed depends on frame rate.
        Fill.offsetMax = Vector2.Lerp(Fill.offsetMax, targetPos, 0.15f);

        MaxEffect();

        EmptyHidden();
    }

    void MaxEffect() {
        if (!isFullEffect)
            return;
        if (Slider != 1)
            return;
        // Pulses once per second of Time.time and overrides the tint set earlier in Update.
        Fill.GetComponent<Image>().color = Color.Lerp(FullEffect1, FullEffect2, (Mathf.Sin(Time.time * Mathf.PI * 2) + 1) / 2);
    }

    public void NoLerp() {
        Fill.offsetMax = Vector2.right * -(FillField.rect.width - FillField.rect.width * Slider);
    }

    void EmptyHidden() {
        if (!isEmptyHidden)
            return;
        bool isShow = true;
        if (Slider == 0)
            isShow = false;
        Debug.Log(transform);
        foreach (Transform child in transform)
            child.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 取得數值顯示條
    /// </summary>
    /// <param name="name">物件名稱</param>
    public static UIValueBar GetBar(string name) {
        // Cached names return without a search. Unknown names search all active bars on each call,
        // and only found bars are cached.
        if (BarDic.ContainsKey(name))
            return BarDic[name];
        UIValueBar[] all = FindObjectsOfType<UIValueBar>();
        foreach (var a in all)
            if (a.name == name) {
                BarDic[name] = a;
                return a;
            }
        return null;
    }

    private static Dictionary<string, UIValueBar> BarDic = new Dictionary<string, UIValueBar>();

    public float Value {
        get {
            Slider = Mathf.Clamp(Slider, 0, 1);
            return Mathf.Lerp(Min, Max, Slider);
        }
        set {
            // Min 0, Max 50 and value 20 give Slider 0.4; values outside Min..Max clamp to 0 or 1.
            Slider = (value - Min) / (Max - Min);
            Slider = Mathf.Clamp(Slider, 0, 1);
        }
    }
}
