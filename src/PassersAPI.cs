/*
 * Spawns and tracks sprite figures under a given parent transform. Init stores the parent, gathers
 * the hat sprites and creates InitPassers figures at once, each given a PassersScript. It then
 * schedules a repeating spawn attempt. Every figure is built inactive, with a random scale and an
 * optional random hat child, and is recorded in PassersList. DelPassersByObj removes a figure from
 * that list, which frees a slot under MaxPassers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassersAPI : MonoBehaviour
{
		/// <summary>
		/// The spawn cap is checked against this list's Count, so only figures removed through
		/// DelPassersByObj make room for new ones.
		/// </summary>
		List<GameObject> PassersList = new List<GameObject> ();
		Transform Passers;
		int InitPassers = 2;
		int MaxPassers = 5;
		float WaitToBornPassers = 5.0f;
		List<Sprite> HatList = new List<Sprite> ();
		string DollPath = "PaperDoll/Texture/";

		public void Init (Transform InObj)
		{
				this.Passers = InObj;

				SaveHat ();

				for (int Count = 0; Count < InitPassers; Count++) {
						GameObject Obj = BornPassers ();
						PassersScript PS = Obj.AddComponent<PassersScript> ();
						PS.Init_InitBorn (this);

				}

				// The first attempt comes 2 seconds after Init and then one every
				// WaitToBornPassers seconds. The method is named by string, so renaming
				// BornPassers_Run stops the schedule.
				InvokeRepeating ("BornPassers_Run", 2.0f, WaitToBornPassers);
		}

		public void DelPassersByObj (GameObject InObj)
		{
				PassersList.Remove (InObj);
				Destroy (InObj);
		}

		void SaveHat ()
		{
				Sprite[] ResourceSprite = Resources.LoadAll<Sprite> (DollPath);
				foreach (Sprite s in ResourceSprite) {
						// IndexOf returning 0 keeps only sprites whose names start with "hat_".
						if (s.name.IndexOf ("hat_") == 0) {
								HatList.Add (s);
						}
				}
		}


		//更新処理

		void BornPassers_Run ()
		{

		
				if (PassersList.Count >= MaxPassers) {
						return;
				}

		
				// The integer Range excludes its maximum, so Roll is 0 or 1 and an allowed attempt
				// spawns half the time.
				int Roll = UnityEngine.Random.Range (0, 2);
		
				if (Roll == 0) {
						return;
				}
		
				GameObject Obj = BornPassers ();
				PassersScript PS = Obj.AddComponent<PassersScript> ();
				PS.Init_RunGameBorn (this);

		}

		GameObject BornPassers ()
		{
				GameObject Obj = new GameObject ("Passers");
		
				SpriteRenderer NewSpriteRenderer = Obj.AddComponent<SpriteRenderer> ();
		
				NewSpriteRenderer.sprite = Resources.Load<Sprite> (DollPath + "ch");
				Obj.SetActive (false);
		
		
		

		
				Obj.transform.parent = Passers;
				// The float Range includes both ends, giving a uniform scale between 0.5 and 1.0.
				float ScaleVal_F = UnityEngine.Random.Range (0.5f, 1.0f);
				Obj.transform.localScale = new Vector3 (ScaleVal_F, ScaleVal_F, ScaleVal_F);
		
				// There are Count + 1 outcomes, and the extra value Count means no hat. For
				// example, 3 hats give 0 to 3, each with a 1 in 4 chance. With no hats loaded,
				// HatNum is 0 and no hat is added.
				int HatNum = UnityEngine.Random.Range (0, HatList.Count + 1);
				if (HatNum < HatList.Count) {
			
						GameObject HatObj = new GameObject ("Hat");
						HatObj.transform.parent = Obj.transform;
						HatObj.transform.localPosition = Vector3.zero;
						HatObj.transform.localScale = Vector3.one;
			
						SpriteRenderer HatSpriteRenderer = HatObj.AddComponent<SpriteRenderer> ();
						HatSpriteRenderer.sprite = HatList [HatNum];
				}
		
		
				PassersList.Add (Obj);
		
		
		
		
		
		
		
		
		
		

				return Obj;
		
		
		

		}
}
