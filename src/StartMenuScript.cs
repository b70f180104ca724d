/*
 * Runs the title-screen march, in which a party walks across random stages. Init calls NextStage,
 * which clears the old stage, builds a random map, loads the team, fades in the picture and
 * schedules ForwardEvent. Each ForwardEvent moves the party one step forward and schedules itself
 * again. When the party nears the stage end, it fades out and calls NextStage, and the loop
 * repeats. MoveTo queues one delayed move per living unit, and Update releases these moves. End
 * cancels pending invokes so the loop stops.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StartMenuScript : MonoBehaviour{

    public MapStyle[] StageLs;
    public MapCreater MapSys;
    public StageScene_E SceneScr;
    public Camera MoveCamera;
    public Image Narration;

    Vector3 CamInit;

    public GameObject canvas;

    public Allys allys;
    public GameObject UICamera;

    public float StageLengeh = 70;
    public float ForwardEventTime = 1;
    public float ForwardSpeed = 2;

    public void Init() {
        StageCamera.SetEnable(true);
        NextStage();
        UICamera.SetActive(false);
        Music.Play("MainTitle", 0);
        StageCamera.isTitle = true;
    }

    public void CloseCanvas() {
        canvas.SetActive(false);
    }

    public void End() {
        // This stops any pending ForwardEvent or NextStage, so no new stage is built after the
        // menu closes.
        CancelInvoke();
        DelAll();
        StageCamera.SetEnable(false);
        UICamera.SetActive(true);
        StageCamera.isTitle = false;
    }

    List<UnitForward>forwardCmd = new List<UnitForward>();
    void Update() {

        if (forwardCmd.Count <= 0) {
            return;
        }

        ForwardUpdate();
    }

    void ForwardEvent() {

        // With the default length of 70, the party turns back once its first unit reaches x 66,
        // and the next stage loads after the one-second fade.
        if (allys.First.x >= StageLengeh - 4) {
            ScreenEffect.FadeIn(1);
            Invoke("NextStage", 1);
            return;
        }

        // Each step advances ForwardSpeed times ForwardEventTime, which is 2 units with the
        // defaults.
        var nextPos = allys.First 
            + (Vector3.right * ForwardSpeed * ForwardEventTime);

        nextPos.y = 2;

        MoveTo(nextPos, ForwardEventTime);

        Invoke("ForwardEvent", ForwardEventTime);

    }

    void MoveTo(Vector3 pos, float time) {

        // Moves queued by the previous step that have not fired yet are dropped.
        forwardCmd.Clear();
        pos.z = 0;

        var offset = Vector3.back * 5; //不可太小 敵陣會爆炸
        // Each unit's target shifts by this block plus 0.3 forward, so the first goes to pos +
        // (0,0,-5) and the second to pos + (-0.5,0,-4.7).
        var block = Vector3.left * 0.5f;

        foreach (var team in allys) {
            
            foreach (var unit in team) {

                if (unit.isDead) {
                    continue;
                }

                if (!unit.enabled) {
                    continue;
                }

                // A delay of 20% to 80% of the step time, which is 0.2 to 0.8 s by default,
                // staggers the units but still lets each move start before the next step.
                var nextTime = Random.Range(time * 0.2f, time * 0.8f);
                var nextPos = pos + offset;
                forwardCmd.Add(new UnitForward(unit, nextTime, nextPos));

                offset += block + (Vector3.forward * 0.3f);

            }

        }

    }

    public class UnitForward {
        public AllyUnit unit;
        public float time;
        public Vector3 pos;

        public UnitForward(AllyUnit u, float t, Vector3 p) {
            unit = u;
            time = t;
            pos = p;
        }

        /// <summary>
        /// Each read subtracts this frame's deltaTime and issues the move once time reaches zero.
        /// It must be read only once per frame.
        /// </summary>
        public bool isTimesUp {
            get {
                time -= Time.deltaTime;

                if (time <= 0) {


                    // The unit may have died while waiting, so dead units are skipped but still
                    // count as finished.
                    if (!unit.isDead) {
                        unit.Move(pos, Random.Range(0.15f, 0.55f), 0.35f);
                    }
                    
                    return true;
                }
                else {
                    return false;
                }

            }
        }

    }

    void ForwardUpdate() {
        // Finished commands are removed after the loop, because removing from a List inside
        // foreach throws.
        List<UnitForward> finished = new List<UnitForward>();

        foreach (var uf in forwardCmd) {
            if (uf.isTimesUp) {
                finished.Add(uf);
            }
        }

        foreach (var uf in finished) {
            forwardCmd.Remove(uf);
        }

    }

    void NextStage() {

        DelAll();

        // The upper bound is exclusive, so StageLs needs at least one entry.
        int StageRound = Random.Range(0, StageLs.Length);

        MapStyle md = StageLs[StageRound];

        MapSys.Create(md, StageLengeh);

        allys.LoadTeam();

        StageCamera.BackToInit();

        ScreenEffect.FadeOut(1);

        // The first step starts one second later, matching the one-second fade.
        Invoke("ForwardEvent", 1);
    }

    void DelAll() {
        allys.Clear();
        MapSys.Clear();
    }

}
