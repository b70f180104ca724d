using UnityEngine;

/// <summary>
/// The boss HP bar, hidden when a stage starts and ends. Hidden means inactive, so the first
/// UIValueBar.GetBar lookup of a bar under it must come while it is shown.
/// </summary>
public class UI_BossHp : MonoBehaviour
{
    static UI_BossHp Main;
    void Start()
    {
        Main = this;
    }

    public static void SetViewable(bool viewable)
    {
        Main.gameObject.SetActive(viewable);
    }
}
