/*
 * Asset holding the preset dolls. Main loads it from Telrelin/PaperDoll/DollList on every access,
 * and GetDoll indexes its Data list directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaperDollList : ScriptableObject
{
	static public PaperDoll GetDoll(int id)
	{
		return Main.Data [id];
	}
    static public PaperDollList Main
    {
        get
        {
            return Resources.Load<PaperDollList>("Telrelin/PaperDoll/DollList");
        }
    }
	public List<PaperDoll> Data = new List<PaperDoll>();
}
