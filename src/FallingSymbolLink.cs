/*
 * Draws a bar between two symbols, or behind one long symbol, and keeps it in place. Create clones
 * the template under the same parent, SetSymbols picks the mode, and LocateUpdate re-places and
 * re-sizes the bar each frame. Once its symbols have ended, Update shrinks its thickness and then
 * destroys it, setting isDel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingSymbolLink : MonoBehaviour {
	private FallingSymbol SymbolA;
	private FallingSymbol SymbolB;
	public Image Link;
	private bool isFeatOut = false;
	private bool isOne = false;
	public bool isDel = false;
	public bool isLong = false;

	public RectTransform rectTransform {
		get {
			return GetComponent<RectTransform> ();
		}
	}
	public float LineSize {
		get {
			return Link.rectTransform.anchorMax.y - Link.rectTransform.anchorMin.y;
		}
		set {
			// Keeps the bar vertically centred: 0.2 gives offset 0.4 and anchors from 0.4 to 0.6,
			// with no extra height.
			float offset = (1 - Mathf.Clamp (value, 0, 1)) / 2;
			rectTransform.anchorMax = Vector2.up * (1 - offset);
			rectTransform.anchorMin = Vector2.up * offset;
			rectTransform.sizeDelta = new Vector2 (rectTransform.sizeDelta.x, 0);
		}
	}

	public void LocateUpdate(Direction2D dir) {
		var aPos = SymbolA.GetPosX (dir);
		var newPos = Link.rectTransform.anchoredPosition;
		// Single mode: the width is the distance from head to tail, and the pivot chosen in
		// SetSymbols makes the bar extend back toward the tail.
		if (isOne) {
			float aLongPos = SymbolA.GetLongX (dir);
			newPos.x = aPos;
			Link.rectTransform.anchoredPosition = newPos;

			var len = Mathf.Abs (aPos - aLongPos);
			Link.rectTransform.sizeDelta = new Vector2 (len, Link.rectTransform.sizeDelta.y);
			if (SymbolA.isEndSymbol) {
				FeatOut ();
			}
		} else {
			var bPos = SymbolB.GetPosX (dir);
			// Pair mode: the bar starts at the lower x and spans the gap, so 300 and 500 give x
			// 300 and width 200.
			var x = Mathf.Min (aPos, bPos);
			newPos.x = x;
			Link.rectTransform.anchoredPosition = newPos;
			var len = Mathf.Abs (aPos - bPos);
			Link.rectTransform.sizeDelta = new Vector2 (len, Link.rectTransform.sizeDelta.y);
			if (SymbolA.isEndSymbol && SymbolB.isEndSymbol) {
				FeatOut ();
			}
		}

		if (isLong) {
			// Thickness pulses between 0.55 and 0.75 twice per second.
			LineSize = 0.65f + Mathf.Sin (Time.time * Mathf.PI * 4) * 0.1f;
		}
	}

	public FallingSymbolLink Create() {
		var newLink = GameObject.Instantiate (gameObject);

		var newTransform = newLink.GetComponent<RectTransform>();
		newTransform.SetParent (transform.parent);
		newTransform.anchoredPosition = rectTransform.anchoredPosition;
		newTransform.localScale = Vector3.one;
		newTransform.sizeDelta = rectTransform.sizeDelta;

		newLink.SetActive (true);
		return newLink.GetComponent<FallingSymbolLink> ();
	}

	public void SetSymbols(FallingSymbol symbolA, FallingSymbol symbolB) {
		SymbolA = symbolA;
		SymbolB = symbolB;
		isOne = false;
	}
	public void SetSymbols(FallingSymbol symbolA, Direction2D dir) {
		SymbolA = symbolA;
		isOne = true;
		if (dir == Direction2D.LeftToRight) {
			Link.rectTransform.pivot = new Vector2 (1, 0.5f);
		} else {
			Link.rectTransform.pivot = new Vector2 (0, 0.5f);
		}
		
	}

	private void FeatOut() {
		isFeatOut = true;
	}

	void Update() {
		if (isFeatOut) {
			LineSize = Mathf.Max (0, LineSize - BulletTime.NormalTime);
			if (LineSize <= 0) {
				GameObject.Destroy (gameObject);
				isDel = true;
			}
		}
	}
}
