using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Boss reward menu: shows the equipment this boss level can drop, found ones in colour and the
/// rest as black shapes, and once the boss chest is opened the buttons to go on or leave.
/// </summary>
public class BossWinMenu : MonoBehaviour
{
    static BossWinMenu Main;

    /// <summary>
    /// Holds the Btn_Next and Btn_Exit buttons.
    /// </summary>
    public GameObject ExitBtn;
    /// <summary>
    /// Equipment past the number of icons is not shown; unused icons are turned off.
    /// </summary>
    public List<Image> EquipIcons;

    /// <summary>
    /// Main is set here, so the menu object must be active when the scene loads.
    /// </summary>
    void Start()
    {
        Main = this;
    }

    /// <summary>
    /// The buttons stay hidden until DisplayExitBtn.
    /// </summary>
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
        ExitBtn.SetActive(false);
        if (active) DisplayEquipInfo();
    }

    /// <summary>
    /// Called by the boss chest after its loot is given, so a dropped item already shows as found.
    /// </summary>
    public static void DisplayExitBtn()
    {
        Main.SetActive(true);
        Main.ExitBtn.SetActive(true);
    }

    void DisplayEquipInfo()
    {
        List<Data_Equip> equips = ItemUnlock.GetEquipInfo(Game.BossLevel);
        for (int i = 0; i < EquipIcons.Count; i++)
        {
            Image icon = EquipIcons[i];
            if (i < equips.Count)
            {
                icon.enabled = true;
                icon.sprite = equips[i].Icon;
                icon.color = equips[i].Unlock ? Color.white : Color.black;
            }
            else icon.enabled = false;
        }
    }

    public void Btn_Next()
    {
        SetActive(false);
        Game.main.NextStageGroup();
    }

    public void Btn_Exit()
    {
        SetActive(false);
        Game.main.ExitGame();
    }
}
