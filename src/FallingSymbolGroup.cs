using UnityEngine;
using System.Collections.Generic;

public class FallingSymbolGroup : MonoBehaviour {
	public AttackEvent SkillEvent;
	public List<FallingSymbolQueue> symbols = new List<FallingSymbolQueue>();

	private static Dictionary<string, FallingSymbolGroup> groups = new Dictionary<string, FallingSymbolGroup>{};
	/// <summary>
	/// Registers this group with FallingSystem.main and returns the handle used to report the
	/// result.
	/// </summary>
	public FallingSymbolRespond AddFallingSystem() {
		return FallingSystem.main.AddSymbolGroup (this);
	}

	/// <summary>
	/// Counts the symbols a group produces. A Single counts as 1, a LinkTail is counted by its
	/// head, and every other type counts as length + 1.
	/// </summary>
	public int Length {
		get {
			int len = 0;
			foreach (var q in symbols) {
				switch (q.type) {
				case FallingSymbolType.Single:
					len += 1;
					break;
				case FallingSymbolType.LinkTail:
					break;
				default:
					len += q.length + 1;
					break;
				}
			}
			return len;
		}
	}

	/// <summary>
	/// The result is cached by object name. If no object has that name, the lookup throws, because
	/// nothing is stored.
	/// </summary>
	public static FallingSymbolGroup GetGroup(string groupName) {
		if (!groups.ContainsKey (groupName)) {
			foreach (var obj in FallingSymbolGroup.FindObjectsOfType<FallingSymbolGroup>()) {
				if (obj.name == groupName) {
					groups [groupName] = obj;
					break;
				}
			}
		}
		return groups [groupName];
	}
}
