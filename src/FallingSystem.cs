/*
 * Runs the falling-note rhythm minigame. Play starts a TempoCreate chain that takes one queue
 * entry per call and reschedules itself. AddSymbolGroup instead lays out the whole queue at once
 * with growing delays, and CheckGroupEnd stops the game when the notes are gone. Each frame,
 * Update reads input, grades the note nearest the trigger point, then moves, misses and removes
 * notes and updates link lines. Slow motion and stage darkening are keyed by "Falling" and
 * released by Stop or Cancel.
 */
using System.Collections;
using System.Collections.Generic;
using Meltenix;
using UnityEngine;
using UnityEngine.UI;

public class FallingSystem : MonoBehaviour {

    /// <summary>
    /// Set in Start. Cancel goes through it, so it must not be called before some instance has
    /// started.
    /// </summary>
    public static FallingSystem main;

    public float Tempo = 0.5f;      //音樂節拍
    public float Speed = 1;         //流動速度
    public Direction2D Direction;   //流動方向

    public float Rate = 0.5f;       //基礎圖形的出現機率

    public FallingScore ScoreInfo;  //各種打擊的效果得分

    /// <summary>
    /// Set by AddSymbolGroup. Stop passes it to OnFallingEnd and then nulls it, so later stops skip
    /// the event.
    /// </summary>
    public static FallingSymbolRespond GroupRespond;    //觸發的節奏組

    public FallingSymbolSkin SymbolBase;
    public FallingSymbolLink Link;
    public FallingSymbolHit HitEffect;
    public RectTransform BtnDown;
    public RectTransform Prospective;
    public FallingSystemOutLine OutLine;
    public GameObject UIRoot;

    public int MaxLinkLength = 3;   //長連結的最大長度(幾個音符)

    private float SlowTimeScale = 0.1f;     //節奏進行時的時間倍率

    private List<FallingSymbol> symbols = new List<FallingSymbol>();        //所有音符
    private List<FallingSymbolLink> links = new List<FallingSymbolLink>();  //所有連結線
    private List<FallingSymbolQueue> queue = new List<FallingSymbolQueue>();//音符列

    /// <summary>
    /// Set only when a LinkHead is graded above Bad. A link tail's release counts only while this
    /// still points at that tail's head. Every grading resets it first.
    /// </summary>
    private FallingSymbol HitSymbol;    //正在打的音符

    //開始掉落遊戲
    public void Play() {
        // Multiplies by timeScale so the first note lands half a beat later in real time, whatever
        // the current slow motion is.
        Invoke("TempoCreate", Tempo / 2 * Time.timeScale);
        UIRoot.SetActive(true);
    }

    //開始遊戲節奏組
    void PlayGroup() {
        BulletTime.SetValue("Falling", SlowTimeScale);
        StageLighting.SetDark("Falling");

        UIRoot.SetActive(true);

        // Every entry is created now, each started one more Tempo behind. With Tempo 0.5, the
        // third note starts at -0.175 - 1.0. Only Long and Single entries create notes in this
        // switch.
        float delay = 0;
        foreach (var q in queue)
        {
            switch (q.type)
            {
                case FallingSymbolType.Long:
                    CreateLong(q.symbol, q.length, q, delay);
                    break;
                case FallingSymbolType.Single:
                    CreateOne(q.symbol, q, delay);
                    break;
            }
            delay += Tempo;
        }

        // Emptying the queue here keeps a later TempoCreate from creating the same entries again.
        queue.Clear();

        // CheckGroupEnd is what calls Stop for a group laid out here.
        StartCoroutine(CheckGroupEnd());
        MsgDisplayer.Clear("HitMsg");
    }

    //外框發光
    public void OutLineShine() {
        // Reschedules itself every beat until Stop's CancelInvoke. Each flash lasts half of Speed.
        OutLine.Shine(Speed / 2, Color.white);
        Invoke("OutLineShine", Tempo * Time.timeScale);
    }

