/*
 * Caches baked dolls in a static dictionary keyed by name. GetDoll(name) clones the matching
 * preset from DollList on first use. GetDoll(base, head, body) builds a doll from parts under a
 * key that joins the three strings. ResetPaperDoll copies a preset's data back onto an existing
 * doll and rebakes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaperDollSystem: MonoBehaviour
{
	static Dictionary<string, PaperDoll> Dolls = new Dictionary<string, PaperDoll>();

	public static PaperDoll GetDoll(string name)
	{
		if (!Dolls.ContainsKey(name))
			LoadData(name);
		// If no preset has this name, LoadData adds nothing and this lookup throws
		// KeyNotFoundException.
		return Dolls[name];
	}
	public static PaperDoll GetDoll(string baseName, string Head, string Body)
	{
		string name = baseName + Head + Body;
		if (!Dolls.ContainsKey(name))
		{
			Dolls[name] = NewDoll(baseName, Head, Body);
			Dolls[name].Blender();
		}
		return Dolls[name];
	}
	static PaperDoll NewDoll(string baseName, string Head, string Body)
	{
		var doll = new PaperDoll();
		doll.Name = baseName + Head + Body;
		doll.Base = PaperDollBase.Get(baseName);
		// A part name of "None" leaves that slot empty.
		if (Head != "None")
			doll.AddFitting(Head);
		if (Body != "None")
			doll.AddFitting(Body);

        return doll;
	}
	static void LoadData(string name)
	{
		var list = Resources.Load<PaperDollList>("Telrelin/PaperDoll/DollList");
		foreach (var item in list.Data)
		{
			if (item.Name == name)
			{
				Dolls[name] = item.Clone();
				Dolls[name].Blender();
			}
		}
	}
	public static void ResetPaperDoll(PaperDoll doll)
	{
		var list = Resources.Load<PaperDollList>("Telrelin/PaperDoll/DollList");
		foreach (var item in list.Data)
		{
			if (doll.Name == item.Name)
			{
				PaperDoll.CopyData(item, doll);
				doll.Blender();
				break;
			}
		}
	}
}
