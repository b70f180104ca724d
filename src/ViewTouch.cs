using UnityEngine;
using System.Collections.Generic;






/// <summary>
/// 触摸管理类 
/// </summary>
public class ViewTouch : MonoBehaviour
{
    public static ViewTouch main;

    public static Vector3 WorldPosition
    {
        get
        {
            return ViewInfo.GetWorld(main.GetComponent<Camera>(), Position);
        }
    }


    public static bool isTouchable = true;
    public static Vector3 Position;
    public static bool isDown;
    public static bool isUp;

    public class touchEvent
    {
        public int touchID;
        public TouchableObject target;
        public touchEvent(int _touchid, TouchableObject _target)
        {
            touchID = _touchid;
            target = _target;
        }
    }

    List<TouchableObject> mouseTargets = new List<TouchableObject>();
    List<touchEvent> touchTargets = new List<touchEvent>();

    List<touchEvent> touchEventDel = new List<touchEvent>();
    List<TouchableObject> TouchableObjectDel = new List<TouchableObject>();


    private void Start()
    {
        main = this;
    }

    /// <summary>
    /// Every platform outside the listed desktop, editor and web players is treated as touch input.
    /// </summary>
    public static bool isMobile
    {
        get
        {
            return (!(Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.OSXWebPlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.WebGLPlayer));
        }
    }

    void LateUpdate()
    {
        if (isTouchable)
        {
            if (isMobile)
            {
                UpdateGameColliderTouch();
            }
            else
            {
                UpdateGameColliderMouse();
            }
        }
    }




    /// <summary>
    /// Touches already captured get Stay or Up first. After that, every touchable under each touch
    /// is hit-tested.
    /// </summary>
    void UpdateGameColliderTouch()
    {
        touchEventDel.Clear();
        for (int i = 0; i < Input.touches.Length; i++)
        {
            Touch touch = Input.touches[i];
            for (int j = 0; j < touchTargets.Count; j++)
            {
                touchEvent target = touchTargets[j];
                if (target.target == null)
                {
                    continue;
                }
                if (touch.fingerId == target.touchID)
                {

                    target.target.touchPosition = touch.position;
                    if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                    {
                        target.target.OnInputStay();
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        target.target.OnInputUp();
                        touchEventDel.Add(target);
                    }
                }
            }
            Vector3 pos = GetComponent<Camera>().ScreenToWorldPoint(touch.position);
            TouchableObject[] targets = FindObjectsOfType<TouchableObject>();
            foreach (TouchableObject item in targets)
            {
                item.touchPosition = touch.position;
                // Each TouchableObject needs a Collider2D, otherwise this throws.
                if (item.GetComponent<Collider2D>().OverlapPoint(pos))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        item.OnInputDown();
                        // A finger stays bound to this object until its touch Ends or is
                        // cancelled.
                        touchTargets.Add(new touchEvent(touch.fingerId, item));
                    }
                    item.OnInputOver();
                }
            }
        }

        // Removal waits until after the loops so touchTargets isn't changed while it is being
        // iterated.
        for (int i = 0; i < touchEventDel.Count; i++)
        {
            touchTargets.Remove(touchEventDel[i]);
        }
    }



    ///<summary>
    ///鼠标检测
    ///</summary>
    void UpdateGameColliderMouse()
    {
        TouchableObjectDel.Clear();
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            TouchableObject[] targets = FindObjectsOfType<TouchableObject>();
            foreach (TouchableObject item in targets)
            {
                item.touchPosition = Input.mousePosition;
                if (item.GetComponent<Collider2D>().OverlapPoint(pos))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        item.OnInputDown();
                        mouseTargets.Add(item);
                    }
                    item.OnInputOver();
                }
            }


        }

        for (int i = 0; i < mouseTargets.Count; i++)
        {
            TouchableObject target = mouseTargets[i];
            // A destroyed target compares equal to null under Unity's rules and is skipped but
            // stays in the list.
            if (target == null)
            {
                continue;
            }
            target.touchPosition = Input.mousePosition;
            // The release frame sends Up and drops the target. Any other frame sends Stay,
            // including the press frame itself.
            if (Input.GetMouseButtonUp(0))
            {
                target.OnInputUp();
                TouchableObjectDel.Add(target);
            }
            else
            {
                target.OnInputStay();
            }
        }

        for (int i = 0; i < TouchableObjectDel.Count; i++)
        {
            mouseTargets.Remove(TouchableObjectDel[i]);
        }
    }



}