    //強制取消掉落遊戲
    public static void Cancel() {
        // Only clears the notes and releases the "Falling" slow motion and darkness. Stop is what
        // cancels pending invokes, hides UIRoot and raises OnFallingEnd.
        main.Clear();
        BulletTime.Cancel("Falling");
        StageLighting.CancleDark("Falling");
    }

    #region 準備設置
    private void Start() {
        main = this;
        SetDirction();
    }

    //設置方向
    private void SetDirction() {
        // The Prospective zone covers 0.7–0.95 of the width for left-to-right flow and mirrors to
        // 0.05–0.3 otherwise.
        if (Direction == Direction2D.LeftToRight) {
            Prospective.anchorMax = new Vector2(0.95f, Prospective.anchorMax.y);
            Prospective.anchorMin = new Vector2(0.7f, Prospective.anchorMin.y);
        } else {
            Prospective.anchorMax = new Vector2(0.3f, Prospective.anchorMax.y);
            Prospective.anchorMin = new Vector2(0.05f, Prospective.anchorMin.y);
        }
    }
    #endregion

    #region 遊戲迴圈
    //節奏正式出現
    void TempoCreate() {
        BulletTime.SetValue("Falling", SlowTimeScale);
        StageLighting.SetDark("Falling");
        // Defaults to one beat. A LinkTail entry creates nothing here and just waits that beat.
        float delay = Tempo;
        if (queue.Count > 0)
        {
            //取得先導員
            FallingSymbolQueue q = queue[0];
            queue.RemoveAt(0);

            switch (q.type)
            {
                case FallingSymbolType.LinkHead:
                    // A LinkHead takes the next entry as its tail, so the queue must hold an entry
                    // right after every head. The returned wait covers the whole link.
                    delay = CreateLink(q.symbol, queue[0].symbol, q.length, q, 0);
                    queue.RemoveAt(0);
                    break;
                case FallingSymbolType.Long:
                    delay = CreateLong(q.symbol, q.length, q, 0);
                    break;
                case FallingSymbolType.LinkTail:
                    break;
                case FallingSymbolType.Single:
                    delay = CreateOne(q.symbol, q, 0);
                    break;
            }

            // After the last entry, waits an extra 1.2 × Speed. The next call then finds the queue
            // empty and calls Stop.
            if (queue.Count == 0)
            {
                delay += Speed * 1.2f;
            }

            // Multiplies by timeScale, as Play does, so delay is the wait in real time.
            Invoke("TempoCreate", delay * Time.timeScale);
        }
        else
        {
            Stop();
        }
    }

    //主要更新
    private void Update() {
        // Input is graded before notes move this frame, so a press is judged against the
        // TimeValues left by the previous frame's update.
        InputUpdate();  //執行輸入偵測
        FallingUpdate();    //遊戲物件運作(移動、檢查)
        LinkUpdate();   //負責長連接線的端點校正
    }

    private IEnumerator CheckGroupEnd() {
        while (symbols.Count > 0) yield return 0;
        float t = 0;
        while (t < 0.35f)
        {
            yield return 0;
            t += Time.unscaledDeltaTime;
        }
        Stop();
    }

    #endregion

