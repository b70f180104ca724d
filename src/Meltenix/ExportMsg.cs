/*
 * Shows an on-screen message log through a GUIText on a hidden object created on first use. Add
 * appends each line after a newline, so the text begins with an empty line, and Clear empties it.
 */
using UnityEngine;

namespace Meltenix
{
    public class ExportMsg : MonoBehaviour
    {
        static ExportMsg Mono ;

        static void CreateMono(){
            
            Mono = new GameObject("ExportMsg").AddComponent<ExportMsg>();
            Mono.gameObject.hideFlags = HideFlags.HideInHierarchy;
			Mono.gameObject.AddComponent<GUIText> ().anchor =  TextAnchor.LowerLeft;

        }

		public static void Add(string t){
			if (Mono == null) {
				CreateMono ();
			}

			GUIText MyText = Mono.GetComponent<GUIText> ();
			MyText.text = MyText.text + "\n" + t;
		}

		public static void Clear(){
			if (Mono == null) {
				CreateMono ();
			}

			Mono.GetComponent<GUIText> ().text = "";
		}
    }
}
