/*
 * Shows active buff icons and sums the stat bonuses they grant. Add either stacks data onto an
 * existing icon or creates one through the instance stored in Start. It then reports new totals to
 * the game and re-lays out the icons, as BuffEnd and Clear do on removal. Buffs and the totals are
 * static, so Start must run before Add can create icons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuffSystem : MonoBehaviour
{
    static BuffSystem Main;

    public static List<UI_Buff> Buffs = new List<UI_Buff>();

    public GameObject Asset;

    private static Dictionary<string, float> tags = new Dictionary<string, float>();
    /// <summary>
    /// Each read resets the five known tags to zero and re-sums them over all buffs. Other tags are
    /// ignored, and the same dictionary instance is returned every time.
    /// </summary>
    public static Dictionary<string, float> Tags {
        get {
            tags["Dmg"] = 0;
            tags["Def"] = 0;
            tags["Hpr"] = 0;
            tags["DmgF"] = 0;
            tags["DefF"] = 0;

            foreach (var buff in Buffs)
            {
                foreach (var tag in buff.Tags)
                {
                    if (tags.ContainsKey(tag.Key)) tags[tag.Key] += tag.Value;
                }
            }
            return tags;
        }
    }

    void Start()
    {
        Main = this;
    }

    public static void Add(Data_Buff data)
    {
        bool addFinished = false;

        // The first buff whose AttachCount accepts the data absorbs it, so at most one icon
        // changes.
        foreach (var buff in Buffs)
        {
            if (buff.AttachCount(data))
            {
                addFinished = true;
                break;
            }
        }

        if (!addFinished) Main.CreateNewBuff(data);

        OnBuffChange();
        Locate();
    }

    UI_Buff CreateNewBuff(Data_Buff data)
    {
        var obj = Instantiate(Asset.gameObject);
        obj.SetActive(true);
        obj.transform.SetParent(transform);
        obj.transform.localScale = Vector3.one;
        
        RectTransform rt = obj.GetComponent<RectTransform>();
        // Temporary position; Locate, run right after, places every icon.
        rt.anchoredPosition = new Vector2(-10, -10);

        var newBuff = obj.GetComponent<UI_Buff>();
        newBuff.SetBuff(data);
        Buffs.Add(newBuff);

        return newBuff;
    }


    static void OnBuffChange()
    {
        Game.main.OnBuffChange(Tags);
    }

    static void Locate()
    {
        // All icons are spaced by the first icon's width. With 40×40 icons the first sits at
        // (-25,-25) and each next one 45 units further left.
        Vector2 p = Vector2.zero,
            d = Vector2.zero;

        foreach(var buff in Buffs)
        {
            if (p == Vector2.zero)
            {
                p = buff.GetComponent<RectTransform>().sizeDelta * -0.5f;
                p += Vector2.one * -5f;
                d = Vector2.right * (buff.GetComponent<RectTransform>().sizeDelta.x + 5);
            }

            buff.GetComponent<RectTransform>().anchoredPosition = p;
            p -= d;
        }
    }

    public static void Clear()
    {
        // Iterates over a copy because BuffEnd removes from Buffs.
        List<UI_Buff> buffs = new List<UI_Buff>(Buffs);
        foreach (var buff in buffs)
        {
            BuffEnd(buff);
        }
    }

    public static void BuffEnd(UI_Buff rm)
    {
        // Each removal reports new totals and re-lays out the remaining icons.
        Buffs.Remove(rm);
        Destroy(rm.gameObject);
        OnBuffChange();
        Locate();
    }

    void Update()
    {
    }
}
