using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Lines of text on screen by channel, each a clone of the Asset template placed beside it.
/// Displaying on a channel replaces its text; Clear removes the line.
/// </summary>
public class MsgDisplayer : MonoBehaviour
{
    static MsgDisplayer Main;
    public Text Asset;
    Dictionary<string, Text> Channels = new Dictionary<string, Text>();

    void Start()
    {
        Main = this;
    }

    /// <summary>
    /// The text takes the template's color.
    /// </summary>
    public static void Display(string channel, string msg)
    {
        Display(channel, msg, Main.Asset.color);
    }

    public static void Display(string channel, string msg, Color color)
    {
        Text text;
        if (!Main.Channels.TryGetValue(channel, out text))
        {
            GameObject go = Instantiate(Main.Asset.gameObject);
            go.name = channel;
            go.SetActive(true);
            go.transform.SetParent(Main.Asset.transform.parent, false);
            text = go.GetComponent<Text>();
            Main.Channels[channel] = text;
        }
        text.text = msg;
        text.color = color;
    }

    /// <summary>
    /// Clearing a channel with nothing on it does nothing.
    /// </summary>
    public static void Clear(string channel)
    {
        Text text;
        if (Main.Channels.TryGetValue(channel, out text))
        {
            Destroy(text.gameObject);
            Main.Channels.Remove(channel);
        }
    }
}
