/*
 * A named character look made of a base with several faces and a list of fitting overlays. Blender
 * bakes each face with every fitting layered on in list order and stores the result under the face
 * name for the indexer. Each added fitting rebakes all faces. Clear empties both the fittings and
 * the baked textures.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PaperDoll
{
    public string Name;
	public PaperDollBase Base;
	public List<PaperDollFitting> Fittings = new List<PaperDollFitting>();
	Dictionary<string, Texture2D> Blenders = new Dictionary<string, Texture2D>();
	public void Blender()
	{
		if (Base == null)
			return;
		foreach (var face in Base.Face)
		{
			Texture2D blender = face.Face;
			foreach (var fit in Fittings)
			{
				blender = Blender2D.Blender(blender, fit.texture);
			}
			Blenders[face.Name] = blender;
		}
	}
	public void AddFitting(string fitting)
	{
		AddFitting(PaperDollFitting.Get(fitting));
	}
	public void AddFitting(PaperDollFitting fitting)
	{
		Fittings.Add(fitting);
		Blender();
	}
	public void Clear()
	{
		Fittings.Clear();
		Blenders.Clear();
	}
	/// <summary>
	/// Returns null for an unknown face name, or before Blender has run.
	/// </summary>
	public Texture2D this[string key]
	{
		get
		{
			if (Blenders.ContainsKey(key))
				return Blenders[key];
			else
				return null;
		}
	}

    public PaperDoll Clone()
    {
        var newDoll = new PaperDoll();
        CopyData(this, newDoll);
        return newDoll;
    }
    public void Reset()
    {
        PaperDollSystem.ResetPaperDoll(this);
    }

    /// <summary>
    /// Fresh collections are made, so later changes to one doll's fitting list do not reach the
    /// other. The fitting objects and baked textures are the same references in both dolls.
    /// </summary>
    public static void CopyData(PaperDoll _from,PaperDoll _to)
    {
        _to.Name = _from.Name;
        _to.Base = _from.Base;
        _to.Fittings = new List<PaperDollFitting>();
        _to.Blenders = new Dictionary<string, Texture2D>();
        foreach (var item in _from.Fittings)
        {
            _to.Fittings.Add(item);
        }
        foreach (KeyValuePair<string, Texture2D> kvp in _from.Blenders)
        {
            _to.Blenders[kvp.Key] = kvp.Value;
        }
    }
}
