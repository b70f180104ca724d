/*
 * Parallax for SceneLayer children. Init collects them and takes the one with Layer 0 as ground,
 * whose size becomes size. After Init, each LateUpdate places every layer by how far the main
 * camera has scrolled across the ground.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageScene_E : MonoBehaviour
{
    public Vector2 size
    {
        get { return groundLayer.size; }
    }

    private SceneLayer groundLayer = null;
    private List<SceneLayer> LayerLs = new List<SceneLayer>();
    private bool isInitialized = false;

    public void Init()
    {
        SceneLayer[] layers = GetComponentsInChildren<SceneLayer>();
        foreach (var layer in layers)
        {
            // If several children have Layer 0 the last one found is ground; with none,
            // groundLayer stays null and size cannot be read.
            if (layer.Layer == 0)
            {
                groundLayer = layer;
            }
            LayerLs.Add(layer);
            layer.UpdateLayerObjectZ();
        }
        // LateUpdate does nothing until this is set.
        isInitialized = true;
    }

    // Camera Portion.
    private Vector2 CamPort()
    {
        Vector2 campos = Camera.main.transform.position;
        var ViewSize = ViewInfo.ScreenWorldSize;
        float scrollWidth = size.x - ViewSize.x;
        float scrollHeight = size.y - ViewSize.y;
        
        float xp = 0;
        float yp = 0;
        if (scrollWidth > 0)
        {
            // Example: ground 40 wide and view 10 give scrollWidth 30, and camera x 20 gives (20 -
            // 5) / 30 = 0.5. A ground no wider than the view leaves the value at 0.
            xp = (campos.x - ViewSize.x/2f)/scrollWidth;
        }
        if (scrollHeight > 0)
        {
            yp = (campos.y - ViewSize.y/2f)/scrollHeight;
        }
		
        return new Vector2(Mathf.Clamp(xp,0,1),Mathf.Clamp(yp,0,1));
    }

    private void LateUpdate()
    {
        if (isInitialized)
        {
            Locate();
        }
    }

    public void Locate()
    {
        Vector2 port = CamPort();
        for (int i = 0; i < LayerLs.Count; i++)
        {
            int layerNumber = LayerLs[i].Layer;
            SceneLayer sLayer = LayerLs[i];
            Transform Tlayer = sLayer.transform;
            // A layer as large as the ground stays at 0, and smaller ones shift by up to the size
            // difference times the camera fraction.
            Vector3 pos = size - sLayer.size;
            pos.x = pos.x*port.x;
            pos.y = pos.y*port.y;
            if (layerNumber >= 0)
            {
                // Keeps depth clear of 0: layer 2 goes to z 12 and layer -2 to z -12.
                pos.z = layerNumber + 10;
            }
            else
            {
                pos.z = layerNumber - 10;
            }
            Tlayer.position = pos;
        }
    }
}