    #region 遊戲邏輯
    //輸入偵測
    void InputUpdate() {
        // On desktop, mouse button 0 is used. On mobile, only the first finger to touch down is
        // tracked, and other fingers are ignored until it ends or is cancelled.
        if (!ViewTouch.isMobile)
        {
            if (Input.GetMouseButtonDown(0))
            {
                InputDown();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                InputUp();
            }
        }
        else
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                Touch touch = Input.touches[i];
                if (touch.fingerId == DownTouchID)
                {
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        InputUp();
                        DownTouchID = -1;
                    }
                }
                else if (DownTouchID == -1 && touch.phase == TouchPhase.Began)
                {
                    InputDown();
                    DownTouchID = touch.fingerId;
                }
            }
        }
    }

    /// <summary>
    /// -1 means no finger is being tracked.
    /// </summary>
    private int DownTouchID = -1;
    //輸入按下
    void InputDown() {
        BtnDown.gameObject.SetActive(true);
        DoSymbolEvent(true);
    }

    //輸入放開
    void InputUp() {
        BtnDown.gameObject.SetActive(false);
        DoSymbolEvent(false);
    }

    //檢查觸發事件
    void DoSymbolEvent(bool isDown) {
        // Only the note nearest the trigger point is judged. Presses skip link tails, and releases
        // judge only link tails.
        if (symbols.Count <= 0) return;

        FallingSymbol symbol = ProspectiveSymbol;
        if (symbol == null) return;

        if (isDown)
            DoSymbolEventDown(symbol);
        else
            DoSymbolEventUp(symbol);
    }

    void DoSymbolEventUp(FallingSymbol symbol) {
        // A release counts only on a link tail whose head is stored in HitSymbol, that is, a head
        // graded Good or better.
        if (symbol.Type != FallingSymbolType.LinkTail) return;
        if (symbol.LinkSymbol != HitSymbol) return;

        DoSymbolEvent(symbol);
    }

    void DoSymbolEventDown(FallingSymbol symbol) {
        if (symbol.Type == FallingSymbolType.LinkTail) return;

        DoSymbolEvent(symbol);
    }

    //觸動音符事件
    void DoSymbolEvent(FallingSymbol symbol) {
        // Single and link notes are graded by TimeValue around 0.825: Perfect 0.80–0.85, Great
        // 0.75–0.90, Good 0.70–0.95, anything else Bad. For example, 0.77 is Great.
        string grade = "Bad";
        HitSymbol = null;
        if (symbol.Type == FallingSymbolType.Long)
        {
            // A Long note counts as LongHit while its front TimeValue has reached 0.7 and its back
            // (TimeValue minus Long) hasn't passed 0.95. With Long 0.5, TimeValue from 0.7 to 1.45
            // qualifies.
            if (symbol.TimeValue >= 0.7f && (symbol.TimeValue - symbol.Long) <= 0.95f)
            {
                grade = "LongHit";
            }
        }
        else
        {
            if (symbol.TimeValue >= 0.8f && symbol.TimeValue <= 0.85f)
            {
                grade = "Perfect";
            }
            else if (symbol.TimeValue >= 0.75f && symbol.TimeValue <= 0.9f)
            {
                grade = "Great";
            }
            else if (symbol.TimeValue >= 0.7f && symbol.TimeValue <= 0.95f)
            {
                grade = "Good";
            }
        }

        // A LongHit leaves the note alive, so later presses can score again. Other grades except
        // Bad end the note as hit. A Bad ends it as failed and also fails a head's tail. A Bad on
        // a Long note leaves it running.
        if (grade == "LongHit")
        {
            symbol.OnLongHit();
        }
        else if (grade != "Bad")
        {
            if (symbol.Type == FallingSymbolType.LinkHead)
                HitSymbol = symbol;
            symbol.EndSymbol(true);
        }
        else if (symbol.Type != FallingSymbolType.Long)
        {
            symbol.EndSymbol(false);
            if (symbol.Type == FallingSymbolType.LinkHead)
                symbol.LinkSymbol.EndSymbol(false);
        }

        // Hit runs for every grade, Bad included.
        Hit(symbol, grade);
    }

    void Hit(FallingSymbol symbol, string grade) {
        symbol.SymbolEvent.PlayHitMsg(grade);
        // Long notes place the effect at a fixed horizontal offset from HitEffect's own position,
        // chosen by direction and scaled by UiViewScale.x. Other notes place it on the note unless
        // the grade is Miss.
        if (symbol.Type == FallingSymbolType.Long)
        {
            RectTransform HitRect = HitEffect.GetComponent<RectTransform>();
            if (Direction == Direction2D.LeftToRight)
            {
                HitEffect.Create(HitRect.anchoredPosition + Vector2.right * 0.175f * ViewInfo.UiViewScale.x);
            }
            else
            {
                HitEffect.Create(HitRect.anchoredPosition + Vector2.right * 0.825f * ViewInfo.UiViewScale.x);
            }
        }
        else if (grade != "Miss")
        {
            HitEffect.Create(symbol.transform.anchoredPosition);
        }

        // A Miss keeps this 0, since ScoreInfo has no Miss entry.
        float score = 0;
        switch (grade) {
            case "Perfect":
                symbol.SymbolEvent.OnPerfect();
                score = ScoreInfo.Perfect;
                Sound.Play(symbol.SymbolEvent.Sound_Perfect);
                break;
            case "Great":
                symbol.SymbolEvent.OnGreat();
                score = ScoreInfo.Great;
                Sound.Play(symbol.SymbolEvent.Sound_Great);
                break;
            case "Good":
                symbol.SymbolEvent.OnGood();
                score = ScoreInfo.Good;
                Sound.Play(symbol.SymbolEvent.Sound_Good);
                break;
            case "Bad":
                symbol.SymbolEvent.OnBad();
                score = ScoreInfo.Bad;
                Sound.Play(symbol.SymbolEvent.Sound_Bad);
                break;
            case "Miss":
                symbol.SymbolEvent.OnMiss();
                Sound.Play(symbol.SymbolEvent.Sound_Miss);
                break;
            case "LongHit":
                symbol.SymbolEvent.OnLongHit();
                score = ScoreInfo.LongHit;
                Sound.Play(symbol.SymbolEvent.Sound_LongHit);
                break;
        }
        if(grade == "Perfect")
        {
            OnSymbolPerfect.Main(true);
        }
        else
        {
            OnSymbolPerfect.Main(false);
        }

        // The score is added to the respond of the note's queue entry. Notes created with a null
        // entry add it nowhere.
        if(symbol.queue != null)
        {
            symbol.queue.respond.Score += score;
        }

        if(grade == "Miss" || grade == "Bad")
        {
            OnSymbolHit.Main(false);
        }
        else
        {
            OnSymbolHit.Main(true);
        }

            // The event receives the raw grade score. With the default ScoreInfo, Great passes
            // 0.75 and Bad or Miss pass 0.
            symbol.SymbolEvent.OnHit(score);
    }


    //使用亂數決定創建內容並生成
    float AutoCreate() {
        // Picks a random event. If that event allows links, it becomes a link head 25% of the
        // time, with 1 to MaxLinkLength inner beats; integer Random.Range excludes its maximum, so
        // the +1 makes MaxLinkLength reachable.
        FallingSymbolEvent data = FallingSymbolEvent.GetEvent();

        //機率生成長連接點
        if (data.isMayLink && Random.Range(0.0f, 1) < 0.25f)
        {
            FallingSymbolEvent data2 = FallingSymbolEvent.GetEventByLink();
            return CreateLink(data, data2, Random.Range(1, MaxLinkLength + 1), null, 0);
        }
        else
        {
            return CreateOne(data, null, 0);
        }
    }

    //創建單點音符
    float CreateOne(FallingSymbolEvent data, FallingSymbolQueue queueObject, float Delay) {
        // The note starts at -0.175 minus Delay, so a larger Delay makes it arrive later. Returns
        // one beat as the wait before the next note.
        FallingSymbol symbol = new FallingSymbol(data, SymbolBase, -0.175f - Delay, 1 / Speed, FallingSymbolType.Single);
        symbol.queue = queueObject;
        symbols.Add(symbol);
        return Tempo;
    }

    /// <summary>
    /// 創建長連結有頭尾音符
    /// </summary>
    /// <param name="dataA">音符起點內容</param>
    /// <param name="dataB">音符終點內容</param>
    /// <param name="length">有幾個中間節點</param>
    float CreateLink(FallingSymbolEvent dataA, FallingSymbolEvent dataB, int length, FallingSymbolQueue queueObject, float Delay) {
        FallingSymbolLink link = Link.Create();

        FallingSymbol symbolA = new FallingSymbol(dataA, SymbolBase, -0.175f - Delay, 1 / Speed, FallingSymbolType.LinkHead);
        symbolA.queue = queueObject;
        // The tail starts length / Speed × Tempo behind the head. With length 2, Speed 1 and Tempo
        // 0.5, that is 1.0 behind, at -1.175.
        FallingSymbol symbolB = new FallingSymbol(dataB, SymbolBase, -0.175f - length / Speed * Tempo - Delay, 1 / Speed, FallingSymbolType.LinkTail);
        symbolB.queue = queueObject;
        link.SetSymbols(symbolA, symbolB);

        FallingSymbol.Link(symbolA, symbolB);

        symbols.Add(symbolA);
        symbols.Add(symbolB);
        symbolA.LinkLine = symbolB.LinkLine = link;

        links.Add(link);

        // The wait covers the head plus each inner beat: length 2 with Tempo 0.5 returns 1.5.
        return Tempo * (length + 1);
    }

    //創建長條音符
    float CreateLong(FallingSymbolEvent data, int length, FallingSymbolQueue queueObject, float Delay) {
        FallingSymbolLink link = Link.Create();

        FallingSymbol symbol = new FallingSymbol(data, SymbolBase, -0.175f - Delay, 1 / Speed, FallingSymbolType.Long);
        symbol.queue = queueObject;
        // Long uses the same units as TimeValue, since grading subtracts it. Length 3, Speed 1 and
        // Tempo 0.5 give 1.5.
        symbol.Long = length / Speed * Tempo;
        symbols.Add(symbol);
        symbol.LinkLine = link;

        link.SetSymbols(symbol, Direction);
        link.isLong = true;
        links.Add(link);

        return Tempo * (length + 1);
    }

    //執行音符移動與更新
    List<FallingSymbol> DelFallingSymbol = new List<FallingSymbol>();
    /// <summary>
    /// Notes to remove are collected first and removed after the loop, so the list isn't changed
    /// while it is being walked. A Long note goes once its back passes 1; other notes go once they
    /// pass 1 or have ended. dir is -1 for left-to-right flow.
    /// </summary>
    void FallingUpdate() {
        DelFallingSymbol.Clear();
        float dir = 1;
        if (Direction == Direction2D.LeftToRight) dir = -1;
        for (int i = 0; i < symbols.Count; i++)
        {
            FallingSymbol symbol = symbols[i];
            symbol.FallingUpdate(dir);

            if (symbol.Type == FallingSymbolType.Long)
            {
                if (symbol.TimeValue - symbol.Long > 1)
                {
                    DelFallingSymbol.Add(symbol);
                }
            }
            else if (symbol.TimeValue > 1)
            {
                DelFallingSymbol.Add(symbol);
            }
            else if (symbol.isEndSymbol)
            {
                DelFallingSymbol.Add(symbol);
            }
        }

        for(int i = 0; i < DelFallingSymbol.Count; i++)
        {
            FallingSymbol symbol = DelFallingSymbol[i];

            // A non-Long note that reaches the end without being ended is graded Miss, and an
            // unhit head also fails its tail. Long notes are removed without a grade.
            if (!symbol.isEndSymbol && symbol.Type != FallingSymbolType.Long)
            {
                Hit(symbol, "Miss");
            }

            if(!symbol.isEndSymbol && symbol.Type == FallingSymbolType.LinkHead)
            {
                symbol.LinkSymbol.EndSymbol(false);
            }

            symbols.Remove(symbol);
            symbol.Del();
        }
    }

    List<FallingSymbolLink> DelFallingSymbolLink = new List<FallingSymbolLink>();
    /// <summary>
    /// Links flagged isDel are dropped from the list after the loop. The rest are repositioned each
    /// frame.
    /// </summary>
    void LinkUpdate() {
        DelFallingSymbolLink.Clear();
        for (int i = 0; i < links.Count; i++)
        {
            FallingSymbolLink link = links[i];
            if (link.isDel) {
                DelFallingSymbolLink.Add(link);
            } else {
                link.LocateUpdate(Direction);
            }
        }
        for (int i = 0; i < DelFallingSymbolLink.Count; i++)
        {
            links.Remove(DelFallingSymbolLink[i]);
        }
    }
    #endregion

    /// <summary>
    /// 停止掉落遊戲
    /// </summary>
    public void Stop() {
        // CancelInvoke stops any pending TempoCreate and OutLineShine. Notes still on screen stay
        // until Clear.
        CancelInvoke();
        BulletTime.Cancel("Falling");
        if(GroupRespond != null)
        {
            OnFallingEnd.Main(GroupRespond);
            GroupRespond = null;
        }
        StageLighting.CancleDark("Falling");
        UIRoot.SetActive(false);
    }

    /// <summary>
    /// 清除掉落物件
    /// </summary>
    public void Clear() {
        // InputUp runs after the lists are emptied, so it only hides the pressed button and grades
        // no note.
        foreach(var li in links) {
            Destroy(li.gameObject);
        }
        foreach(var sy in symbols) {
            sy.Del();
        }
        symbols.Clear();
        links.Clear();
        queue.Clear();
        InputUp();
        DownTouchID = -1;
    }

    /// <summary>
    /// 增加節奏組
    /// </summary>
    /// <param name="Group">節奏組</param>
    public FallingSymbolRespond AddSymbolGroup(FallingSymbolGroup Group) {
        return AddSymbolGroup(Group, false);
    }

    /// <summary>
    /// 增加節奏組
    /// </summary>
    /// <param name="Group">節奏組</param>
    /// <param name="isFirst">是否加在節奏起始</param>
    public FallingSymbolRespond AddSymbolGroup(FallingSymbolGroup Group, bool isFirst) {
        // Each entry is cloned and tagged with a new respond that sums its score. With isFirst,
        // the clones go ahead of entries already waiting. PlayGroup then lays out the whole queue
        // at once.
        int len = Group.Length;
        var respond = new FallingSymbolRespond();
        respond.Group = Group;

        List<FallingSymbolQueue> newList = new List<FallingSymbolQueue>();
        foreach(var q in Group.symbols)
        {
            FallingSymbolQueue newq = q.Clone();
            newq.respond = respond;
            if (isFirst)
            {
                newList.Add(newq);
            }
            else
            {
                queue.Add(newq);
            }
        }
        // An estimate of the slowed duration: Length 8, Tempo 0.5, SlowTimeScale 0.1 and Speed 1
        // give 0.4 + 0.4 = 0.8.
        respond.EndTime = Tempo * len * SlowTimeScale + Speed * 0.4f;
        if (isFirst)
        {
            foreach(var q in queue)
            {
                newList.Add(q);
            }
            queue = newList;
        }

        PlayGroup();
        // Set after PlayGroup, so the Stop that CheckGroupEnd later calls reports this group.
        GroupRespond = respond;
        OnFallingStart.Main(respond);
        return respond;
    }

    /// <summary>
    /// 增加節奏組
    /// </summary>
    /// <param name="Group">節奏組名稱</param>
    public FallingSymbolRespond AddSymbolGroup(string Group) {
        return AddSymbolGroup(FallingSymbolGroup.GetGroup(Group));
    }

    #region 判斷
    /// <summary>
    /// 取得觸發位置上的音符
    /// </summary>
    FallingSymbol ProspectiveSymbol {
        get {
            // Returns the unended note whose TimeValue is nearest 0.825. For a Long note,
            // whichever of its front or back is closer counts. With notes at 0.70 and 0.90, the
            // 0.90 note wins (0.075 against 0.125). Ties keep the earlier note, and it returns
            // null when every note has ended.
            float bestDistance = float.MaxValue;
            FallingSymbol best = null;
            for (int i = 0; i < symbols.Count; i++)
            {
                FallingSymbol symbol = symbols[i];
                float distance = Mathf.Abs(symbol.TimeValue - 0.825f);
                if (symbol.Type == FallingSymbolType.Long)
                {
                    distance = Mathf.Min(distance
                        , Mathf.Abs(symbol.TimeValue - symbol.Long - 0.825f));
                }
                if (!symbol.isEndSymbol && distance < bestDistance)
                {
                    bestDistance = distance;
                    best = symbol;
                }
            }
            return best;
        }
    }
    #endregion

    [System.Serializable]
    public class FallingScore {
        public float Bad;
        public float Perfect = 1;
        public float Great = 0.75f;
        public float Good = 0.25f;
        public float LongHit = 0.15f;
    }
}
