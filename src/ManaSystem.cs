/*
 * Keeps the player's mana as a static fraction from 0 to 1 and draws it as a bar through one
 * instance, Main, set in Start. Init empties the pool and starts regeneration. Update adds
 * (PlayerValue.MPr + Recovery) per second unless FreezeTime is counting down, then clamps the
 * value and eases the bar. Cost spends from the fraction and flashes the bar green or red, and the
 * colour then eases back to ManaColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaSystem : MonoBehaviour
{
    static ManaSystem Main = null;
    public float Min;
    public float Max;
    /// <summary>
    /// Maps the fraction onto Min..Max and back, e.g. Min 0 and Max 100 turn 0.3 into 30, and
    /// setting 45 stores 0.45; RecoveryMana adds in these units.
    /// </summary>
    public float Value
    {
        get
        {
            Mana = Mathf.Clamp(Mana, 0, 1f);
            return Mathf.Lerp(Min, Max, Mana);
        }
        set
        {
            Mana = (value - Min) / (Max - Min);
            Mana = Mathf.Clamp(Mana, 0f, 1f);
        }
    }
    public static float Mana;
    public Color ManaColor = Color.blue;
    public float Recovery = 0.05f;

    public bool isEmptyHidden;
    public float FreezeTime;
    bool isPlay;
    Image image;

    void Start()
    {
        Main = this;
        image = Fill.GetComponent<Image>();
    }

    /// <summary>
    /// Compares the raw 0-to-1 fraction, e.g. 0.4 with Cost 0.25 leaves 0.15 and returns true.
    /// </summary>
    public static bool Cost(float Cost)
    {
        if (Mana >= Cost)
        {
            Main.image.color = Color.green;
            Mana -= Cost;
            return true;
        }
        else
        {
            Main.image.color = Color.red;
            Sound.Play("NoMana");
            return false;
        }
    }

    public static void SetActive(bool val)
    {
        Main.gameObject.SetActive(val);
    }

    public static void RecoveryMana(float recovery)
    {
        Main.image.color = Color.green;
        Main.Value += recovery;
    }

    public static void Init()
    {
        Mana = 0;
        Main.Fill.offsetMax = Vector2.right * Main.FillField.rect.width;
        Main.isPlay = true;

        Main.ManaDisplayUpdate(false);
    }

    public static void Stop()
    {
        Main.isPlay = false;
    }

    void Update()
    {
        if (!isPlay)
            return;

        if (FreezeTime <= 0)
        {
            float recoveryValue = PlayerValue.MPr + Recovery;
            Mana += recoveryValue * Time.deltaTime;
        }
        else
        {
            FreezeTime = Mathf.Max(FreezeTime - Time.deltaTime, 0);
        }

        Mana = Mathf.Clamp(Mana, 0, 1);
        ManaDisplayUpdate(true);
        EmptyHidden();
    }

    public RectTransform Fill;
    public RectTransform FillField;
    void ManaDisplayUpdate(bool isLerp)
    {
        // The fill's right edge moves left by the empty share of the width, e.g. width 200 and
        // Mana 0.25 give -150; lerping by 0.1 per frame eases it there.
        Vector2 goal = Vector2.right * -(FillField.rect.width - FillField.rect.width * Mana);
        image.color = Color.Lerp(image.color, ManaColor, Time.deltaTime);
        if (isLerp)
        {
            goal = Vector2.Lerp(Fill.offsetMax, goal, 0.1f);
        }
        Fill.offsetMax = goal;
    }

    void EmptyHidden()
    {
        if (!isEmptyHidden)
            return;
        // Children are hidden only when mana is exactly zero.
        bool isShow = !(Mana == 0);
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(isShow);
        }
    }
}
