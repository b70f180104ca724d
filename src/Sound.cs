using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One-shot sound effects by clip name. Each play gets its own object, removed when the clip
/// ends. The clip list is taken in Awake; a name with no clip in the list plays nothing.
/// </summary>
public class Sound : MonoBehaviour
{
    static public float Volume = 1;
    static List<AudioClip> Clips = new List<AudioClip>();
    static AudioListener listener;

    public List<AudioClip> SettingClips = new List<AudioClip>();
    void Awake()
    {
        Clips = SettingClips;
        listener = FindObjectOfType<AudioListener>();
    }

    static public void Play(string name)
    {
        Play(name, Vector3.zero, 0);
    }

    /// <summary>
    /// Needs an AudioListener in the scene. The sound is placed at the listener's depth so only x
    /// and y affect 3D falloff.
    /// </summary>
    static public void Play(string name, Vector3 pos)
    {
        pos.z = listener.transform.position.z;
        Play(name, pos, 1);
    }

    static void Play(string name, Vector3 pos, float spatialBlend)
    {
        if (Volume <= 0)
            return;
        AudioClip clip = Clips.Find(c => c.name == name);
        if (clip == null)
            return;

        var obj = new GameObject("sound");
        obj.transform.position = pos;
        obj.hideFlags = HideFlags.HideInHierarchy;

        AudioSource source = obj.AddComponent<AudioSource>();
        source.volume = Volume;
        source.clip = clip;
        source.spatialBlend = spatialBlend;
        source.minDistance = 1;
        source.maxDistance = 500;
        source.Play();
        Destroy(obj, clip.length);
    }
}
