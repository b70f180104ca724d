/*
 * Drives one story character's image across a stage of numbered slots. Each public Anim_ call
 * turns a request into a queue of step events in DoEvent (LookAt, Move, MoveIn, MoveOut, Jump,
 * End). EventNext takes one step and starts it by setting Run, and Update then advances that step
 * each frame until its Update_ method finishes and calls EventNext again. When the queue is empty,
 * the StoryScript given to Init is told through AnimEnd_Next, and a character whose last step was
 * MoveOut first removes itself. Init must run before any other call, since every step relies on
 * the references it fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CharacterScript : MonoBehaviour
{
    /// <summary>
    /// Slot id kept as text and read with int.Parse, so it must stay numeric; "0" and "6" are the
    /// slots where Set_Pos makes the character transparent and from which Anim_MoveIn enters.
    /// </summary>
    public string NowPos = "0";
    public string NowLookAt = "Right";
    bool Run = false;
    EventTool DoEvent = new EventTool();
    /// <summary>
    /// Step now running, as {kind, argument}; an empty kind makes Update_EventDoing do nothing.
    /// </summary>
    string[] NowEventDo = {string.Empty, string.Empty};
    /// <summary>
    /// At 0, Move and Jump updates return early and their step never advances.
    /// </summary>
    public float _Time = 0.5f; // Seconds of Anim Time.
    /// <summary>
    /// Arc peak in anchored units for Move steps; Jump uses 30% of it.
    /// </summary>
    public float JumpH = 30f;
    /// <summary>
    /// Start position and horizontal offset of the current step; MovePos is only ever given an x
    /// value.
    /// </summary>
    Vector2 InitPos = Vector2.zero;
    Vector2 MovePos = Vector2.zero;
    /// <summary>
    /// Progress of the current Move or Jump from 0 to 1, reset to 0 when the step ends.
    /// </summary>
    float MoveSpeed;
    StoryScript FaAPI;
    RectTransform Self_RT;
    Image Self_Image;
    GameObject Position;
    /// <summary>
    /// Degrees turned so far in a LookAt step; the turn ends once its size passes 180.
    /// </summary>
    float ToaleRota;
    static Dictionary<string,int> bk;

    //初始化
    public void Init(StoryScript InAPI)
    {
        FaAPI = InAPI;
        Self_RT = gameObject.GetComponent<RectTransform>();
        Self_Image = gameObject.GetComponent<Image>();
        Position = FaAPI.PositionLs;
        // Runs last because ChangeColor needs Self_Image, which is assigned just above.
        isTalk(true);
    }

    public void isTalk(bool InBool)
    {
        // A speaking character is drawn white and the others half grey; both reset alpha to 1.
        if (InBool)
        {
            ChangeColor(new Color(1, 1, 1, 1));
            return;
        }
        ChangeColor(new Color(0.5f, 0.5f, 0.5f, 1));
    }

    public void isDisplay(bool InBool)
    {
        Self_Image.enabled = InBool;
    }

    //給與特效
    public void Effect(string InType)
    {
    }

    //直接換位置，不給動畫
    public void Set_Pos(string InPosNum)
    {
        Vector2 InPos = GetPosByPosID(InPosNum);
        // Unknown ids come back as zero, so they leave the character where it is; a slot placed
        // exactly at (0,0) is also ignored.
        if (InPos == Vector2.zero)
        {
            return;
        }
        NowPos = InPosNum;
        Self_RT.anchoredPosition = InPos;
        // Off-stage slots keep the RGB and drop alpha to 0, so the later walk in can fade the
        // image up.
        if (InPosNum == "0" || InPosNum == "6")
        {
            ChangeColor(new Color(Self_Image.color.r, Self_Image.color.g, Self_Image.color.b, 0));
        }
    }

    //直接換正反方向
    public void Set_LookAt(string InLook)
    {
        NowLookAt = InLook;
        if (InLook == "Left")
        {
            // Facing left mirrors the image with a 180 degree Y rotation.
            Self_RT.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            Self_RT.localEulerAngles = Vector3.zero;
        }
    }

    //滑動移動自己，由現在位置往指定位置移動
    public void Anim_MoveIn(string InPosNum)
    {
        //移到場上
        if (NowPos == "0")
        {
            // The MoveIn step is only queued, so NowPos is still "0" when Anim_Move runs. For
            // example, from 0 to 3 this queues MoveIn 1, Move 1, Move 2, Move 3, Jump; MoveIn sets
            // NowPos to 1, so the Move 1 that follows is skipped.
            DoEvent.AddEvent(new[] {"MoveIn", "1"});
        }
        else if (NowPos == "6")
        {
            DoEvent.AddEvent(new[] {"MoveIn", "5"});
        }
        else
        {
            // Already on stage: nothing is queued, and EventNext runs any pending step or reports
            // completion.
            EventNext();
            return;
        }
        Anim_Move(InPosNum);
    }

    public void Anim_MoveOut(string InPosNum)
    {
        //換方向，一瞬間看向某個方向，不一定先換方向
        if (int.Parse(InPosNum) < int.Parse(NowPos))
        {
            DoEvent.AddEvent(new[] {"LookAt", "Left"});
        }
        else
        {
            DoEvent.AddEvent(new[] {"LookAt", "Right"});
        }
        //計算位置
        int Num = (int.Parse(NowPos));
        if (int.Parse(InPosNum) < 1)
        {
            //左下
            for (int i = (Num - 1); i >= 1; i--)
            {
                DoEvent.AddEvent(new[] {"Move", i.ToString()});
            }
        }
        else if (int.Parse(InPosNum) > 5)
        {
            //右下
            for (int i = Num; i <= 5; i++)
            {
                DoEvent.AddEvent(new[] {"Move", i.ToString()});
            }
        }
        DoEvent.AddEvent(new[] {"MoveOut", InPosNum});
        EventNext();
    }

    public void Anim_Move(string InPosNum)
    {
        // A target equal to the current slot queues nothing and moves straight on to any pending
        // step.
        if (InPosNum == NowPos)
        {
            EventNext();
            return;
        }
        int NowNum = (int.Parse(NowPos));
        int InNum = (int.Parse(InPosNum));
        if ((int.Parse(NowPos)) > (int.Parse(InPosNum)))
        {
            // One Move per slot passed, excluding the current one; for example 4 to 2 gives Move 3
            // then Move 2.
            for (int i = (NowNum - 1); i >= InNum; i--)
            {
                DoEvent.AddEvent(new[] {"Move", i.ToString()});
            }
        }
        else
        {
            for (int i = (NowNum + 1); i <= InNum; i++)
            {
                DoEvent.AddEvent(new[] {"Move", i.ToString()});
            }
        }
        // Alpha is kept, so a character placed off stage still fades in while it walks.
        ChangeColor(new Color(1, 1, 1, Self_Image.color.a));
        // The Jump ends the walk with a small hop in place.
        DoEvent.AddEvent(new[] {"Jump", "null"});
        EventNext();
    }

    //轉身看向
    public void Anim_LookAt(string InlookAt)
    {
        DoEvent.AddEvent(new[] {"LookAt", InlookAt});
        EventNext();
    }

    void EventNext()
    {
        //判定還有沒有事件，如果沒有傳送完成信號
        if (DoEvent.GetEventLen() == 0)
        {
            // Queue drained: end-of-sequence work runs before the story is told to continue.
            confirmLastEndDo();
            StoryAPI_NextDo();
            return;
        }
        string[] TempDo = DoEvent.GetNewEvent();
        if (TempDo[0] == "null" && TempDo[1] == "null")
        {
            StoryAPI_NextDo();
        }
        NowEventDo = TempDo;
        if (TempDo[0] == "LookAt")
        {
            Event_LookAt();
        }
        else if (TempDo[0] == "Move")
        {
            Event_Move();
        }
        else if (TempDo[0] == "MoveIn")
        {
            Event_MoveIn();
        }
        else if (TempDo[0] == "MoveOut")
        {
            Event_MoveOut();
        }
        else if (TempDo[0] == "Jump")
        {
            Event_Jump();
        }
        else if (TempDo[0] == "End")
        {
            // Schedules the story continuation after the given number of seconds; Run stays false,
            // so Update does nothing meanwhile.
            StoryAPI_NextDo(float.Parse(TempDo[1]));
        }
    }

    void Event_LookAt()
    {
        //如果不是和當前方向一樣，就轉身，意思是沒做任何動作
        if (NowLookAt != NowEventDo[1])
        {
            // The turn is animated by Update_ChangeLookAt, and NowLookAt only changes when it
            // ends.
            Run = true;
        }
        else
        {
            EventNext();
        }
    }

    void Event_Move()
    {
        //如果當前位置和移動目標不是同一個，就移動
        if (NowPos != NowEventDo[1])
        {
            // NowPos is set to the target at once, so later queued steps compare against the
            // target while this one is still animating.
            InitPos = transform.GetComponent<RectTransform>().anchoredPosition;
            MovePos = new Vector2(GetPosByPosID(NowEventDo[1]).x - InitPos.x, 0);
            Run = true;
            NowPos = NowEventDo[1];
        }
        else
        {
            EventNext();
        }
    }

    //移動進場
    void Event_MoveIn()
    {
        // Uses Move's setup; fading comes from Update_MoveIn.
        Event_Move();
    }

    void Event_Jump()
    {
        // A jump stays in place, so InitPos is both its start and its end.
        InitPos = transform.GetComponent<RectTransform>().anchoredPosition;
        Run = true;
    }

    void Event_MoveOut()
    {
        Event_Move();
        Run = true;
    }

    void Update()
    {
        // Run is false between steps, so frames do no work while waiting.
        if (Run)
        {
            Update_EventDoing();
        }
    }

    //推算執行動作
    void Update_EventDoing()
    {
        if (NowEventDo[0] == string.Empty)
        {
            return;
        }
        if (NowEventDo[0] == "LookAt")
        {
            Update_ChangeLookAt();
        }
        else if (NowEventDo[0] == "Move")
        {
            Update_MovePos();
        }
        else if (NowEventDo[0] == "MoveIn")
        {
            Update_MoveIn();
        }
        else if (NowEventDo[0] == "MoveOut")
        {
            Update_MoveOut();
        }
        else if (NowEventDo[0] == "Jump")
        {
            Update_Jump();
        }
    }

    void Update_ChangeLookAt()
    {
        //判定正在往哪裡轉
        if (NowLookAt == "Right")
        {
            //往左轉
            Vector3 AddRota = new Vector3(0, Time.deltaTime*-300, 0);
            // At 300 degrees per second a half turn takes about 0.6 s; once past 180, NowLookAt
            // flips and the next step starts.
            ToaleRota += AddRota.y;
            this.Self_RT.Rotate(AddRota);
            if (Mathf.Abs(ToaleRota) > 180)
            {
                Run = false;
                NowLookAt = "Left";
                EventNext();
                Self_RT.Rotate(new Vector3(0, -1, 0));
                ToaleRota = 0;
            }
        }
        else
        {
            //往右轉
            Vector3 AddRota = new Vector3(0, Time.deltaTime*300, 0);
            Self_RT.Rotate(AddRota);
            ToaleRota += AddRota.y;
            if (Mathf.Abs(ToaleRota) > 180)
            {
                Run = false;
                NowLookAt = "Right";
                EventNext();
                Self_RT.Rotate(new Vector3(0, 0, 0));
                ToaleRota = 0;
            }
        }
    }

    void Update_MovePos()
    {
        RectTransform Self_RT = gameObject.GetComponent<RectTransform>();
        if (_Time == 0)
        {
            return;
        }
        // Example: with _Time 0.5 and 0.02 s frames, progress grows by 0.04 per frame, about 25
        // frames. y = sin(π·p)·JumpH is 0 at both ends and JumpH at p = 0.5.
        MoveSpeed += Time.deltaTime/_Time; //0到1
        float x = MovePos.x*MoveSpeed;
        float y = Mathf.Sin(Mathf.PI*MoveSpeed)*JumpH;
        Self_RT.anchoredPosition = InitPos + new Vector2(x, y);
        if (MoveSpeed >= 1)
        {
            Run = false;
            // The last frame usually overshoots p = 1, so the position is snapped to the exact
            // end.
            Self_RT.anchoredPosition = new Vector2(InitPos.x + MovePos.x, InitPos.y + MovePos.y);
            MoveSpeed = 0;
            EventNext();
        }
    }
    
    void Update_Jump()
    {
        //移動
        RectTransform Self_RT = gameObject.GetComponent<RectTransform>();
        if (_Time == 0)
        {
            return;
        }
        // Runs at twice the speed, taking half of _Time, and peaks at 30% of JumpH, which is 9
        // units with the default 30.
        MoveSpeed += Time.deltaTime/_Time*2; //0到1
        float y = Mathf.Sin(Mathf.PI*MoveSpeed)*JumpH*0.3f;
        Self_RT.anchoredPosition = InitPos + new Vector2(0, y);
        if (MoveSpeed >= 1)
        {
            Run = false;
            Self_RT.anchoredPosition = InitPos;
            MoveSpeed = 0;
            EventNext();
        }
    }

    void Update_MoveIn()
    {
        RectTransform Self_RT = gameObject.GetComponent<RectTransform>();
        // InitPos.x + MovePos.x is the target x, so EndPoint is a third of it; for a target at
        // 300, a right-facing walk starts raising alpha by 10 per second once x passes InitPos.x -
        // 100.
        float EndPoint = (InitPos.x + MovePos.x)/3*1;
        if (NowLookAt == "Left")
        {
            if (Self_Image.color.a < 256)
            {
                if (Self_RT.anchoredPosition.x < InitPos.x - EndPoint)
                {
                    ChangeColor(new Color(Self_Image.color.r, Self_Image.color.g, Self_Image.color.b,
                                          Self_Image.color.a + Time.deltaTime*10));
                }
            }
        }
        else
        {
            if (Self_Image.color.a < 256)
            {
                if (Self_RT.anchoredPosition.x > InitPos.x - EndPoint)
                {
                    ChangeColor(new Color(Self_Image.color.r, Self_Image.color.g, Self_Image.color.b,
                                          Self_Image.color.a + Time.deltaTime*10));
                }
            }
        }
        Update_MovePos();
    }

    void Update_MoveOut()
    {
        RectTransform Self_RT = gameObject.GetComponent<RectTransform>();
        // Two thirds of the target x sets where fading out starts; alpha then falls by 8 per
        // second while the walk continues.
        float EndPoint = (InitPos.x + MovePos.x)/3*2;
        if (NowLookAt == "Left")
        {
            if (Self_Image.color.a > 0)
            {
                if (Self_RT.anchoredPosition.x < InitPos.x - EndPoint)
                {
                    ChangeColor(new Color(Self_Image.color.r, Self_Image.color.g, Self_Image.color.b,
                                          Self_Image.color.a - Time.deltaTime*8));
                }
            }
        }
        else
        {
            if (Self_Image.color.a > 0)
            {
                if (Self_RT.anchoredPosition.x > InitPos.x - EndPoint)
                {
                    ChangeColor(new Color(Self_Image.color.r, Self_Image.color.g, Self_Image.color.b,
                                          Self_Image.color.a - Time.deltaTime*8));
                }
            }
        }
        Update_MovePos();
    }

    //確認在結束時須做的事
    void confirmLastEndDo()
    {
        // Only a sequence whose last step was MoveOut removes the character through StoryScript.
        if (NowEventDo[0] == "MoveOut")
        {
            DelSelf();
        }
    }

    //呼叫StoryAPI的完成動畫(unsafe一個function不管可能死掉)
    void StoryAPI_NextDo()
    {
        FaAPI.AnimEnd_Next();
    }

    void StoryAPI_NextDo(float waitT)
    {
        // Invoke calls by name a method without parameters, so this runs the overload above after
        // waitT seconds.
        Invoke("StoryAPI_NextDo", waitT);
    }

    void DelSelf()
    {
        FaAPI.DelCharacterByObj(gameObject);
    }

    //從模型中取得座標
    Vector2 GetPosByPosID(string InPos)
    {
        // Enumerating a Transform yields its direct children, so this searches the children of
        // Position for the name "Pos" plus the id; the first match wins.
        foreach (Transform Rt in Position.GetComponentInChildren<Transform>())
        {
            if (Rt.gameObject.name == "Pos" + InPos)
            {
                return Rt.GetComponent<RectTransform>().anchoredPosition;
            }
        }
        return Vector2.zero;
    }

    void ChangeColor(Color InColor)
    {
        Self_Image.color = InColor;
        // Direct children that have an Image get the same colour, so attached parts dim and fade
        // with the body.
        foreach (Transform _self in Self_Image.gameObject.GetComponent<Transform>())
        {
            if (_self.gameObject.GetComponent<Image>())
            {
                _self.gameObject.GetComponent<Image>().color = InColor;
            }
        }
    }
}
