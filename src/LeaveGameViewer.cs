/*
 * When shown, turns off street touches and plays a sound. The leave button saves data, then quits.
 */
using UnityEngine;

public class LeaveGameViewer : UI_View
{
    public void OnEnable() {
        Street.SetTouchable(false);
        Sound.Play("UiIn");
    }

    public void Btn_LeaveGame() {
        MainData.Save();
        Application.Quit();
    }
}
