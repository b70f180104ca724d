/*
 * One serializable group entry: its event, type, length and the respond it reports to. Clone
 * leaves respond unset.
 */
using UnityEngine;

[System.Serializable]
public class FallingSymbolQueue {
	public FallingSymbolEvent symbol;
	public FallingSymbolType type;
	public int length;
	public FallingSymbolRespond respond;

	public FallingSymbolQueue(FallingSymbolEvent s, FallingSymbolType t, int l) {
		symbol = s;
		type = t;
		length = l;
	}
	public FallingSymbolQueue Clone() {
		return new FallingSymbolQueue (symbol, type, length);
	}
}
