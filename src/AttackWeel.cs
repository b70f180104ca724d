/*
 * A touchable physics body that is kicked up and to the right when pressed. On collision it
 * reports a hit on an enemy through OnUnitGetHit.Main, or nudges itself rightward off an ally.
 */
using UnityEngine;

public class AttackWeel : TouchableObject
{
    public Damage damage;
    Rigidbody2D rig;
	// Use this for initialization
	void Start ()
    {
        rig = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public override void OnInputDown()
    {
        // The two impulses of 4 make a single (4,4) kick. rig is assigned in Start, so input has
        // to arrive after Start has run.
        rig.AddForce(Vector2.right * 4f, ForceMode2D.Impulse);
        rig.AddForce(Vector2.up * 4f,ForceMode2D.Impulse);
    }
    public override void OnInputUp()
    {
        
    }
    public override void OnInputStay()
    {

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        EnemyUnit enemy = coll.collider.GetComponent<EnemyUnit>();
        if(enemy == null)
        {
            if (coll.collider.GetComponent<AllyUnit>() != null)
            {
                rig.AddForce(Vector2.right * 0.1f, ForceMode2D.Impulse);
            }
        }
        else
        {
            OnUnitGetHit.Main(new HitInfo(this,coll.collider){ damage = this.damage, KonkBack= Vector2.right *5f});
        }
    }

}
