/*
 * Moves one symbol across a UI lane and handles its visuals. The constructor clones a skin
 * template under the same parent and places it at view width times its progress. It also stores
 * the base colour and hides the base until it fades in. Each frame FallingUpdate advances the
 * progress and fades the symbol. EndSymbol either brightens a linked line or starts
 * FeatOutUpdate's shrink, and Del destroys the object. Link pairs a head and a tail in both
 * directions.
 */
using UnityEngine;

public class FallingSymbol {
	public FallingSymbolEvent SymbolEvent;
	public RectTransform transform;
	public FallingSymbolSkin Skin;
	public FallingSymbolQueue queue;


	public float TimeValue;
	public float Long;
	public float FallingTime;
	public Color color;
	public int Length;
	public FallingSymbolType Type;

	public bool isEndSymbol;
	public bool isFeatOut;
	public bool isDel;

	public FallingSymbol LinkSymbol;
	public FallingSymbolLink LinkLine;

	private float OutScale = 0.75f;

	/// <summary>
	/// val is the starting progress, where 0 to 1 spans the lane; ft is the progress gained per
	/// unit of BulletTime.NormalTime. The y position comes from the template.
	/// </summary>
	public FallingSymbol(FallingSymbolEvent indata, FallingSymbolSkin obj, float val, float ft, FallingSymbolType type) {
		Type = type;
		SymbolEvent = indata;
		var objTransform = obj.GetComponent<RectTransform> ();
		var skin = GameObject.Instantiate (obj.gameObject);
		Skin = skin.GetComponent<FallingSymbolSkin> ();
		Skin.Base.sprite = SymbolEvent.Base;
		Skin.Icon.sprite = SymbolEvent.Icon;

		skin.SetActive (true);
		skin.transform.SetParent (obj.transform.parent);
		skin.transform.localScale = Vector3.one;

		transform = skin.GetComponent<RectTransform> ();
		var pos = objTransform.anchoredPosition;
		pos.x = ViewInfo.UiViewScale.x * val;
		transform.anchoredPosition = pos;
		transform.sizeDelta = objTransform.sizeDelta;
		TimeValue = val;
		FallingTime = ft;

		color = Skin.Base.color;
		Skin.Base.color = Color.clear;

		Skin.transform.localScale = Vector3.one * OutScale;
	}

	public void FallingUpdate(float direction) {
		if (isFeatOut) {
			FeatOutUpdate ();
			return;
		}
		Vector2 s = ViewInfo.UiViewScale;
		float step = FallingTime * BulletTime.NormalTime;
		TimeValue += step;
		var pos = transform.anchoredPosition;
		// direction > 0 runs left to right and any other value mirrors it: with width 1000 and
		// progress 0.25, x is 250 or 750.
		if (direction > 0) {
			pos.x = (s.x) * TimeValue;
		} else {
			pos.x = s.x - s.x * TimeValue;
		}
		transform.anchoredPosition = pos;

		var newColor = color;
		// Fades in over progress 0 to 0.1 and out over 0.9 to 1, so at 0.05 or 0.95 alpha is half
		// the stored alpha. The clamp also caps alpha raised by hits.
		if (TimeValue <= 0.1f) {
			newColor.a = color.a * TimeValue * 10;
		} else if (TimeValue >= 0.9f) {
			newColor.a = color.a * (1 - TimeValue) * 10;
		}
		newColor.a = Mathf.Clamp (newColor.a, 0, 1);
		Skin.Base.color = newColor;
	}
	public void EndSymbol(bool GoodHit) {
		isEndSymbol = true;
		if (LinkLine == null) {
			isFeatOut = true;
			return;
		}

		if (GoodHit) {
			color += new Color(0.4f, 1, 0.5f, 0.5f);
			// Adds a quarter of the alpha the line is missing, so 0.2 becomes 0.4.
			var newalpha = (1 - LinkLine.Link.color.a) / 4;
			LinkLine.Link.color += new Color(0, 0, 0, newalpha);
			LinkLine.LineSize = 0.2f;
			Skin.transform.localScale = Vector3.one * 0.6f;
		} else {
			isFeatOut = true;
		}
	}
	public void OnLongHit() {
		// Needs LinkLine to be set; each call lowers the line's green and blue by 0.1, shifting it
		// toward red.
		LinkLine.Link.color += new Color (0, -0.1f, -0.1f, 0);
		color += new Color(0.4f, 1, 0.5f, 0.5f);
	}

	public void FeatOutUpdate() {
		// Shrinks from 0.75 by twice NormalTime per call and stops at 0.
		OutScale = Mathf.Max(0, OutScale - BulletTime.NormalTime * 2);
		Skin.transform.localScale = Vector3.one * OutScale;
	}

	public void Del() {
		GameObject.Destroy (transform.gameObject);
		isEndSymbol = true;
		isDel = true;
	}

	public float GetPosX(Direction2D dir) {
		Vector2 s = ViewInfo.UiViewScale;
		if (dir == Direction2D.LeftToRight) {
			return s.x * (TimeValue);
		} else {
			return s.x - s.x * (TimeValue);
		}
	}

	public float GetLongX(Direction2D dir) {
		Vector2 s = ViewInfo.UiViewScale;
		if (dir == Direction2D.LeftToRight) {
			// The tail end lies Long behind the head: progress 0.5, Long 0.2 and width 1000 give
			// 300.
			return s.x * (TimeValue - Long);
		} else {
			return s.x - s.x * (TimeValue - Long);
		}
	}

	public static void Link(FallingSymbol head, FallingSymbol tail) {
		head.LinkSymbol = tail;
		tail.LinkSymbol = head;
	}
}
