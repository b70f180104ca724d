/*
 * Describes a symbol kind placed in the scene: its sprites, link and long flags, sound names, hit
 * messages and overridable hit hooks. Events collects every instance once, on first access, and
 * caches the list, so instances created later are not included. GetEvent and GetEventByLink each
 * draw a random kind from that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FallingSymbolEvent : MonoBehaviour {
	public Sprite Icon;
	public Sprite Base;

	public bool isEventSymbol;
	public bool isMayLink;
	public bool isMayLong;
	public float Weight;

	public SymbolMsg Message;

	public string Sound_Perfect = "SymbolPerfect";
	public string Sound_Great = "SymbolGreat";
	public string Sound_Good = "SymbolGood";
	public string Sound_Bad = "SymbolBad";
	public string Sound_LongHit = "SymbolLongHit";
	public string Sound_Miss = "SymbolMiss";

	private static List<FallingSymbolEvent> _Events;
	public static List<FallingSymbolEvent> Events {
		get { 
			if (_Events == null) {
				_Events = new List<FallingSymbolEvent> ();
				var events = FallingSymbolEvent.FindObjectsOfType<FallingSymbolEvent> ();
				foreach (var e in events) {
					// Events here returns the already assigned _Events, so this does not start the
					// search again.
					Events.Add (e);
				}
			}
			return _Events;
		}
	}

	public static FallingSymbolEvent GetEvent() {
		List<FallingSymbolEvent> temp = new List<FallingSymbolEvent> ();
		foreach (var e in Events) {
			if (!e.isEventSymbol) {
				temp.Add (e);
			}
		}
		// Event symbols are excluded. Random.Range with integers excludes its maximum, so any
		// index drawn is valid, but with no candidates the empty list is indexed and throws.
		return temp [Random.Range (0, temp.Count)];
	}

	public static FallingSymbolEvent GetEventByLink() {
		List<FallingSymbolEvent> temp = new List<FallingSymbolEvent> ();
		foreach (var e in Events) {
			if (!e.isEventSymbol && e.isMayLink) {
				temp.Add (e);
			}
		}
		return temp [Random.Range (0, temp.Count)];
	}

	public virtual void OnPerfect() {
	}
	public virtual void OnGreat() {
	}
	public virtual void OnGood() {
	}
	public virtual void OnBad() {
	}
	public virtual void OnLongHit() {
	}
	public virtual void OnHit(float score) {
	}
	public virtual void OnMiss() {
	}

	/// <summary>
	/// Matching is exact and case-sensitive; any other string plays nothing.
	/// </summary>
	public void PlayHitMsg(string info) {
		switch (info) {
		case "Perfect": Message.Perfect.Play (); break;
		case "Great":   Message.Great.Play ();   break;
		case "Good":    Message.Good.Play ();    break;
		case "Bad":     Message.Bad.Play ();     break;
		case "Miss":    Message.Miss.Play ();    break;
		}
	}

	[System.Serializable]
	public class SymbolMsg {
		public HitMsgValue Perfect;
		public HitMsgValue Great;
		public HitMsgValue Good;
		public HitMsgValue Bad;
		public HitMsgValue Miss;

		[System.Serializable]
		public class HitMsgValue {
			public string Msg = string.Empty;
			public Color color = Color.white;

			/// <summary>
			/// Shows Msg in its colour through MsgDisplayer under the "HitMsg" key.
			/// </summary>
			public void Play() {
				MsgDisplayer.Display ("HitMsg", Msg, color);
			}
		}
	}
}
