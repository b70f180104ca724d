using UnityEngine;
public class PassersScript : MonoBehaviour {
	/// <remarks> X
	/// 當前 群眾動畫
	/// 第一個動畫必須為 "Move"
	/// 第二個動畫必須為 "InSitu"
	/// </remarks>
	public string PevAnim = "Move";
	/// <remarks> X
	/// 往左側走true 往右走false
	/// </remarks>
	public bool IsMoveL;
 	/// <remarks> X
	/// 生成距離
	/// </remarks>
	public float Init_Dis = 5;
 	/// <remarks> X
	/// 走路速度
	/// </remarks>
	private float Move_Speed = 3.5f;
 	/// <remarks> X
	/// 重力值
	/// </remarks>
	private float Move_Gravity = 9.8f;
 	/// <remarks> X
	/// 重力儲存位子
	/// </remarks>
	private Vector3 InitPos;
 	/// <remarks> X
	/// 消失距離
	/// </remarks>
	private float DelDis = 1;
 	/// <remarks> X
	/// 腳下高度
	/// </remarks>
	private float Now_Pow;
 	/// <remarks> X
	/// 群眾API
	/// </remarks>
	private PassersAPI FaAPI;

 	/// <remarks> X
	/// 群眾高度
	/// </remarks>
	public float PassersY;
 	/// <remarks> X
	/// 推力
	/// </remarks>
	public Vector3 Force = Vector3.zero;
 	/// <remarks> X
	/// 開始更新
	/// </remarks>
	public bool SW;
 	/// <remarks> X
	/// 地板長度
	/// </remarks>
	private float MainFloor_W;

	//--------------------初生設定--------------------
	/// <summary>
	/// 生成行走NPC
	/// </summary>
	public void Init_InitBorn(PassersAPI InScr){
		FaAPI = InScr;
		// InitSet_Set must run before the born-position setter, because both spawn positions read
		// MainFloor_W and PassersY.
		RandomSpeed();InitSet_Set();SetBornPos_InitBorn();
		// The resting height is captured after the spawn position is set; Update treats any y at
		// or below it as standing on the ground.
		InitPos = transform.position;
		gameObject.SetActive(true);NextAnim();SW = true;
	}
	/// <summary>
	/// 遊戲時,生成行走NPC
	/// </summary>
	public void Init_RunGameBorn(PassersAPI InScr){
		FaAPI = InScr;
		RandomSpeed();InitSet_Set();SetBornPos();
		InitPos = transform.position;
		gameObject.SetActive(true);NextAnim();SW = true;
	}
	/// <summary>
	/// 設置初始參數
	/// </summary>
	private void SetBornPos_InitBorn(){
		int LR = Random.Range(0,2);
		if(LR == 0){IsMoveL = true;}else{IsMoveL = false;}
		if(IsMoveL){
			transform.localEulerAngles = new Vector3(0,180,0);
		}else{
			transform.localEulerAngles = Vector3.zero;
		}
		// Random.Range with the larger bound first still returns a value between the two, so a
		// passer can start anywhere from just off the left edge to just off the right edge.
		float _X = Random.Range(MainFloor_W + Init_Dis, -Init_Dis);
		transform.localPosition = new Vector3(_X, PassersY, 0);
		// The scale is halved on every call, so reusing one object for a second spawn would shrink
		// it again.
		transform.localScale = transform.localScale * 0.5f;
	}
	/// <summary>
	/// 設置初始參數
	/// </summary>
	private void InitSet_Set(){
		PassersY = 2.2f;
		MainFloor_W = MainUI.MainScr.GetMaxFloor_W();
	}
	/// <summary>
	/// 設置初始位置
	/// </summary>
	private void SetBornPos(){
		int LR = Random.Range(0,2);
		if(LR == 0){IsMoveL = true;}else{IsMoveL = false;}
		if(IsMoveL){
			transform.localPosition = new Vector3(MainFloor_W + Init_Dis, PassersY, 0);
			transform.localEulerAngles = new Vector3(0,180,0);
		}else{
			transform.localPosition = new Vector3(-Init_Dis, PassersY, 0);
			transform.localEulerAngles = Vector3.zero;
		}
		transform.localScale = transform.localScale * 0.5f;
	}
	/// <summary>
	/// 隨機設定 自由移動速度
	/// </summary>
	private void RandomSpeed(){
		// The float overload is used, so the speed falls anywhere in 2 to 3.5.
		Move_Speed = Random.Range(2 ,3.5f);
	}
	//--------------------行走設置--------------------
	void Update (){
		if(!SW){return;}
		// On landing, y snaps back to the resting height and any downward push is cleared. The
		// next animation is picked one second later; Invoke is called again each grounded frame,
		// and NextAnim cancels any pending calls when it runs.
		if(transform.position.y <= InitPos.y){
			transform.position = new Vector3(transform.position.x,InitPos.y ,transform.parent.transform.position.z); 
			if(Force.y < 0){Force.y = 0;Force.x = 0;}
			Invoke("NextAnim",1.0f);
		}else{
			// In the air, gravity reduces Force.y every frame, so the (±1, 1) hop from Move makes
			// the passer rise and then fall back.
			Force += Vector3.down * Move_Gravity * Time.deltaTime;	
		}
		transform.position += Force * Time.deltaTime;
		confirmPos();
	}
	/// <summary>
	/// 隨機選取下個動畫 "InSitu" or "Move"
	/// </summary>
	private void NextAnim(){
		CancelInvoke("NextAnim");
		// After standing in place, InSitu is always called again; it turns the passer back toward
		// its walking direction only about half the time.
		if(PevAnim == "InSitu"){
			InSitu();
		}else{
			int Chick = Random.Range(0,2);
			if(Chick == 1){
				InSitu();
			}else {
				Move();
			}
		}
	}
	/// <summary>
	///	原地踏步動作
	/// </summary>
	private void InSitu(){
		if(IsMoveL){
			if(PevAnim == "InSitu"){
				int A = Random.Range(0 , 2);
				if(A == 1){return;}
				transform.localEulerAngles = new Vector3(0,180,0);
				PevAnim = "Move";
			}else{
				transform.localEulerAngles = Vector3.zero;
				PevAnim = "InSitu";
			}
		}else{
			if(PevAnim == "InSitu"){
				int A = Random.Range(0 , 2);
				if(A == 1){return;}
				transform.localEulerAngles = Vector3.zero;
				PevAnim = "Move";
			}else{
				transform.localEulerAngles = new Vector3(0,180,0);
				PevAnim = "InSitu";
			}
		}
	}
	/// <summary>
	///	移動
	/// </summary>
	private void Move(){
		if(IsMoveL){
			// Each step is a diagonal hop with equal horizontal and vertical speed; it does not
			// give steady walking.
			Force = new Vector3(-1,1,0) * Move_Speed;
		}else{
			Force = new Vector3(1 ,1,0) * Move_Speed;
		}
	}
	/// <summary>
	///	確認位置
	/// </summary>
	private void confirmPos(){
		// The passer is removed once it is DelDis beyond its spawn margin on either side. For
		// example, with a floor width of 20 it goes at x ≥ 26 or x < -6.
		if(transform.position.x >= MainFloor_W + DelDis + Init_Dis){End();}
		else if(transform.position.x < -DelDis - Init_Dis){ End(); }
	}
	/// <summary>
	///	結束
	/// </summary>
	private void End(){
		FaAPI.DelPassersByObj(gameObject);
	}
}
