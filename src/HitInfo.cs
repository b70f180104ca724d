/*
 * Message passed to the hit and cure handlers, naming source and target along with damage,
 * knockback and skill flags.
 */
using UnityEngine;

public class HitInfo {
	public Component Who;
	public Component Target;

	public float Percentage;//let food use

	public Damage damage = new Damage (0, 0);//let monster use

	public Vector2 KonkBack = Vector2.zero;
	public float KonkBackTime = 0.5f;
	public bool isSkill;

	public HitInfo(Component who, Component target) {
		Who = who;
		Target = target;
	}
}
