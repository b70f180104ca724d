/*
 * Lays out a horizontal run of ground tiles from a style asset and blends the seam where one style
 * meets another. Create picks a random tile count between Min and Max, capped by the space left,
 * places the tiles left to right, and returns the width used. The static finalCreate keeps the
 * last tile placed across calls. When the next call uses a different style, its first tile and
 * that earlier tile both get blended sprites, which are cached per style pair and side in the
 * static Blenders list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MapStyleGround :ScriptableObject
{
    /// <summary>
    /// Cached blend of two styles' ground sprites; isLeft tells which side of the seam the sprite
    /// is for.
    /// </summary>
    public class GroundBlender
    {
        public MapStyleGround Left;
        public MapStyleGround Right;
        public Sprite texture;
        public bool isLeft;
        public GroundBlender(MapStyleGround l, MapStyleGround r, Sprite t, bool isl)
        {
            Left = l;
            Right = r;
            texture = t;
            isLeft = isl;
        }
    }
    static List<GroundBlender> Blenders = new List<GroundBlender>();
    public int Max = 0;
    public int Min = 0;
    public SceneObject Ground;
    public List<SceneObject> Center;
    static GameObject finalCreate;
    public float Create(Vector3 start, Transform parent,float current,float max, MapStyleGround pev,bool isFlip,float scale)
    {
        // Inner tiles may be any Center piece or the plain Ground piece, while the first and last
        // tiles are always Ground.
        var cent = new List<SceneObject>(Center); cent.Add(Ground);
        
        // Random.Range with Max+1 makes Max inclusive. Example: Min 2, Max 5, Ground.width 2,
        // current 10, max 16 gives a random 2 to 5, capped at ceil(6/2)=3. Rounding up can let the
        // last tile pass max.
        int countMax = Mathf.Min(Random.Range(Min, Max+1),Mathf.CeilToInt((max- current)/Ground.width));
        bool isFirst = true;
        for (int i = 0; i < countMax; i++)
        {
            GameObject obj;
            if (i == 0 || i == countMax - 1)
                obj = Ground.Create(start, parent);
            else
                obj = cent[Random.Range(0, cent.Count)].Create(start, parent);

            if (isFlip)
                obj.transform.localScale = new Vector3(scale,-scale, scale);
            else
                obj.transform.localScale = new Vector3(scale, scale, scale);

            // Every piece is placed Ground.width*scale after the previous one, whatever piece was
            // picked.
            start += Vector3.right * Ground.width *scale;
            if (isFirst)
            {
                
                // At this point finalCreate still holds the previous call's last tile, so the seam
                // lies between it and this call's first tile.
                if (pev != this && pev != null)
                    Blender(finalCreate,obj, pev, this);
                isFirst = false;
            }
            finalCreate = obj;
        }
        return Ground.width * countMax*scale;
    }
    public float Create(Vector3 start, Transform parent, float current, float max, MapStyleGround pev, bool isFlip)
    {
        return Create(start, parent, current, max, pev, isFlip, 1);
    }
    public float Create(Vector3 start, Transform parent, float current, float max, MapStyleGround pev)
    {
        return Create(start, parent, current, max, pev, false);
    }
    static void Blender(GameObject leftObj,GameObject rightObj, MapStyleGround left, MapStyleGround right)
    {
        // The new style's first tile gets the forward blend, and the previous style's last tile
        // gets the reverse blend.
        var blender = GetBlender(left, right, false);
        rightObj.GetComponent<SpriteRenderer>().sprite = blender.texture;
        blender = GetBlender(right, left, true);
        leftObj.GetComponent<SpriteRenderer>().sprite = blender.texture;
    }
    static GroundBlender CreateBlender(MapStyleGround left, MapStyleGround right, bool isLeft)
    {
        var lspr = left.Ground.GetComponent<SpriteRenderer>().sprite;
        var rspr = right.Ground.GetComponent<SpriteRenderer>().sprite;
        var ltex = lspr.texture;
        var rtex = rspr.texture;
        var bendTex = Blender2D.BlenderSmooth(ltex, rtex, isLeft);
        // The blended sprite reuses the left sprite's rect, pivot and pixels per unit.
        var sprit = Sprite.Create(bendTex, lspr.rect, lspr.pivot, lspr.pixelsPerUnit);
        var result = new GroundBlender(left, right, sprit, isLeft);
        Blenders.Add(result);
        return result;
    }

    /// <summary>
    /// A linear search; a miss builds and caches a blender, so each left, right and side
    /// combination is created once.
    /// </summary>
    static GroundBlender GetBlender(MapStyleGround left,MapStyleGround right,bool isLeft)
    {
        foreach(var item in Blenders)
        {
            if(item.Left == left && item.Right == right && item.isLeft == isLeft)
            {
                return item;
            }
        }
        return CreateBlender(left, right, isLeft);
    }
}
