/*
 * Base class for objects that react to touch. Input code calls the virtual hooks and writes
 * touchPosition in screen coordinates. touchPositionWorld converts that position through the
 * ViewTouch camera.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class TouchableObject : MonoBehaviour{

	[System.NonSerialized]
	public Vector2 touchPosition;

	public virtual void OnInputUp(){
		
	}
	public virtual void OnInputDown(){
		
	}

	public virtual void OnInputStay(){

	}

	public virtual void OnInputOver(){

	}

	public Vector3 touchPositionWorld{
		get{
			return ViewTouch.main.GetComponent<Camera>().ScreenToWorldPoint(touchPosition);
		}
	}
}
