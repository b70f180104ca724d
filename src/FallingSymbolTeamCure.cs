/*
 * When a note is hit with a positive score, sends a cure to each ally team; misses do nothing.
 */
using UnityEngine;

/// <summary>
/// 事件觸發音符，使我方隊伍取得治療
/// </summary>
public class FallingSymbolTeamCure : FallingSymbolEvent
{

    public float Percentage = 0.2f;

    public override void OnHit(float score) {
        if (score > 0)
        {
            foreach (var team in Allys.Teams)
            {
                // The cure scales with the score: Percentage 0.2 and a score of 0.75 give 0.15.
                OnUnitCure.Main(new HitInfo(this.transform, team.transform) { Percentage = Percentage * score });
            }
        }
    }

    public override void OnMiss() {
    }

    private void Update() {

    }
}
