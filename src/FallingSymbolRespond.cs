/*
 * Holds a group's result: its end time and score.
 */
using UnityEngine;

public class FallingSymbolRespond {
	public FallingSymbolGroup Group;
	public float EndTime;
	public float Score;
}
