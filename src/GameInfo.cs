using UnityEngine;

/// <summary>
/// The in-game info HUD, hidden during a jump and the falling-symbol game.
/// </summary>
public class GameInfo : MonoBehaviour
{
    static GameInfo Main;
    void Start()
    {
        Main = this;
    }

    public static void SetViewable(bool viewable)
    {
        Main.gameObject.SetActive(viewable);
    }
}
