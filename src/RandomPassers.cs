using UnityEngine;
using System.Collections.Generic;
public class RandomPassers : MonoBehaviour {
	/// <remarks> X
	/// 最大生成數量
	/// </remarks>
 	private int MaxPassersNum = 5;
	/// <remarks> X
	/// 最小生成數量
	/// </remarks>
 	private int MinPassersNum = 3;
	/// <remarks> X
	/// 地板最大值
	/// </remarks>
 	public float MaxFloor_X;
	/// <remarks> X
	/// 當前群眾代表
	/// </remarks>
 	private List<GameObject> CurrentPasserLs = new List<GameObject>();
	/// <remarks> X
	/// 群眾來源
	/// </remarks>
 	private List<GameObject> SaveLs = new List<GameObject>();
	/// <remarks> X
	/// 群眾實體
	/// </remarks>
 	private List<GameObject> BornLs = new List<GameObject>();
	//--------------------函式設定--------------------
	public void Init(){
		SavePassers();
		MaxFloor_X = transform.parent.GetComponent<StreetAPI>().StageWidth;
		Born();
	}
	/// <summary>
	/// DisAble時清除,清除目前出生實體
	/// </summary>
	void OnDisable(){
		DelAllObj();
	}
	/// <summary>
	/// 將群眾紀錄,記錄到來源列表中
	/// </summary>
	private void SavePassers(){
		foreach (Transform child in gameObject.GetComponentInChildren<Transform>()) {
			SaveLs.Add(child.gameObject);
		}
	}
	/// <summary>
	/// 隨機產生群眾
	/// </summary>
	private void Born(){
		CurrentPasserLs.Clear();
		// The integer Range excludes the maximum, so 3 or 4 passers are created, or as many as
		// there are sources when fewer.
		int Num = Mathf.Min(Random.Range(MinPassersNum,MaxPassersNum), SaveLs.Count);
		// Passers are spaced evenly with gaps at both ends. For example, a width of 20 with 4
		// passers gives a spacing of 4, placing them at x = 4, 8, 12 and 16.
		float Width = (MaxFloor_X / (Num + 1));
		float Bornstart = Width;
		for(int i = 0;i < Num;i++){
			GameObject Obj = Instantiate(GetRandomPassers());
			Obj.SetActive(true);
			//設置體積
			float SizeRan = Random.Range(0.8f,1);
			Obj.transform.localPosition = new Vector3(Bornstart,Obj.transform.localPosition.y,Obj.transform.localPosition.z);
			Obj.transform.localScale *= SizeRan;
			int Pattern = Random.Range(0,3);
			// Pattern 0 disables idling; patterns 1 and 2 set the stronghold range to 3 or 6.
			if(Pattern == 0){Obj.GetComponent<AIIdle>().enabled = false;}
			else{Obj.GetComponent<AIStronghold>().StrongholdRange = Pattern * 3;}
			BornLs.Add(Obj);
			Bornstart += Width;
		}
	}
	/// <summary>
	/// 取得亂數群眾不重複
	/// </summary>
	/// <returns>群眾來源物件</returns>
	private GameObject GetRandomPassers(){
		// Retries until it finds a source not yet used in this batch; Born keeps the batch no
		// larger than SaveLs.
		int id = Random.Range(0,SaveLs.Count);
		GameObject RanObj = SaveLs[id];
		if(CurrentPasserLs.Contains(RanObj)){
			return GetRandomPassers();
		}else{
			CurrentPasserLs.Add(RanObj);
			return RanObj;
		}
	}
	/// <summary>
	/// 取得,畫面亂數出生座標
	/// </summary>
	/// <returns>X 軸座標</returns>
	private float GetBornPos_X(){
		return Random.Range(0,MaxFloor_X);
	}
	/// <remarks> X
	/// 清除所有出生實體
	/// </remarks>
	private void DelAllObj(){
		foreach(GameObject DelObj in BornLs){
			if(DelObj){
				Destroy(DelObj.gameObject);
			}
		}
		BornLs.Clear();
		// SaveLs is emptied as well, so Init has to rebuild it from the children before it can
		// spawn again.
		SaveLs.Clear();
	}
}
