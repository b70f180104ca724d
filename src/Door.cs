/*
 * Lets the player drag a door up and down and hurts whatever it lands on while it is falling.
 * Input handlers move it from the touch's world position and hold it above the ground line. Update
 * records how far it moved in the last frame, and the collision handler uses that to tell a
 * falling door from a rising or resting one.
 */
using UnityEngine;

[RequireComponent(typeof(Projection))]
public class Door : TouchableObject {
	public Damage damage;
	Projection projection;
	// Use this for initialization
	void Start () {
		projection = GetComponent<Projection>();
		StartPos = transform.position;
	}
	
	Vector3 TouchStart;
	Vector3 StartPos;
	// Update is called once per frame
	void Update () {
		DeltaPos = transform.position - Last;
		Last = transform.position;
	}

	Vector3 Last;
	Vector3 DeltaPos;

	public override void OnInputDown ()
	{
		StartPos = transform.position;
		TouchStart = touchPositionWorld;
	}

	public override void OnInputUp ()
	{
		TouchStart = touchPositionWorld;
	}

	public override void OnInputStay ()
	{
		Vector3 delta = touchPositionWorld - TouchStart;
		// Only vertical drag counts. The door moves by the touch's y offset from where the drag
		// began.
		Vector3 p = StartPos + Vector3.up * delta.y;
		if(p.y <= projection.Gravity.Ground){
			p.y = projection.Gravity.Ground;
		}
		transform.position = p;
		// Clears the accumulated gravity force each frame while held, so letting go starts the
		// fall from rest.
		projection.Gravity.GraviteForce = Vector3.zero;
	}

	void OnCollisionEnter2D(Collision2D coll){
		// Only hits while the door was moving down in the last frame.
		if(DeltaPos.y >= 0){
			return;
		}
		OnUnitGetHit.Main(new HitInfo(this,coll.collider){
			damage = damage});
	}
}
