/*
 * Holds the scene's layers and moves them for parallax. The layer numbered 0 defines the stage
 * size. Locate shifts every other layer by the size difference from that layer, in proportion to
 * the camera's position across the stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageScene : MonoBehaviour
{
    List<SceneLayer> LayerLs = new List<SceneLayer>();
    static StageScene Main;
    public Vector2 size{get{return groundLayer.size;}}
    SceneLayer groundLayer ;
    public Camera TargetCamera;
    // Use this for initialization
    void Awake ()
    {
        SceneLayer[] layers = GetComponentsInChildren<SceneLayer>();
        foreach(SceneLayer layer in layers)
        {
            if(layer.Layer == 0)
            {
                groundLayer = layer;
            }
            LayerLs.Add(layer);
            layer.UpdateLayerObjectZ();
            
        }
        Main = this;
    }
    Vector2 CamPort()
    {
        Vector2 camPos = TargetCamera.transform.position;
        Vector2 camSize = ViewInfo.ScreenWorldSize;
        float W = size.x - camSize.x;
        float H = size.y - camSize.y;
        float outX = 0f;
        float outY = 0f;
        if (W > 0)
        {
            // A stage 30 wide with a 16-wide view and the camera at x 15 gives (15 - 8) / 14 =
            // 0.5; a stage no wider than the view gives 0.
            outX = (camPos.x - camSize.x / 2) / W;
        }
        if (H > 0)
        {
            outY = (camPos.y - camSize.y / 2) / H;
        }
        return new Vector2(Mathf.Clamp(outX, 0f, 1f), Mathf.Clamp(outY, 0f, 1f));
    }
    public void Locate()
    {
        if (!TargetCamera.enabled) return;
        Vector2 port = CamPort();
        for (int i = 0; i < LayerLs.Count; i++)
        {
            int layerNumber = LayerLs[i].Layer;
            SceneLayer layer = LayerLs[i];
            Transform layerTrans = layer.transform;
            // Layers smaller than the ground are offset by part of the gap, so they scroll less;
            // the ground layer itself stays at 0.
            Vector3 layerPos = size - layer.size;
            layerPos.x = layerPos.x * port.x;
            layerPos.y = layerPos.y * port.y;
            // Layers numbered 0 and up get a depth of 10 or more, and negative layers a depth of
            // -10 or less.
            if (layerNumber >= 0)
                layerPos.z = (layerNumber + 10f);
            else
                layerPos.z = (layerNumber - 10f);
            layerTrans.position = layerPos;

        }

    }
    public static SceneLayer GetLayer(int id) 
	{
        // Returns the first layer with that number, or null if none matches.
        for (int i = 0; i < Main.LayerLs.Count; i++)
        {
            if (Main.LayerLs[i].Layer == id)
            {
                return Main.LayerLs[i];
            }
        }
        return null;
	}
}
