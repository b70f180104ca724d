/*
 * Pairs a face name with its texture for a PaperDollBase.
 */
using UnityEngine;
[System.Serializable]
public class PaperDollFace
{
	public string Name;
	public Texture2D Face;
}
