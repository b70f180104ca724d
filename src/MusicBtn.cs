/*
 * Toggles all audio between silent and full. If Sound.Volume is above zero, Music, Sound and
 * SoundChick go to 0, otherwise to 1. The icon shows On or Off from Sound.Volume, and is refreshed
 * on enable and after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicBtn: MonoBehaviour
{
    public Image icon;
    public Sprite On;
    public Sprite Off;

    public void BtnSetVolume()
    {
        if (Sound.Volume > 0)
        {
            Music.Volume = 0;
            Sound.Volume = 0;
            SoundChick.Volume = 0;
        }
        else
        {
            Music.Volume = 1;
            Sound.Volume = 1;
            SoundChick.Volume = 1;
        }
        DisplayBtn();
    }
    void OnEnable()
    {
        DisplayBtn();
    }
    void DisplayBtn()
    {
        if (Sound.Volume > 0)
        {
            icon.sprite = On;
        }
        else
        {
            icon.sprite = Off;
        }
    }
}
