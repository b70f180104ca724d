using UnityEngine;
using System.Collections.Generic;

public class RandomBorn : MonoBehaviour {
	/// <remarks> X
	/// 作用於雲中
	/// </remarks>
	public bool Cloud_Bottom = false;
	/// <remarks> X
	/// 初始位置
	/// </remarks>
	private Vector3 initPos;
	/// <remarks> X
	/// 隨機座標,最大座標
	/// </remarks>
	public Vector2 RangePosMax = Vector2.zero;
	/// <remarks> X
	/// 隨機座標,最小座標
	/// </remarks>
	public Vector2 RangePosMin = Vector2.zero;
	/// <remarks> X
	/// 最大數量
	/// </remarks>
	public int MaxNum = 10;
	/// <remarks> X
	/// 最小數量
	/// </remarks>
	public int MinNum = 5;
	/// <remarks> X
	/// 最大體積
	/// </remarks>
	public float MaxSize = 1;
	/// <remarks> X
	/// 最小體積
	/// </remarks>
	public float MinSize = 0.8f;
	/// <remarks> X
	/// 物件來源
	/// </remarks>
	public GameObject[] ObjLs = new GameObject[0];
	/// <remarks> X
	/// 出生物件儲存
	/// </remarks>
	private List<GameObject> BornObj = new List<GameObject>();

	//--------------------隨機出生產生--------------------
	/// <summary>
	/// 初始化 生成數量,生成內容
	/// </summary>
	private void InitSet(){
		// The pool is filled from the children only when no source objects were assigned.
		if(transform.childCount != 0){
			ObjLs = new GameObject[transform.childCount];
			int pos = 0;
			foreach (Transform child in GetComponentInChildren<Transform>()) {
				ObjLs.SetValue(child.gameObject,pos);
				pos ++;
			}
		}
	}
	/// <summary>
	/// 初始化 起始動作
	/// </summary>
	public void Init(){
		if(ObjLs.Length == 0){InitSet();}
		if(Cloud_Bottom){
			// A cloud layer marked this way spreads across the whole stage width, taken from the
			// parent StreetAPI.
			RangePosMax.x = transform.parent.GetComponent<StreetAPI>().StageWidth;
		}
		// The integer Range excludes MaxNum, so the count runs from MinNum to MaxNum-1.
		int NumCount = Random.Range(MinNum , MaxNum);
		for(int i =0;i < NumCount;i++){
			float B_X = Random.Range(RangePosMin.x , RangePosMax.x);
			float B_Y = Random.Range(RangePosMin.y , RangePosMax.y);
			float Size = Random.Range(MinSize , MaxSize);
			GameObject NewObj = Instantiate(RandomObj());
			NewObj.SetActive(true);
			// Every spawned copy gets a Cloud component added here.
			NewObj.AddComponent<Cloud>();
			NewObj.transform.SetParent(transform);
			NewObj.transform.localPosition = new Vector3(B_X, B_Y, 0);
			NewObj.transform.localScale = new Vector3(Size, Size, Size);
			BornObj.Add(NewObj);
		}
	}
	/// <summary>
	/// 出生物件亂數
	/// </summary>
	/// <returns>出生物件</returns>
	private GameObject RandomObj(){
		int NowNum = Random.Range(0,ObjLs.Length);
		return ObjLs[NowNum];
	}
	
	//--------------------特殊功能--------------------
	/// <summary>
	/// DisAble時,刪除所有生成物件
	/// </summary>
	public void OnDisable(){
		// Spawned copies are destroyed and the list is emptied, so the next Init starts from zero.
		if(BornObj.Count == 0)return;
		foreach (var Dobj in BornObj) {
			if(Dobj != null){Destroy(Dobj.gameObject);}
		}
		BornObj.Clear();
	}
}
