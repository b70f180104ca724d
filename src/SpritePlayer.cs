/*
 * Loops a SpriteRenderer through Sprites, showing each for frameTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpritePlayer : MonoBehaviour  {
  public List<Sprite> Sprites;
  public SpriteRenderer sprite;
  public float frameTime = 0.5f;
  private float timeCount = 0.0f;
  private int current = 0;


  // Use this for initialization
  void Start () {
    sprite.sprite = Sprites[current];
  }

  // Update is called once per frame
  void Update () {
    timeCount += Time.deltaTime;
    if(timeCount >= frameTime){
      // Subtracting instead of zeroing carries leftover time into the next frame, so the pace
      // doesn't drift with frame rate.
      timeCount -= frameTime;
      current ++;
      if(current >= Sprites.Count){current = 0;}
      sprite.sprite = Sprites[current];
    }
  }
}
