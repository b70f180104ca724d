/*
 * Pans a camera sideways across a street from drag input, with momentum and edge limits, and can
 * glide it to a target. TouchUpdate, called each frame from outside, turns drag movement into
 * MoveX. Update adds MoveX to x, clamps x between ScreenHalf and FinalPos, and scales MoveX by (1
 * - 2*deltaTime), about 0.967 per frame at 60 fps. It pauses while the GotoTarget coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class StreetCamera : MonoBehaviour {
    private float ScreenHalf;
    private Vector2 MouseBtnPos;
    private float MoveX;
    private bool isMoving;
    private float FinalPos = 12.0f;//最大寬度額外限制
	
    public void SetFinal(float InFloor_W)
    {
        // Keeps the right edge of the view at the floor's end: a 30-unit floor with a 10-unit-wide
        // view stops the centre at 25.
        FinalPos = InFloor_W - ViewInfo.ScreenWorldSize.x / 2;
    }
    //--------------------運鏡設定--------------------
    /// <summary>
    ///  初始化 起始動作
    /// </summary>
    void Start() {
		ScreenHalf = ViewInfo.ScreenWorldSize.x/2;
		Vector3 TemPos = transform.position;
		TemPos.y = ViewInfo.ScreenWorldSize.y/2;
		transform.position = TemPos;
	}
	/// <summary>
	/// 記錄滑鼠/觸碰 位子
	/// </summary>
	/// <param name="pos">目前滑鼠/觸碰 位子</param>
	public void CurrentPos(Vector2 pos){
		MouseBtnPos = pos;
		MoveX = 0;
	}
	/// <summary>
	/// 以 上次觸碰點距離與此次觸碰點距離 帶動移動
	/// </summary>
	/// <param name="PevMousePos">上次觸碰點</param>
	/// <param name="NowMousePos">此次觸碰點</param>
	public void MoveCam(Vector2 PevMousePos , Vector2 NowMousePos){
		Camera scr = GetComponent<Camera>();
		Vector3 PevPos = scr.ScreenToWorldPoint(PevMousePos);
		Vector3 NowPos = scr.ScreenToWorldPoint(NowMousePos);
		// Previous minus current reverses the drag, so dragging left moves the camera right by the
		// same world distance.
		MoveX = PevPos.x - NowPos.x;
	}
	//--------------------螢幕觸碰設置--------------------
	public void TouchUpdate(){
		if(ViewTouch.isMobile){
			Mobile_Touch();
		}else{
			PC_Touch();
		}
	}
	/// <summary>
	/// PC操控
	/// </summary>
	private void PC_Touch(){
		if(Input.GetMouseButtonDown(0)){ MouseBtnPos = Input.mousePosition; }
		if(Input.GetMouseButton(0)){ MoveCam(MouseBtnPos,Input.mousePosition); }
		MouseBtnPos = Input.mousePosition;
	}
	/// <summary>
	/// 行動操控
	/// </summary>
	private void Mobile_Touch(){
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch (0);
			if(touch.phase == TouchPhase.Began){ MouseBtnPos = touch.position; }
			MoveCam(MouseBtnPos,touch.position);
			MouseBtnPos = touch.position;
		}
	}
	//--------------------行動設置--------------------
	/// <summary>
	/// 移動到指定位置
	/// </summary>
	/// <param name="target">目標位子</param>
	public void GotoTarget(Vector3 target){
		StopAllCoroutines();
		StartCoroutine(DoGotoTarget(target));
	}
	/// <summary>
	/// 用插值,帶動到指定位置
	/// </summary>
	/// <param name="target">目標位子</param>
	private IEnumerator DoGotoTarget(Vector3 target){
		isMoving = true;
		while(true){
			Vector3 pos = transform.position;
			// Each frame covers deltaTime*10 of the remaining gap, about a sixth at 60 fps, so the
			// glide slows near the target.
			pos.x = Mathf.Lerp(pos.x, target.x, Time.deltaTime * 10f);
			transform.position = pos;
			//右側增加長度控制
			if(pos.x >= FinalPos){break;}
			if(pos.x <= ScreenHalf){break;}
			if(Mathf.Abs(target.x - transform.position.x) < 0.1f){
				break;
			}
			yield return 0;
		}
		MoveX = 0;
		isMoving = false;
	}
	/// <summary>
	/// 狀態更新
	/// </summary>
	private void Update(){
		// Update stays out while gliding; DoGotoTarget clears MoveX when it ends, so no old
		// momentum resumes.
		if(isMoving) return;
		Vector3 Pos = transform.position + (Vector3.right * MoveX);
		//街道長度控制
		Pos.x = Mathf.Clamp(Pos.x, ScreenHalf, FinalPos);
		transform.position = Pos;
		//move x 速度衰退
		MoveX = MoveX *(1-Time.deltaTime * 2);
	}
}
