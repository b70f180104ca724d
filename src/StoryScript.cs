/*
 * Plays a story scene one StoryData line at a time, driving dialog boxes, speaker names, character
 * objects, narration fades, choice buttons and the skip and history buttons. Next takes the next
 * line into NowData, and Run dispatches on its Type. Talk and choice lines queue string-pair
 * events in DoEvent, and each later Next call runs one of them. State is shared through
 * NowEventType and three flags: isTypewriterMod while text is typing, isTriangle while the marker
 * blinks and isSkip while fast-forwarding. Move and narration steps block Next until AnimEnd_Next.
 * When the lines run out, End clears the scene and calls FaScript.Exit_Story.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StoryScript : MonoBehaviour
{
		public StoryAPI FaScript;
		private string PlayerName="玩家";
		/// <summary>
		/// Lines still to play. Next removes them from the front, and a GoXML answer action
		/// replaces the whole list.
		/// </summary>
		private List<StoryData> RunData = new List<StoryData> ();

		public GameObject[] WhoLs;
		public GameObject[] DialogBoxLs;
		public GameObject[] DialogLs;
		public Image Background;
		public Image Narration;
		public GameObject HitTrigger;
		public GameObject PositionLs;
		public GameObject ActLs;
		public GameObject BornPositionFA;
		public GameObject QABtn;
		public GameObject BornQABtn;
		public GameObject SkipBtn;
		public GameObject HistroyBtn;

		List<GameObject> Act = new List<GameObject> ();
		List<string> HistoryTalk = new List<string> ();
		private LoadXML_Story LoadXML;

		private EventTool DoEvent = new EventTool ();
		List<GameObject> AnsBtnList = new List<GameObject> ();

		/// <summary>
		/// Update calls Next while SW is true and RunSW is false. RunSW turns true when a line is
		/// taken, and End clears both.
		/// </summary>
		private bool SW = false;
		private bool RunSW = false;
		private bool isFadeIn = false;

		/// <summary>
		/// True while TypewriterMod is still appending characters; clearing it makes the coroutine
		/// stop at its next check.
		/// </summary>
		private bool isTypewriterMod = false;
		private bool isTriangle = false;
		private bool isSkip = false;

		private string NowContent = string.Empty;

		public void Init (string InStoryName)
		{
				// SW is set before Next(), so a story with no lines stays ended; the first line is
				// started here and Update only takes over afterwards.
				RunData = LoadXMLByName (InStoryName);
				isSkip = false;
				SW = true;
				Next ();
		}

		public void Init_isPassers (string InContent)
		{
				// Replaces any queued lines with a single PassersTalk line whose other fields hold
				// "null". Unlike Init, Next runs before SW is set and isSkip is not reset.
				RunData.Clear ();
				RunData.Add (new StoryData ("null", "null", "null", "null", "null", "PassersTalk", InContent));
				Next ();
				SW = true;
		}

		public void AnimEnd_Next ()
		{
				// Resetting NowEventType lets Next get past its early return for move and
				// narration steps.
				NowEventType = "null";
				Next ();
		}

		public void QA_Next (Text InAnswer)
		{
				// Receives the clicked button's Text. Leaving the QA state lets the Next called
				// from ConfirmAnswerDo take a new line, and the buttons are removed before the
				// answer's actions run.
				NowEventType = "null";
				isSkip = false;
				SW = false;
				DelAllAnsBtn ();
				ConfirmBtnDo (InAnswer.text);
		}

		public List<string> GetHistory ()
		{
				// Returns the list itself, so callers see later additions.
				return HistoryTalk;
		}

		public void Next ()
		{

				// While skipping, this block is bypassed, so the typing state and queued talk
				// events are ignored.
				if (!isSkip) {
						Next_Init ();
						// Move and narration steps continue only through AnimEnd_Next, so a call
						// here just hides the marker.
						if (NowEventType == "move" ||
								NowEventType == "narration") {
								return;
						}
						// A call while text is typing finishes the line at once instead of
						// advancing.
						if (isTypewriterMod) {
								Next_TypewriterMod ();
								return;
						}

						if (DoEvent.GetEventLen () != 0) {
								Next_Event ();
								return;
						}
				}
				// A QA line stays in this state until QA_Next, so calls here only run its
				// remaining queued event and never take a new line.
				if (NowEventType == "QA") {
						if (DoEvent.GetEventLen () != 0) {
								Next_Event ();
						}
						return;
				}

				CloseBtn ();

				if (RunData.Count == 0) {
						Debug.Log ("END");
						End ();
				} else {
						RunSW = true;
						NowData = RunData [0];
						RunData.RemoveAt (0);

						Run ();
				}
		}


		public void DelCharacterByObj (GameObject InAct)
		{
				Act.Remove (InAct);
				Destroy (InAct);
		}


		/// <summary>
		/// データの回収
		/// </summary>

		StoryData NowData;

				
		public void Btn_Skip ()
		{
				// NowData must already hold a line. Skipping is refused on a choice line.
				// Otherwise, pending events and typing are dropped, and Next runs lines through
				// isSkip_Run until a QA line or the end.
				if (NowData.Type == "QA") {
						return;
				}
				isSkip = true;
				closeUI ();

				DoEvent.EventClear ();
				isTypewriterMod = false;
				isTriangle = false;
				Next ();
		}


		public void Btn_CloseHistory ()
		{
				// NowLookDialog and NowLookTriangle must already be set by an earlier talk line.
				NowLookDialog.GetComponent<Text> ().text = NowContent;
				isTriangle = true;
				isTypewriterMod = false;
				RunTriangle ();
		}



		private void Next_Event ()
		{
				// Each event is a two-string array of kind and argument; kinds not listed below
				// have no effect.
				string[] Event = DoEvent.GetNewEvent ();
				switch (Event [0]) {
				case "isNarration":
						closeUI ();
						DelAllCharacter ();
						// "RollInt" fades the narration image in and any other argument fades it
						// out. Update does the fade and calls AnimEnd_Next at alpha 1 or 0. The
						// Next below only hides the marker, since NowEventType is now narration.
						if (Event [1] == "RollInt") {
								Narration.gameObject.SetActive (true);
								NowEventType = "narration";
								isFadeIn = true;
						} else {
								Narration.gameObject.SetActive (true);
								NowEventType = "narration";
								isFadeIn = false;
						}
						Next ();
						break;

				case "Talk":
						OpenBtn ();
						Event_Talk ();
						break;

				case "LookAt":
						Event_LookAt ();
						break;

				case "QA":
						OpenBtn ();
						Event_QA ();
						break;

				default:
						break;
	


				}
		}
	

		public GameObject NowLookDialogBox;
		public GameObject NowLookDialog;
		public GameObject NowLookWho;
		public Image NowLookTriangle;

		private void Next_Init ()
		{
				isTriangle = false;
				if (NowLookTriangle) {
						NowLookTriangle.gameObject.SetActive (false);
				}
		}


		/// <summary>
		/// Read by Next and Update. It holds "null", "talk", "move", "narration" or "QA", or a
		/// skipped line's own Type.
		/// </summary>
		private string NowEventType = "null";

		private void Run ()
		{	
				// Each skipped non-QA line is applied at once and Next is called again. A skip
				// therefore recurses once per line until it reaches a QA line or runs out.
				if (isSkip) {
						if (NowData.Type != "QA") {
								isSkip_Run ();
								Next ();
								return;
						}
				}
	
				switch (NowData.Type) {
				case "Talk":
						RunTalk ();
						break;
				case "Move":
						RunMove ();
						break;
				case "MoveIn":
						RunMoveIn ();
						break;
				case "MoveOut":
						RunMoveOut ();
						break;
				case "QA":
						RunQA ();
						break;
				case "Disappear":
						RunDisappear ();
						break;
				case "PassersTalk":
						RunPassersTalk ();
						break;

				}
		}


		private void isSkip_Run ()
		{
				// Applies a line's end state without animation. Disappear removes the character,
				// and other lines with a character create it, or place and turn it at once.
				if (NowData.Type == "Disappear") {
						GameObject Gone = GetCharacterByName (NowData.Character + "_" + NowData.Name);
						if (Gone != null) {
								DelCharacterByObj (Gone);
						}
				} else if (NowData.Character != "null") {
						if (!ConfirmCharacter (NowData.Character, NowData.Name)) {
								BornCharacter (NowData.Character, NowData.Name, NowData.Position, NowData.LookAt);

						} else {
								GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
								CharacterScript ChaScript = Obj.GetComponent<CharacterScript> ();
								ChaScript.Set_Pos (NowData.Position);
								ChaScript.Set_LookAt (NowData.LookAt);	

						}
				}
				// History gets the raw Content, without the @PlayerName@ replacement that
				// Event_Talk applies.
				if (NowData.Content != "null") {
						if (NowData.Name != "null") {
								HistoryTalk.Add (NowData.Name + " : " + NowData.Content);
						} else {
								HistoryTalk.Add (NowData.Content);
						}
				}
				NowEventType = NowData.Type;
				isTriangle = false;
		}

		private void RunTalk ()
		{
				if (isSkip) {
						return;
				}

				if (NowLookDialogBox) {
						NowLookDialogBox.SetActive (false);
				}
				if (NowLookDialog) {
						NowLookDialog.gameObject.SetActive (false);
				}
				if (NowLookTriangle) {
						NowLookTriangle.gameObject.SetActive (false);
				}
				if (NowLookWho) {
						NowLookWho.gameObject.SetActive (false);
				}
				NowEventType = "talk";
				
				// Character lines turn the speaker before talking. Lines without one become
				// narration wrapped in a fade-in and a fade-out, so such a line runs as fade in,
				// text, fade out.
				if (NowData.Character != "null") {
						DoEvent.AddEvent (new string[2]{ "LookAt", NowData.LookAt });
						DoEvent.AddEvent (new string[2]{ "Talk", "null" });

				} else {
						DoEvent.AddEvent (new string[2]{ "isNarration", "RollInt" });
						DoEvent.AddEvent (new string[2]{ "Talk", "null" });
						DoEvent.AddEvent (new string[2]{ "isNarration", "RollOut" });
				}
				Next ();
		}

		private void RunPassersTalk ()
		{
		}


		private void RunQA ()
		{
				// Stops any pending RunTriangle blink from the previous line.
				CancelInvoke ();

				NowEventType = "QA";
				DoEvent.AddEvent (new string[2]{ "QA", "null" });
				Next ();

		}

		private void RunMove ()
		{
				CloseTalkUI ();
				GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				// A missing character is created at its target position, then looked up again so
				// Obj refers to the new object.
				if (Obj == null) {

						BornCharacter (NowData.Character, NowData.Name, NowData.Position, NowData.LookAt);
				}
				Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				CharacterScript CS = Obj.GetComponent ("CharacterScript") as CharacterScript;
				CS.Anim_Move (NowData.Position);
				if (NowLookDialogBox) {
						NowLookDialogBox.SetActive (false);
				}
				if (NowLookDialog) {
						NowLookDialog.gameObject.SetActive (false);
				}
				if (NowLookTriangle) {
						NowLookTriangle.gameObject.SetActive (false);
				}
				if (NowLookWho) {
						NowLookWho.gameObject.SetActive (false);
				}

				NowEventType = "move";
		}

		private void RunMoveIn ()
		{
				CloseTalkUI ();
				GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				if (Obj == null) {
						string Count;
						// A new character starts at position "0" when facing Right and at "6"
						// otherwise; Anim_MoveIn then takes it to the line's Position.
						if (NowData.LookAt == "Right") {
								Count = "0";
						} else {
								Count = "6";
						}
						BornCharacter (NowData.Character, NowData.Name, Count, NowData.LookAt);
				}
				Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				CharacterScript CS = Obj.GetComponent ("CharacterScript") as CharacterScript;
				CS.Anim_MoveIn (NowData.Position);

				NowEventType = "move";
		}

		private void RunMoveOut ()
		{
				CloseTalkUI ();
				GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				// Without the character, no animation starts, NowEventType is left as it is and
				// Next is not called.
				if (Obj == null) {
						return;
				}
				CharacterScript CS = Obj.GetComponent ("CharacterScript") as CharacterScript;
				CS.Anim_MoveOut (NowData.Position);

				NowEventType = "move";
		}

		private void RunDisappear ()
		{
				CloseTalkUI ();
				GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				if (Obj == null) {
						return;
				}
				// Unlike a move, removal finishes at once, so Next goes straight on to the next
				// line.
				DelCharacterByObj (Obj);
				Next ();
		}

		private CharacterScript NowSpeaker;//今話しているキャラ

		private void Event_Talk ()
		{
				OpenBtn ();

				if (NowData.Name != "null") {
						DisplayName (NowData.Name);
				} else {
						DisplayName (string.Empty);
				}

		
		
				if (NowData.Content != "null") {
						NowContent = confirmTalk (NowData.Content);
						DisplayContent (NowContent);

						if (NowData.Name != "null") {
								HistoryTalk.Add (NowData.Name + " : " + NowContent);
						} else {
								HistoryTalk.Add (NowContent);
						}
				} else {
						// With no text, the box and text are hidden; DisplayName above has already
						// set NowLookDialogBox.
						NowLookDialogBox.SetActive (false);

						NowLookDialog.gameObject.SetActive (false);
				}

				if (NowData.Character != "null") {
						if (!ConfirmCharacter (NowData.Character, NowData.Name)) {

								BornCharacter (NowData.Character, NowData.Name, NowData.Position, NowData.LookAt);

						}
				}

				// The previous speaker is cleared before the current one is flagged, so these
				// calls leave at most one character talking.
				if (!(NowSpeaker == null)) {
						NowSpeaker.isTalk (false);
				}


				// Characters are found by the object name "Character_Name" that BornCharacter
				// gives them.
				GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				if (!(Obj == null)) {
						CharacterScript CS = Obj.GetComponent ("CharacterScript") as CharacterScript;

						CS.isTalk (true);
						NowSpeaker = CS;
				}

		}


		private void Event_LookAt ()
		{
				GameObject Obj = GetCharacterByName (NowData.Character + "_" + NowData.Name);
				if (!(Obj == null)) {
						CharacterScript CS = Obj.GetComponent ("CharacterScript") as CharacterScript;
				
						CS.Anim_LookAt (NowData.LookAt);
				}
		}

		private void Event_QA ()
		{
				Event_Talk ();

				// Clearing the flag makes the typewriter coroutine started by Event_Talk stop
				// after its first wait and call Next_TypewriterMod. Until then, the next line
				// shows the whole question.
				isTypewriterMod = false;

				NowLookDialog.GetComponent<Text> ().text = NowData.Content;

				int AnsNum = 0;
				foreach (string s in NowData.Answer) {
						GameObject NewQABtn = Instantiate (QABtn);
						NewQABtn.SetActive (true);
			
						NewQABtn.transform.SetParent (BornQABtn.transform);

						RectTransform rectTransform = NewQABtn.GetComponent ("RectTransform") as RectTransform;
						rectTransform.localScale = Vector3.one;
						rectTransform.offsetMin = Vector2.zero;
						rectTransform.offsetMax = Vector2.zero;
						// Buttons stack 80 units apart from y = 100, so three answers sit at 100,
						// 20 and -60.
						rectTransform.anchoredPosition = new Vector3 (0, 100 - (80 * AnsNum));

						NewQABtn.transform.FindChild ("Text").GetComponent<Text> ().text = s;
			
						AnsNum++;

						AnsBtnList.Add (NewQABtn);

				}
		}






		private void CloseTalkUI ()
		{
				// Each reference is null-checked, so this also works before any talk line has set
				// them.
				if (NowLookDialogBox != null) {
						NowLookDialogBox.SetActive (false);
				}
				if (NowLookDialog != null) {
						NowLookDialog.SetActive (false);
				}
				if (NowLookWho != null) {
						NowLookWho.gameObject.SetActive (false);
				}
		}

		private void DisplayName (string InName)
		{

				// The line's Position string picks the slot, as mapped in GetDialogBoxByCount.
				NowLookDialogBox = GetDialogBoxByCount (NowData.Position);
				NowLookDialogBox.SetActive (true);
				NowLookWho = GetWhoByCount (NowData.Position);
				NowLookWho.SetActive (true);

				NowLookWho.GetComponent<Text> ().text = InName;

		}

		private void DisplayContent (string InCon)
		{
				
				NowLookDialogBox = GetDialogBoxByCount (NowData.Position);
				NowLookDialogBox.SetActive (true);

				NowLookDialog =GetDialogByCount(NowData.Position);
				NowLookDialog.SetActive (true);
				// The flag is set before StartCoroutine because the coroutine checks it on its
				// first, synchronous step.
				isTypewriterMod = true;
				StartCoroutine (TypewriterMod (InCon));

		}




		private void OpenBtn ()
		{
				SkipBtn.gameObject.SetActive (true);
				HistroyBtn.gameObject.SetActive (true);
		}

		private void CloseBtn ()
		{
				SkipBtn.gameObject.SetActive (false);
				HistroyBtn.gameObject.SetActive (false);
		}

		private bool DisplayCharacter (string InCharacter, string InName)
		{
				if (ConfirmCharacter (InCharacter, InName)) {
						return true;
				}
				return false;
		}

		private void DelAllCharacter ()
		{
				foreach (GameObject Obj in Act) {
						if (Obj) {
								Destroy (Obj.gameObject);
						}
				}
				Act = new List<GameObject> ();
		}

		private GameObject GetCharacterByName (string InName)
		{
				foreach (GameObject Obj in Act) {
						if (Obj.name == InName) {
								return Obj.gameObject;
						}
				}
				return null;
		}

		private  bool ConfirmCharacter (string InAct, string InName)
		{
				
				foreach (GameObject Obj in Act) {
						if (Obj.name == InAct + "_" + InName) {

								return true;
						}
				}
				return false;
		}


		private void BornCharacter (string InAct, string InName, string InPos, string InLook)
		{
				// The clone is named "Character_Name" for later lookups; for example, "Knight" and
				// "Red" give "Knight_Red".
				GameObject Obj = Instantiate (GetBornAcrByName (InAct));
				Obj.transform.SetParent (BornPositionFA.transform);
				// SetParent keeps world scale by default, so local scale is reset to 1.
				Obj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

				Obj.SetActive (true);
				Obj.name = InAct + "_" + InName;
				//キャラの生成は完了した

				CharacterScript CS = Obj.AddComponent (typeof(CharacterScript)) as CharacterScript;
				CS.Init (this);
				CS.Set_Pos (InPos);
				CS.Set_LookAt (InLook);

				//キャラを格納する
				Act.Add (Obj);

				Obj.AddComponent (typeof(Projection));

		}







		private void Next_TypewriterMod ()
		{
				// Both a tap and the end of TypewriterMod arrive here.
				if (isSkip) {
						return;
				}
				isTypewriterMod = false;
				NowLookDialog.GetComponent<Text> ().text = NowContent;
				isTriangle = true;
				// The marker is the Image on the dialog box's second child.
				NowLookTriangle = NowLookDialogBox.transform.GetChild (1).gameObject.GetComponent<Image> ();
				RunTriangle ();
		}

		private void RunTriangle ()
		{
				// CancelInvoke keeps a single pending blink. While isTriangle holds, the marker
				// toggles every 0.5 s: shown at 0 s, hidden at 0.5 s, shown at 1 s.
				CancelInvoke ();
				if (isTriangle) {
						if (NowLookTriangle.IsActive ()) {
								NowLookTriangle.gameObject.SetActive (false);
						} else {
								NowLookTriangle.gameObject.SetActive (true);
						}



						Invoke ("RunTriangle", 0.5f);
				} else {
						NowLookTriangle.gameObject.SetActive (false);
				}
		}



		private void DelAllAnsBtn ()
		{
				foreach (GameObject Obj in AnsBtnList) {
						if (Obj) {
								Destroy (Obj);
						}
				}
				AnsBtnList.Clear ();
		}


		private string confirmTalk (string InCon)
		{
				string ReCon = InCon;

				// Only content that starts with the placeholder is changed, but Replace then swaps
				// every occurrence. For example, "@PlayerName@, hi" becomes "玩家, hi".
				if (ReCon.IndexOf ("@PlayerName@") == 0) {
						ReCon = ReCon.Replace ("@PlayerName@", GetPlayerName ());
				}

				return ReCon;
		}

		private void Update ()
		{
				// Starts playback once SW is on and no line has been taken yet.
				if (SW) {
						if (!RunSW) {
								Next ();
						}
				}




				if (NowEventType == "narration") {
		


						if (isFadeIn) {

								// Alpha rises 0.8 per second, so a fade from 0 to 1 takes 1.25 s;
								// the overshoot is clamped to 1.
								Narration.color = new Color (Narration.color.r, Narration.color.g, Narration.color.b, Narration.color.a + (0.8f * Time.deltaTime));

								if (Narration.color.a > 1) {

										Narration.color = new Color (Narration.color.r, Narration.color.g, Narration.color.b, 1);
										NowEventType = "null";
										AnimEnd_Next ();
							

								}
						} else {
								Narration.color = new Color (Narration.color.r, Narration.color.g, Narration.color.b, Narration.color.a - (0.8f * Time.deltaTime));
				
								if (Narration.color.a < 0) {
						
										Narration.color = new Color (Narration.color.r, Narration.color.g, Narration.color.b, 0);
					
										AnimEnd_Next ();
					
								}

						}
				}
		

	
		}



		IEnumerator TypewriterMod (string In)
		{
				NowLookDialog.GetComponent<Text> ().text = string.Empty;
				string Con = In;
				// Appends one character every 0.08 s, so 25 characters take about 2 s. Clearing
				// isTypewriterMod ends the loop early, and both paths finish in
				// Next_TypewriterMod.
				for (int Count = 0; Count < Con.Length; Count++) {


						char c = Con [Count];

						if (isTypewriterMod) {
								string Str = c.ToString ();
								NowLookDialog.GetComponent<Text> ().text += Str;
								yield return new WaitForSeconds (0.08f);
						} else {
								break;
						}

				}	
				Next_TypewriterMod ();
		}

		private void End ()
		{
				// Clearing these stops Update from calling Next until the next Init.
				SW = false;
				RunSW = false;
				isSkip = false;

				DelAllCharacter ();

				closeUI ();
				//戻る
				FaScript.Exit_Story ();
		}

		private void closeUI ()
		{
				CancelInvoke ();
				isTypewriterMod = false;
				isTriangle = false;
				// Unlike CloseTalkUI, these references are used without null checks, so the dialog
				// box, text and name objects must already be set.
				NowLookDialogBox.SetActive (false);
				NowLookDialog.SetActive (false);
				NowLookDialog.GetComponent<Text> ().text = string.Empty;
				NowLookWho.SetActive (false);
				NowLookWho.GetComponent<Text> ().text = string.Empty;
				Narration.gameObject.SetActive (false);

				SkipBtn.gameObject.SetActive (false);
				HistroyBtn.gameObject.SetActive (false);
		}



		/// <summary>
		/// プレイヤー名を取得する
		/// </summary>
		private string GetPlayerName ()
		{
				return PlayerName;
		}





		/// <summary>
		/// 名前からデータを読み込む
		/// </summary>
		private List<StoryData> LoadXMLByName (string InName)
		{
				// GetComponent runs before AddComponent, so the deferred Destroy removes the old
				// LoadXML_Story rather than the new one.
				if (LoadXML != null) {
						Destroy (this.gameObject.GetComponent<LoadXML_Story> ());
						LoadXML = null;
				}

				LoadXML = this.gameObject.AddComponent<LoadXML_Story> ();
				return LoadXML.GetDataByName (InName);

			

		}


		/// <summary>
		/// 選択肢を受け取る
		/// </summary>
		private void ConfirmBtnDo (string InAns)
		{

				// The first Answer equal to the clicked text wins, and its AnswerDo entry at the
				// same index runs. With no match, Next is not called here.
				for (int Count = 0; Count < NowData.Answer.Length; Count++) {
						string ConName = NowData.Answer [Count];
						if (ConName == InAns) {
								ConfirmAnswerDo (NowData.Answer [Count], NowData.AnswerDo [Count]);
								return;
						}
				}

		}






		private void ConfirmAnswerDo (string InAns, string InDo)
		{
				//@号で分離する

				string[] Strs = InDo.Split ('@');

		
				// "GoXML:name" swaps RunData for that story, and "SavePlayName" stores the clicked
				// answer as PlayerName. For example, "@GoXML:A@SavePlayName" splits into "",
				// "GoXML:A" and "SavePlayName".
				foreach (string s in Strs) {
						if (s == string.Empty) {
								continue;
						}
						if (s.Contains (":")) {
								string[] Strs2 = s.Split (':');
								if (Strs2 [0] == "GoXML") {
										RunData = LoadXMLByName (Strs2 [1]);
								}
						} else {
								if (s == "null") {
										continue;
								}

								if (s == "SavePlayName") {
										PlayerName = InAns;
								}
						}

		
				}

				Next ();

		}



		private GameObject GetBornAcrByName (string InName)
		{	
				// GetComponentInChildren returns one RectTransform, and enumerating a Transform
				// yields its direct children. With no name match, the Pos1 object under PositionLs
				// is returned for cloning.
				foreach (RectTransform rect in ActLs.transform.GetComponentInChildren<RectTransform> ()) {
						if (rect.gameObject.name == InName) {
								return rect.gameObject;	
						}
				}


				return PositionLs.transform.FindChild ("Pos1").gameObject;
		}

		private GameObject GetDialogBoxByCount (string InCount)
		{

				// "1" to "4" map to indices 0 to 3, and any other string, "null" included, maps to
				// 4, so the array needs five entries. GetDialogByCount and GetWhoByCount use the
				// same mapping.
				if (InCount == "1") {
						return DialogBoxLs [0];
				} else if (InCount == "2") {
						return DialogBoxLs [1];
				} else if (InCount == "3") {
						return DialogBoxLs [2];
				} else if (InCount == "4") {
						return DialogBoxLs [3];
				} else {
						return DialogBoxLs [4];
				}
		}

		private GameObject GetDialogByCount (string InCount)
		{
				if (InCount == "1") {
						return DialogLs [0];
				} else if (InCount == "2") {
						return DialogLs [1];
				} else if (InCount == "3") {
						return DialogLs [2];
				} else if (InCount == "4") {
						return DialogLs [3];
				} else {
						return DialogLs [4];
				}
		}

		private GameObject GetWhoByCount (string InCount)
		{
				if (InCount == "1") {
						return WhoLs [0];
				} else if (InCount == "2") {
						return WhoLs [1];
				} else if (InCount == "3") {
						return WhoLs [2];
				} else if (InCount == "4") {
						return WhoLs [3];
				} else {
						return WhoLs [4];
				}
		}


}
