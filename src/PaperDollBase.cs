/*
 * A body base asset listing its named faces. Its static helpers load every base from the Resources
 * folder Telrelin/PaperDoll/Base to list names, list assets, or find one by its Name field.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaperDollBase : ScriptableObject
{
	public string Name;
	public List<PaperDollFace> Face = new List<PaperDollFace>();

	public static List<string> GetNameList()
	{
		var nameList = new List<string>();
		var baseList = Resources.LoadAll<PaperDollBase>("Telrelin/PaperDoll/Base");
		foreach(var item in baseList)
		{
			nameList.Add(item.Name);
		}
		return nameList;
	}
	public static List<PaperDollBase> GetList()
	{
		var list = new List<PaperDollBase>();
		var data = Resources.LoadAll<PaperDollBase>("Telrelin/PaperDoll/Base");
		foreach (var item in data)
		{
			list.Add(item);
		}
		return list;
	}
	public static PaperDollBase Get(string _name)
	{
		var baseList = Resources.LoadAll<PaperDollBase>("Telrelin/PaperDoll/Base");
		foreach (var item in baseList)
		{
			if (item.Name == _name)
			{
				return item;
			}
		}
		// Returns null when no base has that Name; each call loads the folder again.
		return null;
	}
}
