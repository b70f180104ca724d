/*
 * Tosses a collected equipment icon into the air, then flies it to the camera centre and announces
 * it. SetEquip must be called first: it shows the icon, applies the Projection force, marks the
 * equipment unlocked and starts PlayEffect. PlayEffect waits a second, removes the Projection,
 * moves the object toward the camera each frame, then shows the translated item name as floating
 * text and destroys the object. The input overrides are empty, so clicking or touching it does
 * nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备获取
/// </summary>
public class GetEquip : TouchableObject
{
    Data_Equip Tatget;
    public Color PlayTextColor;
    public void SetEquip(Data_Equip equip)
    {
        GetComponentInChildren<SpriteRenderer>().sprite = equip.Icon;
        Tatget = equip;


        // The toss always goes upward (y is 1), leaning left or right by a random amount, with a
        // random strength from 5 to 8.
        var forceDir = new Vector3(UnityEngine.Random.Range(-1f, 1f), 1, 0);
        var forceMax = UnityEngine.Random.Range(5f, 8f);
        GetComponent<Projection>().AddForce(forceDir, forceMax, forceMax, 0);
        Tatget.Unlock = true;
        StartCoroutine(PlayEffect());
    }

    /// <summary>
    /// 点击后没反应
    /// </summary>
    public override void OnInputUp()
    {
        
    }


    public override void OnInputDown()
    {
    }


    IEnumerator PlayEffect()
    {

        Sound.Play("FindBonus");
        // The Projection force applied in SetEquip runs out in a second (its resistance equals its
        // speed), so the toss plays before the Projection is dropped.
        yield return new WaitForSeconds(1);
        Destroy(GetComponent<Projection>());
        while (true)
        {
            var pos = StageCamera.main.transform.position;
            pos.z = transform.position.z;
            // Each frame covers a fraction deltaTime * 3 of the remaining gap, so the motion slows
            // as it closes in; at 60 fps that is about 5% per frame. Because z was copied from the
            // object, only x and y move, and the loop ends once they are within 0.1 of the camera.
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 3);
            if (Vector2.Distance(pos, transform.position) < 0.1f)
            {
                break;
            }
            yield return 0;
        }


        Sound.Play("SymbolPerfect");
        DamageDisplay.Display(Language.GetText(Tatget.ItemName), transform.position, PlayTextColor, false);
        Destroy(gameObject);
    }

    public override void OnInputStay()
    {
    }
}
