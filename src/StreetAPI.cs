using UnityEngine;

public class StreetAPI : MonoBehaviour {
	/// <remarks> X
	/// 判斷是否属于主街道
	/// </remarks>
	public bool IsHouseStreet = true;
	/// <remarks> X
	/// 雲的物件
	/// </remarks>
	public Transform[] Cloud;
	/// <remarks> X
	/// 群眾物件
	/// </remarks>
	public Transform Passers;
	/// <remarks> X
	/// 地板物件
	/// </remarks>
	public Transform MainFloor;
	/// <remarks> X
	/// 街道相機
	/// </remarks>
	public StreetCamera StreetCam;
	/// <remarks> X
	/// 街道寬度
	/// </remarks>
	public float StageWidth;
	/// <remarks> X
	/// 街道UI
	/// </remarks>
	public ViewerStreet Ui;
	/// <remarks> X
	/// 是否啟動觸碰
	/// </remarks>
	private bool TouchSW = true;
	/// <remarks> X
	/// 當前觸碰到的物件
	/// </remarks>
	private GameObject NowHitObj;

	/// <summary>
	/// 是否可觸碰
	/// </summary>
	public bool isTouchable{
		get{ return TouchSW; }
	}
	/// <summary>
	/// 設定觸碰並顯示或隱藏街道
	/// </summary>
	public void SetEnable(bool enable){
		TouchSW = enable;
		gameObject.SetActive(enable);
	}

	//--------------------開始設置--------------------
	/// <summary>
	/// 初始化 遊戲啟動時
	/// </summary>
	public void OnEnable(){
		// The scene is rebuilt on every enable, because OnDisable removes the added components and
		// the spawned objects.
		ReadStreetScene_Set();
		StreetCam.enabled = true;
		//如果是主街道才啟用BGM
		if(IsHouseStreet)
		{
			if(Music.CurrentMusicName != "Street"){Music.Play("Street", 0f);}
			Ui.Display();
		}
		else
		{
			SetTouchable(true);
		}
	}
	/// <summary>
	/// 設定是否可觸碰
	/// </summary>
	public void SetTouchable(bool active){
		TouchSW = active;
		// The camera's anchor is reset to the current pointer position, so the first drag after
		// touch is re-enabled does not jump.
		StreetCam.CurrentPos(Input.mousePosition);
	}
	/// <summary>
	/// 初始化 遊戲結束
	/// </summary>
	public void End(){
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 起始動作,破話開始開始設置
	/// </summary>
	private void ReadStreetScene_Set(){
		//auto setup MainFloor width record
		ConfirmMainFloor_Width();
		RandomCloud();
		RandomPassers randomPassers = Passers.GetComponent<RandomPassers>();
		if(randomPassers != null){randomPassers.Init();}
		Street_Set();
		StreetCam.SetFinal(StageWidth);
	}
	/// <summary>
	/// 啟動街道作用效果
	/// </summary>
	private void Street_Set(){
		// A new StageScene_E is added on each enable; DelScr removes it again on disable.
		StageScene_E scr = gameObject.AddComponent<StageScene_E>();
		scr.Init();
	}
	/// <summary>
	/// 隨機生成雲
	/// </summary>
	private void RandomCloud(){
		if(Cloud.Length == 0){return;}
		foreach (Transform Obj in Cloud) {
			Obj.gameObject.GetComponent<RandomBorn>().Init();
		}
	}
	/// <summary>
	/// 確認地板寬度
	/// </summary>
	private void ConfirmMainFloor_Width(){
		float Floor_W = 0;
		float Before_W = 0;
		foreach (Transform Obj in MainFloor.GetComponent<Transform>()) {
			if(Floor_W < Obj.gameObject.transform.position.x){
				Floor_W = Obj.gameObject.transform.position.x;
			}
			// Before_W keeps the first child whose x is not zero and is added to the farthest x as
			// a margin. For example, children at 2, 10 and 18 give a width of 18 + 2 = 20.
			if(Before_W == 0){
				Before_W = Obj.gameObject.transform.position.x;
			}
		}
		StageWidth = Floor_W + Before_W;
	}
	/// <summary>
	/// 作用於街道觸碰
	/// </summary>
	private void Goto_Battlefield(){
		Debug.Log("Battlefield");
	}
	//--------------------動作設置--------------------
	/// <summary>
	/// 更新狀態
	/// </summary>
	private void Update(){
		if(TouchSW){StreetCam.TouchUpdate();}
	}
	/// <summary>
	/// 當觸碰碰撞時,id邏輯設定
	/// </summary>
	private void IsHitAndDoing(){
		if(NowHitObj == null){return;}
		if(NowHitObj.name == "Fighting"){Goto_Battlefield();}
	}
	//--------------------特殊設置--------------------
	/// <summary>
	/// 刪除物件本體
	/// </summary>
	private void DelScr(){
		if(gameObject.GetComponent<StageScene_E>()) Destroy(gameObject.GetComponent<StageScene_E>());
		if(gameObject.GetComponent<PassersAPI>()) Destroy(gameObject.GetComponent<PassersAPI>());
	}
	/// <summary>
	/// 當物件隱藏時,清除腳本物件
	/// </summary>
	void OnDisable(){
		if(IsHouseStreet){Ui.Hide();}
		DelScr();
		if(StreetCam != null){StreetCam.enabled = false;}
	}
}
