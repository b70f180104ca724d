using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One active buff icon. Repeats of the same Data_Buff stack on it, and it ends itself through
/// BuffSystem.BuffEnd once its time runs out.
/// </summary>
public class UI_Buff : MonoBehaviour
{
    public Image Icon;

    Data_Buff data;
    int count;
    float time;
    Dictionary<string, float> tags = new Dictionary<string, float>();

    /// <summary>
    /// The buff's tag with its value times the stack count, e.g. Dmg 0.1 stacked twice gives 0.2.
    /// </summary>
    public Dictionary<string, float> Tags
    {
        get { return tags; }
    }

    public void SetBuff(Data_Buff buff)
    {
        data = buff;
        count = 1;
        time = buff.Time;
        Icon.sprite = buff.Icon;
        SetTags();
    }

    /// <summary>
    /// Only the same Data_Buff stacks here: the count goes up and the time starts over.
    /// </summary>
    public bool AttachCount(Data_Buff buff)
    {
        if (buff != data) return false;
        count += 1;
        time = buff.Time;
        SetTags();
        return true;
    }

    void SetTags()
    {
        tags.Clear();
        tags[data.Tag] = data.Value * count;
    }

    void Update()
    {
        time -= Time.deltaTime;
        if (time <= 0) BuffSystem.BuffEnd(this);
    }
}
