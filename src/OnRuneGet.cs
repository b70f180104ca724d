/*
 * On rune pickup, attaches the rune's buff effect, if it has one, half a unit above each living
 * ally.
 */
using UnityEngine;

public class OnRuneGet : MonoBehaviour
{// 撿符文特效

	public static void Main(Rune rune)
    {
        if(rune.UnitBuffEffect != null)
        {
            foreach (AllyUnit Unit in Allys.Units)
            {
                if(!Unit.isDead) GameEffect.Attach(rune.UnitBuffEffect, Unit, Vector3.up * 0.5f);
            }
        }
    }
}
