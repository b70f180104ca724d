/*
 * Runs the stalactite trap sequence once Play is called: a sound and a particle copy, a shake
 * lasting TipTime seconds, a fall sound, then enabling PjObj. Each frame afterwards, every ally
 * unit whose position lies inside area is hit with a clone of Dmg.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TrapStalactite : Trap {

  public Collider2D area; 

  public Projection PjObj;
  public GameObject ParticleObj;
  public float TipTime = 1;

  /// <summary>
  /// Units already hit. Checking it first means a unit standing in the area over many frames takes
  /// damage only once.
  /// </summary>
  List<TargetableObject> hitLs = new List<TargetableObject>();

  private void Play() {
    StartCoroutine (DoPlay ());
  }

  IEnumerator DoPlay() {
    var InitPos = transform.position;

    Sound.Play ("Explosion02", transform.position);
    GameObject particle = UnityEngine.Object.Instantiate (ParticleObj, ParticleObj.transform.position, ParticleObj.transform.rotation);
    particle.SetActive (true);

    for (float i = 0; i < TipTime; i += Time.deltaTime) {
      float RandomX = UnityEngine.Random.Range (-1.0f, 1.0f) * 0.05f;
      float RandomY = UnityEngine.Random.Range (-1.0f, 1.0f) * 0.05f;

      // The offset is applied to the saved start position, not the last frame's, so the shake
      // never drifts.
      transform.position = InitPos + new Vector3(RandomX, RandomY, 0);
      yield return 0;
    }

    transform.position = InitPos;
    Sound.Play ("Fall", transform.position);
    PjObj.enabled = true;

    while (true) {
      // This is the hit loop's only exit; it ends once area is destroyed or unset.
      if (area == null)
        break;

      foreach (var unit in Allys.Units) {
        if (hitLs.Contains (unit))
          continue;
        
        if (area.OverlapPoint (unit.transform.position) == false)
          continue;

        OnUnitGetHit.Main (new HitInfo (this, unit) { damage = Dmg.Clone () });
        hitLs.Add (unit);
      }

      yield return 0;
    }
  }
}
