/*
 * Hit effect that starts at scale 2 and shrinks by five times NormalTime each frame, destroying
 * itself at 0. Create clones this object at a given position under the same parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingSymbolHit : MonoBehaviour {
	public Image Hit;
	public RectTransform rectTransform {
		get {
			return GetComponent<RectTransform> ();
		}
	}

	private float scale = 2.0f;
	public FallingSymbolLink Create(Vector3 position) {
		var newHit = GameObject.Instantiate (gameObject);

		var newTransform = newHit.GetComponent<RectTransform>();
		newTransform.SetParent (transform.parent);
		newTransform.localScale = Vector3.one;

		newTransform.anchoredPosition = position;
		newTransform.sizeDelta = rectTransform.sizeDelta;

		newHit.SetActive (true);

		return newHit.GetComponent<FallingSymbolLink> ();
	}

	void Update() {
		scale -= BulletTime.NormalTime * 5;
		transform.localScale = Vector3.one * scale;
		if (scale <= 0) {
			GameObject.Destroy (gameObject);
		}
	}
}
