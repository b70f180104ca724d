/*
 * Holds the icon and base images of a symbol skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class FallingSymbolSkin : MonoBehaviour {
	public Image Icon;
	public Image Base;
}
