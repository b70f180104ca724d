using UnityEngine;

/// <summary>
/// Base of the screens: shows or hides itself and remembers the screen to go back to. Subclasses
/// keep their own Start, Update, OnEnable and OnDisable, so none is declared here.
/// </summary>
public class UI_View : MonoBehaviour
{
    public StreetAPI Street;
    /// <summary>
    /// The camera that draws this screen's UI layer; also used to hit-test screen points.
    /// </summary>
    public Camera UiLayer;

    UI_View PevView;

    public void Display()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetCameraEnable(bool enable)
    {
        UiLayer.enabled = enable;
    }

    /// <summary>
    /// Shows this screen, then hides back, which BackPev returns to.
    /// </summary>
    public void DisplayAndSetBack(UI_View back)
    {
        PevView = back;
        Display();
        back.Hide();
    }

    /// <summary>
    /// Shows the screen that opened this one, then hides this one.
    /// </summary>
    public void BackPev()
    {
        PevView.Display();
        Hide();
    }
}
