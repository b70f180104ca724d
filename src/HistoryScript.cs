/*
 * Shows a scrollable log of past story lines. Init resets the row counter NowTextH, joins the
 * entries with a blank line between them, and counts rows as it goes: one per newline plus one per
 * 21 characters of wrapping. SetPosition then sizes the text box from that count and, a frame
 * later, sets the scrollbar value to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HistoryScript : MonoBehaviour
{
    public Text Content;
    public GameObject Scrollbar;
    public int NowTextH;
    int MaxConLen = 21;

    public void Init(List<string> InCon)
    {
        NowTextH = 0;
        Content.text = string.Empty;
        Scrollbar.SetActive(true);
        SetContent(InCon);
    }

    void SetContent(List<string> InCon)
    {
        int Num = 0;
        string Temp = string.Empty;
        // An empty list hides the scrollbar and leaves the text empty.
        if (InCon.Count == 0)
        {
            Scrollbar.SetActive(false);
            return;
        }
        foreach (var Con in InCon)
        {
            //只有最後一行不需要換行
            if (Num >= InCon.Count - 1)
            {
                Temp += AddEnter(ConfirmConLen(Con));
            }
            else
            {
                // Other entries get two newlines, leaving a blank line, and each newline adds a
                // row.
                Temp += AddEnter(AddEnter(ConfirmConLen(Con)));
            }
            Num++;
        }
        Content.text = Temp;
        StartCoroutine(SetPosition());
    }

    IEnumerator SetPosition()
    {
        // Under 10 rows the box keeps its size; otherwise its height is (rows + 2) × fontSize, so
        // 12 rows at size 30 give 420.
        if (NowTextH < 10)
        {
            Scrollbar.SetActive(false);
        }
        else
        {
            Scrollbar.SetActive(true);
            RectTransform FaRT = Content.transform.gameObject.GetComponent<RectTransform>();
            FaRT.sizeDelta = new Vector2(FaRT.sizeDelta.x, (NowTextH + 2)*(Content.fontSize));
        }
        yield return null;
        // Set one frame after the resize above.
        Scrollbar.GetComponent<Scrollbar>().value = 0;
    }

    // 確認字串長度(回傳對應字串，並從外部扣除)
    string ConfirmConLen(string InCon)
    {
        int sumNum = 0;
        // Counts wrapped rows only and returns the text unchanged; 45 characters add a row at
        // index 21 and at 42, while exactly 21 characters add none.
        for (int i = 0; i <= InCon.Length - 1;)
        {
            if (sumNum >= MaxConLen)
            {
                NowTextH++;
                sumNum = 0;
            }
            sumNum++;
            i++;
        }
        return InCon;
    }

    string AddEnter(string InCon)
    {
        string s = InCon + "\n";
        NowTextH++;
        return s;
    }

    string ChangePunctuation(string InCon)
    {
        string Temp = InCon;
        if (Temp == ".")
        {
            Temp = "‧";
        }
        return Temp;
    }
}
