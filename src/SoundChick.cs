/*
 * Plays random positional clips from SettingClips through the static Play. Play relies on the
 * instance and AudioListener captured in Start, so a SoundChick must have started before any call.
 * Each sound gets its own hidden object, and a coroutine destroys it after the clip's length has
 * passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundChick : MonoBehaviour
{
    static public float Volume = 1;
    static SoundChick Main;
    static AudioListener listener;

    public List<AudioClip> SettingClips;
    void Start()
    {
        Main = this;
        listener = FindObjectOfType<AudioListener>();
    }

    static public void Play(Vector3 pos)
    {
        if (Volume <=0 )
            return;

        // 75% chance to not make a sound
        if (Random.Range(0f, 1f) < 0.75f)
            return;

        // Matching the listener's depth makes distance fall-off depend on x and y only.
        pos.z = listener.transform.position.z;
        var obj = new GameObject("sound");
        obj.transform.position = pos;
        obj.hideFlags = HideFlags.HideInHierarchy;

        AudioSource source = obj.AddComponent<AudioSource>();
        source.volume = Volume;
        source.clip = Main.SettingClips[Random.Range(0, Main.SettingClips.Count)];
        source.spatialBlend = 1;
        source.minDistance = 1;
        source.maxDistance = 500;
        source.Play();

        // Randomize the audio's pitch so that it sounds different every time
        source.pitch = Random.Range(0.9f, 1.1f);
        Main.StartCoroutine(Main.PlayClip(source));
    }
    IEnumerator PlayClip(AudioSource obj)
    {
        yield return AudioLoaded(obj.clip);
        obj.Play();
        // The timer steps by BulletTime.NormalTime, not Time.deltaTime, so the object's lifetime
        // follows that value.
        for (float i = 0; i <= obj.clip.length; i+=BulletTime.NormalTime)
        {
            yield return 0;
        }
        Destroy(obj.gameObject);
    }
    IEnumerator AudioLoaded(AudioClip audio)
    {
        while (audio.loadState != AudioDataLoadState.Loaded)
            yield return 0;
    }
}
