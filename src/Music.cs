using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Background music by clip name. Play and Stop only record what should be heard, so they work
/// before the instance has started; the instance fades the playing clip out over the given time
/// (in BulletTime.NormalTime) and then starts the asked one at full volume.
/// </summary>
public class Music : MonoBehaviour
{
    static public float Volume = 1;

    /// <summary>
    /// The music last asked for, null after Stop. Asking again for it does not restart it.
    /// </summary>
    public static string CurrentMusicName { get; private set; }
    static float FadeTime;
    static bool isLoop = true;

    public List<AudioClip> Clips = new List<AudioClip>();
    AudioSource source;
    string playing;
    float level = 1;

    void Awake()
    {
        source = gameObject.AddComponent<AudioSource>();
    }

    public static void Play(string name, float fade)
    {
        Play(name, fade, true);
    }

    public static void Play(string name, float fade, bool loop)
    {
        CurrentMusicName = name;
        FadeTime = fade;
        isLoop = loop;
    }

    public static void Stop(float fadeTime)
    {
        CurrentMusicName = null;
        FadeTime = fadeTime;
    }

    void Update()
    {
        if (playing == CurrentMusicName)
        {
            level = 1;
        }
        else
        {
            level -= FadeTime > 0 ? BulletTime.NormalTime / FadeTime : 1;
            if (level <= 0)
            {
                playing = CurrentMusicName;
                source.Stop();
                source.clip = Clips.Find(c => c.name == playing);
                source.loop = isLoop;
                // After Stop no clip is found, and a source without a clip plays nothing.
                source.Play();
                level = 1;
            }
        }
        source.volume = Volume * level;
    }
}
