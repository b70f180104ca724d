/*
 * An overlay asset with a type, texture and sprite. Its static helpers load all fittings from
 * Telrelin/PaperDoll/Fitting to list names of one type or to find one by asset object name.
 */
using System.Collections.Generic;
using UnityEngine;

public class  PaperDollFitting : ScriptableObject
{
    public PaperDollFittingType type;
    public Texture2D texture;
    public Sprite sprite;

    public static List<string> GetNameListByType(PaperDollFittingType typ)
    {
        var nameList = new List<string>();
        var data = Resources.LoadAll<PaperDollFitting>("Telrelin/PaperDoll/Fitting");
        foreach (var item in data)
        {
            if(item.type == typ)
                nameList.Add(item.name);
        }
        return nameList;
    }
    public static PaperDollFitting Get(string _name)
    {
        var list = Resources.LoadAll<PaperDollFitting>("Telrelin/PaperDoll/Fitting");
        foreach(var item in list)
        {
            if(item.name == _name)
            {
                return item;
            }
        }
        // Returns null when no fitting asset has that name.
        return null;
    }
}
