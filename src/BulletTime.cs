using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slow motion is tracked as keyed time scales: the slowest active key sets Time.timeScale, and
/// normal speed comes back only when the last key is cancelled.
/// </summary>
public class BulletTime
{
    static Dictionary<string, float> Values = new Dictionary<string, float>();

    /// <summary>
    /// Real length of the last frame, untouched by the time scale, so what counts in it keeps its
    /// pace in slow motion and in pause.
    /// </summary>
    public static float NormalTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    /// <summary>
    /// Setting a key again replaces its scale.
    /// </summary>
    public static void SetValue(string key, float timeScale)
    {
        Values[key] = timeScale;
        Apply();
    }

    public static void Cancel(string key)
    {
        Values.Remove(key);
        Apply();
    }

    public static void CancelAll()
    {
        Values.Clear();
        Apply();
    }

    static void Apply()
    {
        float scale = Values.Count > 0 ? float.MaxValue : 1;
        foreach (float v in Values.Values)
        {
            scale = Mathf.Min(scale, v);
        }
        Time.timeScale = scale;
    }
}
