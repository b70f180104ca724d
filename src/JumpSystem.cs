/*
 * Shows the jump-aiming UI through one static instance, Main, set in Start. SetActive toggles
 * every child except the root, keeps the Tip hidden once aiming has begun, and starts or hides a
 * five-second countdown. Update ticks the countdown down and calls Cancel at zero, which hides the
 * UI and fires OnJumpEnd. SetForce turns and places the arrow from the drag force.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpSystem : MonoBehaviour
{
    static JumpSystem Main = null;
    public SpriteRenderer ArrowObj;
    public GameObject TipObj;
    public Text TimerText;
    float Timer;
    /// <summary>
    /// Static, so after the first SetForce the Tip stays hidden for every later SetActive in the
    /// session.
    /// </summary>
    static bool isGetTip;

    void Start()
    {
        Main = this;
        SetActive(false);

        Transform[] ls = GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < ls.Length; i++)
        {
            Transform element = ls[i];
            element.gameObject.layer = 0;
        }
    }

    public static void SetActive(bool active)
    {
        Transform[] ls = Main.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < ls.Length; i++)
        {
            Transform element = ls[i];
            if (element == Main.transform)
                continue;

            if (isGetTip && element.name == "Tip")
                continue;

            element.gameObject.SetActive(active);
        }

        SetArrowActive(false);

        if (active)
        {
            Main.TimerText.gameObject.SetActive(true);
            Main.Timer = 5f;
        }
        else
        {
            Main.TimerText.gameObject.SetActive(false);
        }
    }

    public static void Cancel()
    {
        SetActive(false);
        OnJumpEnd.Main();
    }

    public static void SetForce(Vector2 force, float power)
    {
        if (force.magnitude > 0.2f)
            Main.ArrowObj.enabled = true;
        else
            Main.ArrowObj.enabled = false;

        // Vector2.Angle is unsigned (0 to 180), so a downward force is negated, e.g. (1,-1) gives
        // -45.
        float angle = Vector2.Angle(new Vector2(1, 0), force);
        if (force.y < 0)
        {
            angle *= -1;
        }
        Main.ArrowObj.transform.eulerAngles = new Vector3(0, 0, angle);
        // The arrow sits power x 3 units out in the force direction, e.g. power 0.5 places it 1.5
        // units out.
        Main.ArrowObj.transform.localPosition = force.normalized * power * 3;

        Main.TipObj.SetActive(false);
        isGetTip = true;
    }

    public static void SetArrowActive(bool active)
    {
        Main.ArrowObj.enabled = active;
    }

    public void DoJump()
    {
        OnJumpStart.Main();
    }

    void Update()
    {
        if (Timer <= 0 || !TimerText.isActiveAndEnabled)
            return;

        Timer = Mathf.Max(Timer - BulletTime.NormalTime, 0);
        // Shown to one decimal, e.g. 3.46 becomes 3.5s.
        TimerText.text = (Mathf.Round(Timer * 10f) / 10f) + "s";

        if (Timer <= 0)
            Cancel();
    }
}
