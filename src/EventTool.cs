using System.Collections.Generic;

public class EventTool{
    private List<string[]> DoEvent = new List<string[]>();
    /// <summary>
    /// 將事件存入 列表
    /// </summary>
    /// <param name="InEvent">事件[0] 發生時機 [1] 事件名稱 [後面是事件需要的參數]</param>
    public void AddEvent(string[] InEvent){
        DoEvent.Add(InEvent);
    }
    /// <summary>
    /// 取得新的內一個事件
    /// </summary>
    /// <returns>事件[0] 發生時機 [1] 事件名稱 [後面是事件需要的參數]</returns>
    public string[] GetNewEvent(){
        // An empty queue returns the pair {"null","null"} and never null, so callers can check the
        // event name against it.
        if(DoEvent.Count == 0){return new string[]{"null","null"};}
        string[] nextEvent = DoEvent[0];
        // Events are taken first in, first out.
        DoEvent.RemoveAt(0);
        return nextEvent;
    }
    /// <summary>
    /// 取得事件數長度
    /// </summary>
    /// <returns>事件數長度</returns>
    public int GetEventLen(){
        return DoEvent.Count;
    }
    /// <summary>
    /// 清空所有事件
    /// </summary>
    public void EventClear(){
        DoEvent.Clear();
    }
}
