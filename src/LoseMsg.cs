using UnityEngine;

/// <summary>
/// The message shown when every ally is dead.
/// </summary>
public class LoseMsg : MonoBehaviour
{
    public void Display()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
