/*
 * An NPC that shows a random speech bubble. It speaks once on its own when the stage camera first
 * comes within 4.5 units, and again on each touch unless Scene says touch is off.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcTalk :TouchableObject
{
    public List<string> Tips;
    public List<int> TipList;

    GameTalkBubbleSub CurrentPlay;

    public StreetAPI Scene;
    public bool AutoTalk = true;

    void Update()
    {
        if (!AutoTalk)
            return;
        if (Vector2.Distance(StageCamera.main.transform.position, this.transform.position) < 4.5f)
        {
            Play();
            AutoTalk = false;
        }
    }


    /// <summary>
    /// A bubble still showing is faded out first, so a new one does not stack on it. The AIIdle
    /// component is disabled here and nothing turns it back on.
    /// </summary>
    void Play()
    {
        if (CurrentPlay != null)
        {
            CurrentPlay.FadeOut(0.2f);
        }
        Sound.Play("UiIn");

        var skin = GetComponent<UnitSkin>();
        if (skin != null)
        {
            skin.SetAnimationBool("Attack", 1);
        }
        var ai = GetComponent<AIIdle>();
        if (ai!=null)
        {
            GetComponent<AIIdle>().enabled = false;
        }

        // TipList holds text ids for Language.GetText and must not be empty, since Random.Range(0,
        // 0) returns index 0.
        string text = Language.GetText(TipList[Random.Range(0, TipList.Count)]);
        CurrentPlay = GameTalkBubble.Play(text, transform.position + Vector3.up);

    }

    public override void OnInputDown()
    {
        
        if (Scene != null && !Scene.isTouchable)
        {
            return;
        }
            Play();
    }
}
