/*
 * Serializable asset data describing one scenery theme, read by MapStyleCustom: ground pieces for
 * the main layer, extra ground layers, randomly scattered object layers, smoke layers and a light
 * color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MapStyle: ScriptableObject
{
    public List<MapStyleGround> MainGrounds;
    public List<MapStyleGroundLayers> GroundLayers;
    public List<MapStyleMapObjectLayers> ObjectLayers;
    public List<MapStyleSmokeLayer> SmokeLayers;
    public Color light = Color.white;
   
}
[Serializable]
public class MapStyleGroundLayers
{
    public string LayerTag;
    /// <summary>
    /// Matched against SceneLayer.Layer through StageScene.GetLayer.
    /// </summary>
    public int Layer;
    public List<MapStyleGround> Grounds;
    /// <summary>
    /// Multiplies the requested map width to give this layer's width.
    /// </summary>
    public float LayerScale = 1f;
    public float Y_Offset;
    public bool isFlip = false;
    public float ObjectScale = 1f;
}
[Serializable]
public class MapStyleMapObjectLayers
{
    public string LayerTag;
    public int Layer;
    public List<SceneObject> Objects;
    public float LayerScale = 1f;
    /// <summary>
    /// Chance, from 0 to 1, that an object is placed at each step; a miss advances by a random gap
    /// between SpaceMin and SpaceMax.
    /// </summary>
    public float Rate = 1f;
    public float SpaceMin = 2f;
    public float SpaceMax = 5f;
    public float ObjectScaleMin = 1f;
    public float ObjectScaleMax = 1f;
    public float Y_Offset;
    public bool isFlip = false;
    public bool DontCreateOnStartPos = false;
}
[Serializable]
public class MapStyleSmokeLayer
{
    public string LayerTag;
    public int Layer;
    public List<MapStyleSmokeData> Objects;
    public float LayerScale = 1f;
}
[Serializable]
public class MapStyleSmokeData
{
    public string Tag;
    public SceneObject Obj;
    /// <summary>
    /// Positions are fractions of the layer size, so 0.5 means its middle.
    /// </summary>
    public Vector2 RandomRangeMin;
    public Vector2 RandomRangeMax;
    public int CountMax = 1;
    public int CountMin = 1;
    public float ObjectScaleMin = 1f;
    public float ObjectScaleMax = 1f;
}
