using UnityEngine;

/// <summary>
/// Speech bubbles over world positions, each a clone of the Asset template placed under this
/// object, which lies on the UI canvas with its origin at the bottom left.
/// </summary>
public class GameTalkBubble : MonoBehaviour
{
    static GameTalkBubble Main;
    public GameTalkBubbleSub Asset;
    public Camera cam;

    void Start()
    {
        Main = this;
    }

    /// <summary>
    /// The bubble grows from the world position, seen through cam, to its place on screen.
    /// </summary>
    public static GameTalkBubbleSub Play(string text, Vector3 worldPos)
    {
        GameObject go = Instantiate(Main.Asset.gameObject);
        go.SetActive(true);
        go.transform.SetParent(Main.transform, false);
        GameTalkBubbleSub bubble = go.GetComponent<GameTalkBubbleSub>();
        bubble.Play(text, ViewInfo.WorldToUiView(Main.cam, worldPos));
        return bubble;
    }

    /// <summary>
    /// Removes every bubble at once, without fading. Only active bubbles are found, so the inactive
    /// template stays, and this works before Start.
    /// </summary>
    public static void Clear()
    {
        foreach (GameTalkBubbleSub bubble in FindObjectsOfType<GameTalkBubbleSub>())
        {
            Destroy(bubble.gameObject);
        }
    }
}
