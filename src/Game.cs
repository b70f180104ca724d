/*
 * Drives a side-scrolling stage run from start to exit through one static instance, main, which
 * Start assigns. GameStart prepares a stage and starts ForwardEvent. ForwardEvent is a
 * self-rescheduling Invoke tick that runs every ForwardEventTime seconds: it wakes nearby enemy
 * teams, opens fights, drops fully dead teams, marches the allies and detects the stage end or
 * defeat. A stage change goes through NextStage and then, one second later, DoNextStage, which
 * clears every subsystem and calls GameStart again; ExitGame and DoExitGame tear everything down
 * in the same way. Each frame, Update polls the pending staggered ally moves and pulls units back
 * inside the camera view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Set by GameStart and cleared by DoExitGame; Update does nothing while it is false.
    /// </summary>
    public static bool isGameStart;
    /// <summary>
    /// When false, ForwardEvent stops marching the allies; GameStart sets it false for stages that
    /// advance by button.
    /// </summary>
    public static bool isForward = true;
    /// <summary>
    /// Set by OnGameOver so that ForwardEvent reports defeat only once; GameStart clears it.
    /// </summary>
    public static bool isGameOver;
    /// <summary>
    /// True while FightTeams holds a team; FightStart sets it, and FightEnd and DoExitGame clear
    /// it.
    /// </summary>
    public static bool isFighting;
    /// <summary>
    /// Reset to 0 at a new level, then raised by each stage's AddLevel in GameStart.
    /// </summary>
    public static int StageLevel = 1;
    /// <summary>
    /// Counts the stages with a boss since the last new level.
    /// </summary>
    public static int BossLevel = 0;

    public StreetAPI Street;
    public Allys allys;
    /// <summary>
    /// GameStart raises Stage.Length to at least one screen width before this is read.
    /// </summary>
    public float GameLength { get { return Stage.Length; } }
    public Vector3 Focus { get { return allys.Focus; } }
    /// <summary>
    /// Mean position of the living, active units in the fighting teams, e.g. units at x 4 and x 6
    /// give x 5; it returns zero when no unit qualifies.
    /// </summary>
    public Vector3 EnemyFocus
    {
        get
        {
            Vector3 foc = Vector3.zero;
            int count = 0;
            for (int i = 0; i < FightTeams.Count; i++)
            {
                var team = FightTeams[i];
                if (team.isAllDead)
                    continue;

                for (int o = 0; o < team.Units.Count; o++)
                {
                    if (team.Units[o].isDead)
                        continue;

                    if (!team.Units[o].isActiveAndEnabled)
                        continue;

                    foc += team.Units[o].transform.position;
                    count++;
                }
            }
            if (count == 0)
                return Vector3.zero;
            else
                return foc / count;
        }
    }

    /// <summary>
    /// Collects living, active enemy units within distance of the camera, measured on the x-y plane
    /// because both positions are converted to Vector2. Needs main, which Start sets.
    /// </summary>
    public static List<TargetableObject> GetNearEnemys(float distance)
    {
        var result = new List<TargetableObject>();

        for (int i = 0; i < main.EnemySys.Teams.Count; i++)
        {
            EnemyTeam team = main.EnemySys.Teams[i];
            for (int j = 0; j < team.Units.Count; j++)
            {
                TargetableObject target = team.Units[j];
                if (target.isDead)
                    continue;

                if (!target.gameObject.activeInHierarchy)
                    continue;

                if (Vector2.Distance(target.transform.position, StageCamera.main.transform.position) <= distance)
                {
                    result.Add(target);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Assigned in Start; the static helpers reach this instance through it.
    /// </summary>
    public static Game main;
    public GameObject MainMenu;
    public BossWinMenu WinMenu;
    public GameObject NextStageMenu;
    [NonSerialized]
    public Data_Stage Stage;
    public StageGroup Group;
    public Canvas UI;
    public Canvas PauseUI;
    public FallingSystem fallingSys;
    public MapCreater MapSys;
    public Enemys EnemySys;
    public SkillSystem SkillSys;
    public TrapSystem TrapSys;
    public SupporObjectSystem SupporObjectSys;
    public UIValueBar SkillPower;
    public LoseMsg LoseDisplayer;
    public Data_Buff testBuff;

    /// <summary>
    /// World units per second the allies march; with ForwardEventTime 1, each tick aims them 2
    /// units ahead of the front unit.
    /// </summary>
    public float ForwardSpeed = 2;
    /// <summary>
    /// Seconds between ForwardEvent ticks, and the window over which MoveTo spreads the ally
    /// departures.
    /// </summary>
    public float ForwardEventTime = 1;
    /// <summary>
    /// Teams in the current fight: FightStart adds them, ForwardEvent prunes teams whose units are
    /// all dead, and FightEnd empties the list.
    /// </summary>
    private List<EnemyTeam> FightTeams = new List<EnemyTeam>();
    /// <summary>
    /// Objects from the current stage that ClearOtherObjects destroys on a stage change or exit.
    /// </summary>
    private List<GameObject> otherObjects = new List<GameObject>();
    /// <summary>
    /// Pending delayed moves; MoveTo replaces the whole set, and ForwardUpdate fires and removes
    /// them.
    /// </summary>
    private List<UnitForward> forwardCmd = new List<UnitForward>();
    /// <summary>
    /// Scratch list, so finished teams are removed after the scan instead of while FightTeams is
    /// being iterated.
    /// </summary>
    private List<EnemyTeam> DelEnemyTeam = new List<EnemyTeam>();

    void Start()
    {
        main = this;
        UI.enabled = false;
    }

    public void GameStart() { GameStart(Group, true); }

    /// <summary>
    /// Hides the street view, then takes the group's next stage; on a new level the group's stage
    /// counter is cleared before that stage is taken.
    /// </summary>
    public void GameStart(StageGroup stageGroup, bool isNewLevel)
    {
        Street.SetEnable(false);
        Group = stageGroup;
        if (isNewLevel)
        {
            StageGroup.ClearStageCount();
        }
        var stage = Group.GetNextStage();
        GameStart(stage, isNewLevel);
    }

    /// <summary>
    /// Builds a stage and restarts the tick loop. CancelInvoke runs before any Invoke here, so the
    /// fresh ForwardEvent, LoadSkill and DisplayStageTitle calls survive, while stale timers are
    /// dropped, including a ForwardEvent that FightEnd queued.
    /// </summary>
    public void GameStart(Data_Stage stage, bool isNewLevel)
    {
        MsgDisplayer.Clear("StageTitle");
        StageCamera.BackToInit();
        PauseUI.gameObject.SetActive(false);
        UI.gameObject.SetActive(true);

        float screenWidth = ViewInfo.ScreenWorldSize.x;
        // A stage shorter than the screen is widened, e.g. Length 10 with a screen 17.8 units wide
        // becomes 17.8.
        stage.Length = Mathf.Max(stage.Length, screenWidth);

        CancelInvoke();

        LoadGameInfo();
        // A new level resets mana, team, symbol counters, level counters and player values; a
        // following stage only puts the allies back in place.
        if (isNewLevel)
        {
            WinMenu.SetActive(false);
            ManaSystem.SetActive(true);
            ManaSystem.Init();
            allys.LoadTeam();
            OnSymbolHit.Reset();
            OnSymbolPerfect.Reset();
            // Set to 0 here and raised below by AddLevel, so a new level whose first stage adds 1
            // starts at StageLevel 1.
            StageLevel = 0;
            BossLevel = 0;
            PlayerValue.LoadValue();
            Invoke("LoadSkill", 1);
        }
        else
        {
            allys.ResetPosition();
        }

        if (stage.Boss != null)
        {
            BossLevel++;
        }
        Stage = stage;
        UI.enabled = true;

        StageLevel += stage.AddLevel;
        MapSys.Create(Stage.mapStyle, Stage.Length);
        EnemySys.Create(Stage);
        TrapSys.LoadTrap(Stage);
        SupporObjectSys.LoadSupporObject(Stage);

        UI_BossHp.SetViewable(false);
        otherObjects = stage.GetOtherObjects();

        StageCamera.isTitle = false;
        // Button stages show the next-stage menu and keep the allies still; ForwardEvent also
        // skips its automatic advance for them.
        if (stage.isButtonNext)
        {
            NextStageMenu.SetActive(true);
            isForward = false;
        }
        else
        {
            NextStageMenu.SetActive(false);
            isForward = true;
        }
        // Starts the ForwardEvent loop one second in; each tick then queues the next one itself.
        Invoke("ForwardEvent", 1);

        isGameStart = true;
        StageCamera.SetEnable(true);
        LoseDisplayer.Hide();
        isGameOver = false;
        Resources.UnloadUnusedAssets();
        Invoke("DisplayStageTitle", 1);
    }

    /// <summary>
    /// Runs one second after a new level starts; Jump is always added, and the hero skill only when
    /// MainData holds one.
    /// </summary>
    private void LoadSkill()
    {
        Sound.Play("RuneGet");
        SkillSys.Add("Jump");
        if (MainData.Skill != null)
            SkillSys.Add(MainData.Skill, AllyTeam.Hero);
    }

    void DisplayStageTitle()
    {
        MsgDisplayer.Display("StageTitle", Language.GetText(Stage.Title));
    }
    public void LoadGameInfo()
    {
    }

    /// <summary>
    /// Moves to the following group and switches to its music before the usual stage change.
    /// </summary>
    public void NextStageGroup()
    {
        Group = Group.NextGroup;
        Music.Play(Group.Bgm, 0.2f);
        NextStage();
    }

    /// <summary>
    /// Hides the UI, starts a one second fade and defers the teardown to DoNextStage by the same
    /// second.
    /// </summary>
    public void NextStage()
    {
        UI.enabled = false;
        JumpSystem.Cancel();
        NextStageMenu.SetActive(false);
        ScreenEffect.FadeIn(1f);
        Invoke("DoNextStage", 1);
    }

    /// <summary>
    /// FightEnd runs first, so the allies lose their targets before the enemies are cleared;
    /// GameStart's CancelInvoke drops the ForwardEvent that FightEnd queues. A set Group takes
    /// precedence over Stage.Next, and with neither the run exits.
    /// </summary>
    public void DoNextStage()
    {
        FightEnd();

        MapSys.Clear();
        EnemySys.Clear();
        fallingSys.Clear();
        fallingSys.Stop();
        forwardCmd.Clear();
        RuneSystem.Clear();
        FoodSystem.Clear();
        TrapSys.Clear();
        GameTalkBubble.Clear();
        LoseDisplayer.Hide();
        SupporObjectSys.Clear();
        CoinSystem.Clear();

        ClearOtherObjects();

        StageCamera.BackToInit();

        UI_BossHp.SetViewable(false);
        BulletTime.CancelAll();

        SkillSystem.SetViewable(true);

        ManaSystem.SetActive(true);
        if (Group != null)
        {
            GameStart(Group, false);
        }
        else if (Stage.Next != null)
        {
            GameStart(Stage.Next, false);
        }
        else
        {
            ExitGame();
        }

        ScreenEffect.FadeOut(1f);
    }

    /// <summary>
    /// Stops every pending Invoke, the ForwardEvent loop included, and undoes the pause state that
    /// Pause set, so it also works from the pause screen; the teardown follows in DoExitGame one
    /// second later.
    /// </summary>
    public void ExitGame()
    {
        CancelInvoke();
        UI.enabled = false;
        ScreenEffect.FadeIn(1f);
        BulletTime.Cancel("Pause");

        PauseUI.gameObject.SetActive(false);

        Invoke("DoExitGame", 1);
        StageLighting.CancleDark("Pause");
        ViewTouch.isTouchable = true;
    }

    /// <summary>
    /// Clears every subsystem and the team, saves MainData and shows the street again. The
    /// CancelInvoke near the end also removes the ForwardEvent that FightEnd queued at the top.
    /// </summary>
    void DoExitGame()
    {
        FightEnd();
        MapSys.Clear();
        EnemySys.Clear();
        fallingSys.Clear();
        fallingSys.Stop();
        forwardCmd.Clear();
        FightTeams.Clear();
        FoodSystem.Clear();
        RuneSystem.Clear();
        SkillSystem.Clear();
        TrapSys.Clear();
        SupporObjectSys.Clear();
        CoinSystem.Clear();
        BuffSystem.Clear();
        AttackEvent.StopAll();

        StageCamera.BackToInit();

        ClearOtherObjects();

        ManaSystem.Stop();
        GameTalkBubble.Clear();
        isFighting = false;

        allys.Clear();

        isGameStart = false;
        UI.enabled = false;
        StageCamera.SetEnable(false);
        StageLighting.SetColor(Color.white);
        CancelInvoke();
        ScreenEffect.FadeOut(1f);
        MainData.Save();
        Street.SetEnable(true);
    }

    /// <summary>
    /// One tick of the stage loop. Teams are woken before fights are checked, and finished fights
    /// end before any marching. The tick queues the next one at its end, except when a fight ended
    /// (FightEnd queues it instead) or defeat was found.
    /// </summary>
    void ForwardEvent()
    {
        DelEnemyTeam.Clear();
        Vector3 cam = StageCamera.main.transform.position;
        for (int i = 0; i < EnemySys.Teams.Count; i++)
        {
            EnemyTeam team = EnemySys.Teams[i];
            // Teams within 24 units of the camera on the x-y plane are switched on; this step
            // never switches a team off.
            if (Vector2.Distance(team.position, cam) < 24 && !team.gameObject.activeInHierarchy)
            {
                team.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < EnemySys.Teams.Count; i++)
        {
            EnemyTeam team = EnemySys.Teams[i];

            if (!team.gameObject.activeInHierarchy)
                continue;

            // Teams already fighting are skipped, so FightStart is not called again for them.
            if (FightTeams.Contains(team))
                continue;

            for (int o = 0; o < team.Units.Count; o++)
            {
                TargetableObject element = team.Units[o];
                if (element.isDead)
                    continue;

                float distance = Vector2.Distance(element.transform.position, cam);

                // One living unit within 8 units is enough to pull its whole team into the fight.
                if (distance <= 8)
                {
                    FightStart(team);
                    break;
                }
            }
        }

        // Dead teams are collected first and removed afterwards; when the last one goes, FightEnd
        // queues the next tick and this tick returns.
        if (isFighting)
        {
            for (int i = 0; i < FightTeams.Count; i++)
            {
                EnemyTeam team = FightTeams[i];
                if (team.isAllDead)
                    DelEnemyTeam.Add(team);
            }

            for (int i = 0; i < DelEnemyTeam.Count; i++)
            {
                FightTeams.Remove(DelEnemyTeam[i]);
                if (FightTeams.Count <= 0)
                {
                    FightEnd();
                    return;
                }
            }
        }

        if (isForward && !isFighting)
        {
            // Marches from the front unit, e.g. speed 2 and tick 1 give a point 2 units to its
            // right, at height 2.
            Vector3 target = allys.First + Vector3.right * ForwardSpeed * ForwardEventTime;
            target.y = 2;
            MoveTo(target);
        }

        // Advances automatically once the allies' focus is within 2 units of the stage end, e.g.
        // past x 48 on a 50-unit stage, but only with no fight, no boss and no next button.
        if (allys.Focus.x > GameLength - 2 && !isFighting && Enemys.Boss == null && !Stage.isButtonNext)
        {
            NextStage();
        }

        // Returning without rescheduling ends the tick loop; isGameOver keeps OnGameOver from
        // running twice.
        if (allys.isAllDead && !isGameOver)
        {
            OnGameOver();
            return;
        }

        Invoke("ForwardEvent", ForwardEventTime);
    }

    /// <summary>
    /// Cancels all pending timers, the tick loop included, and shows the lose screen with its
    /// music.
    /// </summary>
    void OnGameOver()
    {
        SkillSystem.SetViewable(false);
        ManaSystem.SetActive(false);
        LoseDisplayer.Display();
        CancelInvoke();
        Music.Play("Lose", 0f, false);
        isGameOver = true;
    }

    private void MoveTo(Vector3 pos)
    {
        MoveTo(pos, ForwardEventTime);
    }
    /// <summary>
    /// Each living, enabled ally gets a random delay between 20% and 80% of time and a slot in a
    /// slanted line. The offset starts at (0,0,-5) and moves by (-0.35,0,0.3) per unit, so three
    /// units get x offsets 0, -0.35 and -0.7 with z -5, -4.7 and -4.4; skipped units use no slot.
    /// </summary>
    private void MoveTo(Vector3 pos, float time)
    {
        // Drops moves from the previous call that have not fired yet.
        forwardCmd.Clear();

        pos.z = 0;
        Vector3 offset = Vector3.back * 5;
        Vector3 xOffset = Vector3.left * 0.35f;

        List<AllyUnit> ls = Allys.Units;
        for (int i = 0; i < ls.Count; i++)
        {
            AllyUnit element = ls[i];

            if (element.isDead)
                continue;
            if (!element.enabled)
                continue;

            float delay = Random.Range(time * 0.2f, time * 0.8f);
            Vector3 target = pos + offset;
            forwardCmd.Add(new UnitForward(element, delay, target));

            offset += xOffset + Vector3.forward * 0.3f;
        }
    }

    /// <summary>
    /// Freezes time under the key Pause, darkens the stage and blocks touch; Play and ExitGame
    /// release the same keys.
    /// </summary>
    public void Pause()
    {
        Sound.Play("UiIn");
        BulletTime.SetValue("Pause", 0f);
        UI.gameObject.SetActive(false);
        PauseUI.gameObject.SetActive(true);
        StageLighting.SetDark("Pause");
        ViewTouch.isTouchable = false;
    }

    public void Play()
    {
        BulletTime.Cancel("Pause");
        UI.gameObject.SetActive(true);
        PauseUI.gameObject.SetActive(false);
        StageLighting.CancleDark("Pause");
        ViewTouch.isTouchable = true;
    }

    /// <summary>
    /// Ignores a team that is already fighting. The new team aims at the allies, while the allies
    /// receive every transform of all the fighting teams, so their target list grows with each team
    /// that joins.
    /// </summary>
    public void FightStart(EnemyTeam enemy)
    {
        if (FightTeams.Contains(enemy))
            return;
        isFighting = true;
        FightTeams.Add(enemy);

        List<Transform> all = new List<Transform>();
        for (int o = 0; o < FightTeams.Count; o++)
        {
            var team = FightTeams[o];
            for (int i = 0; i < team.Transfroms.Count; i++)
            {
                all.Add(team.Transfroms[i]);
            }
        }

        enemy.SetTargets(allys.Transfroms);
        allys.SetTargets(all);
    }

    /// <summary>
    /// Regroups the living allies around their focus and restarts the tick timer; cancelling first
    /// keeps two ForwardEvent chains from running at once.
    /// </summary>
    void FightEnd()
    {
        FightTeams.Clear();
        isFighting = false;
        allys.ClearTargets();

        MoveTo(Focus);

        CancelInvoke("ForwardEvent");
        Invoke("ForwardEvent", ForwardEventTime);
    }

    void ClearOtherObjects()
    {
        foreach (GameObject obj in otherObjects)
        {
            Destroy(obj.gameObject);
        }
        otherObjects.Clear();
    }

    /// <summary>
    /// Runs only between GameStart and DoExitGame, and the arrow-key shortcuts work only in the
    /// Windows editor. ForwardUpdate must run every frame, because the move delays count down only
    /// when polled.
    /// </summary>
    void Update()
    {
        if (!isGameStart)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
            Pause();

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (Stage.Boss != null)
                    NextStageGroup();
                else
                    NextStage();
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                BuffSystem.Add(testBuff);
                FallingSystem.Cancel();
            }
        }

        ForwardUpdate();
        UnitInView();
    }

    /// <summary>
    /// Expects the keys DmgF, Dmg, Def, DefF and Hpr; a missing key throws KeyNotFoundException.
    /// The damage factors multiply, e.g. DmgF 0.2 and Dmg 0.5 give 1.2 x 1.5 = 1.8.
    /// </summary>
    public void OnBuffChange(Dictionary<string, float> buffs)
    {
        //傷害輸出增幅
        float dmgScale = (1 + buffs["DmgF"]) * (1 + buffs["Dmg"]);

        //傷害減免值
        float damageReduction = buffs["Def"];

        //傷害減免比例
        for (int i = 0; i < buffs["DefF"]; i++)
        {
            // Each DefF step blocks another 10% of the damage that still gets through, e.g. Def
            // 0.2 with DefF 2 gives 0.28 and then 0.352; a fractional DefF rounds up, so 2.5 runs
            // three steps.
            float letThrough = 1 - damageReduction;
            damageReduction += letThrough * 0.1f;
        }

        //最大生命百分比回復
        float mhpP = buffs["Hpr"];

        allys.BuffHpRecovery = mhpP;
        allys.BuffDamageReduction = damageReduction;
        allys.DamageScale = dmgScale;
    }

    /// <summary>
    /// Scratch list for expired moves, which are removed after the scan.
    /// </summary>
    private List<UnitForward> DelUnitForward = new List<UnitForward>();

    /// <summary>
    /// Reading isTimesUp counts each command down and, on expiry, sends its unit moving; finished
    /// commands are removed afterwards.
    /// </summary>
    void ForwardUpdate()
    {
        DelUnitForward.Clear();
        for (int i = 0; i < forwardCmd.Count; i++)
        {
            UnitForward element = forwardCmd[i];
            if (element.isTimesUp)
            {
                DelUnitForward.Add(element);
            }
        }

        for (int i = 0; i < DelUnitForward.Count; i++)
        {
            forwardCmd.Remove(DelUnitForward[i]);
        }
    }

    /// <summary>
    /// Pulls units back within the camera's half-width less 0.1, e.g. a screen 17.8 units wide
    /// allows 8.8 units on either side of the camera.
    /// </summary>
    void UnitInView()
    {
        Vector3 center = StageCamera.main.transform.position;
        float xOffset = ViewInfo.ScreenWorldSize.x / 2 - 0.1f;

        List<AllyUnit> ls = Allys.Units;
        for (int i = 0; i < ls.Count; i++)
        {
            AllyUnit unit = ls[i];
            if (unit.isDead)
                continue;
            Vector3 pos = unit.transform.position;
            if (Mathf.Abs(pos.x - center.x) > xOffset)
            {
                if (pos.x < center.x)
                {
                    pos.x = center.x - xOffset;
                }
                else
                {
                    pos.x = center.x + xOffset;
                }
                // The Lerp runs from the edge toward the current spot with t = deltaTime x 5, so
                // at 60 fps the unit lands about 92% of the way to the edge and allies snap back
                // almost at once.
                unit.transform.position = Vector3.Lerp(pos, unit.transform.position, Time.deltaTime * 5);
            }
        }

        for (int l = 0; l < FightTeams.Count; l++)
        {
            var team = FightTeams[l];
            for (int i = 0; i < team.EnemyUnits.Count; i++)
            {
                EnemyUnit enemy = team.EnemyUnits[i];
                if (enemy.isDead)
                    continue;

                if (!enemy.isActiveAndEnabled)
                    continue;

                Vector3 pos = enemy.transform.position;
                if (pos.x < center.x - xOffset)
                {
                    pos.x = center.x - xOffset;
                    // Enemies drift back slowly, with t = deltaTime x 0.1, which closes about
                    // 0.17% of the gap per frame at 60 fps.
                    enemy.transform.position = Vector3.Lerp(enemy.transform.position, pos, Time.deltaTime * 0.1f);
                }
                else if (pos.x > center.x + xOffset)
                {
                    pos.x = center.x + xOffset;
                    enemy.transform.position = Vector3.Lerp(enemy.transform.position, pos, Time.deltaTime * 0.1f);
                }

                // These hard limits, applied with no easing, put enemies back between x 0 and
                // GameLength - 1.
                if (pos.x < 0)
                {
                    pos.x = 0;
                    enemy.transform.position = pos;
                }

                if (pos.x > GameLength - 1f)
                {
                    pos.x = GameLength - 1f;
                    enemy.transform.position = pos;
                }
            }
        }
    }

    /// <summary>
    /// A delayed move for one ally, created by MoveTo and polled by ForwardUpdate.
    /// </summary>
    public class UnitForward
    {
        public UnitForward(AllyUnit u, float t, Vector3 p)
        {
            unit = u;
            time = t;
            pos = p;
        }

        public AllyUnit unit;
        public float time;
        public Vector3 pos;
        /// <summary>
        /// Not a plain getter: each read subtracts this frame's deltaTime and, once time reaches
        /// zero, moves the unit if it is alive with a random 0.15 to 0.55 argument, so it must be
        /// read once per frame.
        /// </summary>
        public bool isTimesUp
        {
            get
            {
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    if (!unit.isDead)
                        unit.Move(pos, Random.Range(0.15f, 0.55f), 0.35f);
                    return true;
                }
                else
                    return false;
            }
        }
    }
}
