/*
 * Finds objects by name under a parent one level at a time; the array overload follows a path of
 * names through successive levels.
 */
using UnityEngine;

public class CommonTool : MonoBehaviour {
    /// <summary>
    /// 選擇子物件
    /// </summary>
    /// <returns>子物件</returns>
  	public static GameObject GetChildByFa(GameObject InFa, string ChindName){
		// This loop visits only InFa's direct children, so deeper descendants need the path
		// overload.
		foreach (Transform Chind in InFa. gameObject.GetComponentInChildren<Transform>()){
			if(Chind.gameObject.name == ChindName){
                return Chind.gameObject;
			}
		}
        return null;
    }
  	public static GameObject GetChildByFa(GameObject InFa, string[] ChindName){
      GameObject ReObj = InFa;
      for(int i = 0;i<ChindName.Length;i++){
        ReObj = GetChildByFa(ReObj,ChindName[i]);
      }
      return ReObj;
    }
}
