/*
 * Sets the ambient sky colour and halves it while any dark key is held. Keys let several callers
 * darken at once, and full light returns only when the last key is cancelled.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageLighting
{
    static Color CurrentLight = Color.white;
    public static bool isCloseLight = false;
	public static void SetColor(Color c)
	{
		// With stage lighting off, the stored colour is not updated either.
		if (!GameSetting.stageLight)
			return;
		CurrentLight = c;
		RenderSettings.ambientSkyColor = DarkKeys.Count > 0 ? c * 0.5f : c;
	}

	static List<string> DarkKeys = new List<string>();
	public static void SetDark(string key)
	{
		if (!DarkKeys.Contains(key))
		{
			DarkKeys.Add(key);
			RenderSettings.ambientSkyColor = CurrentLight * 0.5f;
		}
	}
	public static void CancleDark(string key)
	{
		DarkKeys.Remove(key);
		if (DarkKeys.Count == 0)
		{
            RenderSettings.ambientSkyColor = CurrentLight;
		}
	}
	public static void CancelAllDark()
	{
		DarkKeys.Clear();
		RenderSettings.ambientSkyColor = CurrentLight;
	}
}
