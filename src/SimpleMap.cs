/*
 * Once the game starts, each frame places the icon along the bar at the focus x divided by the
 * game length.
 */
using UnityEngine;

public class SimpleMap : MonoBehaviour {

    public RectTransform bar;
    public RectTransform icon;

    void Update() {

        if (Game.isGameStart) {
            float round = Game.main.Focus.x / Game.main.GameLength;

            icon.anchoredPosition
                = new Vector2(bar.rect.width * round, 0);
        }

    }

}
