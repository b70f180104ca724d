/*
 * Follows the game's focus, and while fighting aims midway between the focus and the enemy focus.
 * Each frame it keeps the view inside the stage and refreshes layer positions. It disables itself
 * in Start, so it does not move until SetEnable(true) is called. Shake briefly zooms the
 * orthographic camera in.
 */
using UnityEngine;
using System.Collections;

public class StageCamera : MonoBehaviour {
	public static StageCamera main;
	public StageScene stage;
	public Game game;
	Vector3 initPos;
	public Vector3 offset = new Vector3(4, 0);
    public static bool isTitle = true;

	void Start()
	{
		initPos = transform.position;
		main = this;
		SetEnable(false);
    }
	
	void Update () 
	{
		track();
		Clamp();
	}
    public static void SetEnable(bool enable)
    {
        main.enabled = enable;
    }
	public static void BackToInit()
	{
		main.transform.position = main.initPos;
	}
	public static void Shake(float time,float scale)
	{
		if(main!= null)
		{
			main.StartCoroutine(main.DoShake(time,scale));
		}
	}
	void track()
	{
		if(game == null)return;
		Vector3 target = game.Focus;
		
		if (Game.isFighting) 
		{
			if(game.EnemyFocus.x != 0)
				target = (target + game.EnemyFocus)/2;
			else
				target += offset;
		}
		else 
		{
			target += offset;
		}
		// Keeps the camera's own depth, so only x and y follow the target.
		target.z = transform.position.z;
		transform.position = Vector3.Lerp (transform.position, target, Time.deltaTime * 2.5f);
		// Layers are repositioned after every camera move so their parallax offsets match the new
		// view.
		stage.Locate ();
	}
	
	void Clamp()
	{
		Vector2 size = ViewInfo.ScreenWorldSize;
		Vector3 pos = transform.position;
				
		float right = stage.size.x - size.x/2;
		float left = size.x/2;
		float top = stage.size.y - size.y / 2;
		float bottom = size.y / 2;  
        if (isTitle)
        {
            top += 1f;
            bottom += 1f;
        }

        // With a 30 by 9 stage and a 16 by 9 view, x stays between 8 and 22.
        pos.x = Mathf.Clamp (pos.x, left, right);
		pos.y = Mathf.Clamp(pos.y, bottom,top);
		transform.position = pos;	 
	}
    IEnumerator DoShake(float time, float scale)
    {
        scale = Mathf.Min(scale,0.5f);
        Camera cam = GetComponent<Camera>();
        float initSize = cam.orthographicSize;
        for (float i = 0; i < time; i += Time.unscaledDeltaTime)
        {
            if(initSize != cam.orthographicSize)
            {
                cam.orthographicSize = initSize;
            }
            else
            {
                // Scale 0.4 over 1 s gives a size factor of 0.6 at the start and 0.8 halfway.
                // Every other frame restores the full size, which makes the zoom flicker.
                float val = 1f - ((1f - i / time) * scale);
                cam.orthographicSize = initSize * val;
            }
            yield return 0;
        }
        cam.orthographicSize = initSize;
    }
}
