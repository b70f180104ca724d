/*
 * Damage range that is rolled at random, or taken from the hero's damage when ReferHero is set.
 * The arithmetic operators return scaled or summed copies.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Damage
{
	public float Min;
	public float Max;
	public float time;
	public bool ReferHero;

	public List<DamageTag> TypeTag;
	public float ReferHeroScale = 1;

	public Damage(float max , float min)
	{
		Max = max;
		Min = min;
	}

	public bool HasTag(DamageTag t)
	{
		return TypeTag.Contains (t);
	}   

	public float GetDamage()
	{
		if (!ReferHero)
		{
			// Inverted bounds return Min instead of rolling.
			if (Max < Min) {
				return Min;
			}
			return Random.Range(Min,Max);
		}

		// The product is a clone, and Clone does not copy ReferHero, so d.GetDamage rolls its own
		// range rather than recursing.
		Damage d = AllyUnit.Hero.DamegeXDamageScale * ReferHeroScale;
		return d.GetDamage();
	}

	public Damage Clone()
	{		
		return new Damage( Max , Min)
		{
			time = time,
			TypeTag = new List<DamageTag>(TypeTag)
		};
	}

	public static Damage operator *(Damage a , float b)
	{
		
		Damage c = a.Clone ();
		// Both bounds scale, so 10 to 20 times 1.5 gives 15 to 30.
		c.Max *= b;
		c.Min *= b;
		return c;
	}

	public static Damage operator +( Damage a , Damage b)
	{
		Damage c = a.Clone ();
		c.Max += b.Max;
		c.Min += b.Min;
		return c;
	}
}
