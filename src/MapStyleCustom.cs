/*
 * Builds a level from a MapStyle in a fixed order: set the stage light, tile the main ground
 * across layer 0, tile each extra ground layer, scatter objects, then place smoke. Each layer is
 * first sized to the requested width times its scale, never narrower than the screen, with a
 * height of 9. StageScene.GetLayer must find every layer number listed.
 */
using UnityEngine;

public class MapStyleCustom
{
    public static void  MapCreate(MapStyle style, float width)
    {
        StageLighting.SetColor(style.light);
        DrawMainGround(style, width);
        DrawOtherGroundLayer(style, width);
        DrawMapObjectLayers(style, width);
        DrawSmokeLayers(style, width);

    }
    static void DrawMainGround(MapStyle style, float width)
    {
        float X_pos = 0;
        SceneLayer mainLayer = StageScene.GetLayer(0);
        mainLayer.size = new Vector2(Mathf.Max(width, ViewInfo.ScreenWorldSize.x), 9f);
        MapStyleGround before = null;
        while (X_pos < mainLayer.size.x)
        {
            // MainGrounds needs at least one entry, because an empty list still yields index 0.
            MapStyleGround ground = style.MainGrounds[Random.Range(0, style.MainGrounds.Count)];
            // Create returns how far to advance, so pieces are laid end to end, and the previous
            // piece is passed as before so Create can react to its neighbour. The loop ends only
            // once the returned widths carry X_pos past the layer width.
            X_pos += ground.Create(Vector3.right * X_pos, mainLayer.transform, X_pos, mainLayer.size.x , before);
            before = ground;
        }
        X_pos = 0;
    }
    static void DrawOtherGroundLayer(MapStyle style, float width)
    {
        foreach (MapStyleGroundLayers layer in style.GroundLayers)
        {
            float X_pos = 0;
            SceneLayer mainLayer = StageScene.GetLayer(layer.Layer);
            mainLayer.size = new Vector2(Mathf.Max(width * layer.LayerScale, ViewInfo.ScreenWorldSize.x), 9f);
            MapStyleGround before = null;
            while (X_pos < mainLayer.size.x)
            {
                MapStyleGround ground = layer.Grounds[Random.Range(0, layer.Grounds.Count)];
                Vector3 calcPos = Vector3.right * X_pos + Vector3.up * layer.Y_Offset;
                X_pos += ground.Create(calcPos, mainLayer.transform, X_pos, mainLayer.size.x , before, layer.isFlip, layer.ObjectScale);
                before = ground;
            }
            X_pos = 0;
        }
    }
    static void DrawMapObjectLayers(MapStyle style, float width)
    {
        foreach (MapStyleMapObjectLayers layer in style.ObjectLayers)
        {
            SceneLayer mainLayer = StageScene.GetLayer(layer.Layer);
            mainLayer.size = new Vector2(Mathf.Max(width * layer.LayerScale, ViewInfo.ScreenWorldSize.x), 9f);
            float x = 0f;
            while (x < mainLayer.size.x)
            {
                // With DontCreateOnStartPos, the first slot at x 0 is always a gap.
                bool skipStartPos = (x == 0 && layer.DontCreateOnStartPos);
                if (Random.Range(0f,1f) > layer.Rate || skipStartPos)
                {
                    x += Random.Range(layer.SpaceMin,layer.SpaceMax);
                    continue;
                }
                SceneObject obj = layer.Objects[Random.Range(0, layer.Objects.Count)];
                Vector3 pos = Vector3.right * x + Vector3.up * layer.Y_Offset;
                // A small random depth of up to 0.05 varies the draw order of overlapping objects.
                pos += Vector3.forward * UnityEngine.Random.Range(0, 0.05f);
                Vector3 scale = Vector3.one * Random.Range(layer.ObjectScaleMin, layer.ObjectScaleMax);
                if (layer.isFlip)
                {
                    scale.y *= -1f;
                }
                obj.Create(pos, mainLayer.transform).transform.localScale = scale;
                // Placed objects sit edge to edge: width 2 at scale 1.5 moves x on by 3.
                x += obj.width * scale.x;
            }
        }
    }
    static void DrawSmokeLayers(MapStyle style, float width)
    {
        foreach (MapStyleSmokeLayer layer in style.SmokeLayers)
        {
            SceneLayer mainLayer = StageScene.GetLayer(layer.Layer);
            mainLayer.size = new Vector2(Mathf.Max(width * layer.LayerScale, ViewInfo.ScreenWorldSize.x), 9f);
            foreach (MapStyleSmokeData smoke in layer.Objects)
            {
                // The integer overload of Random.Range leaves out CountMax itself.
                int count = Random.Range(smoke.CountMin, smoke.CountMax);
                for (int i = 0; i < count; i++)
                {
                    float x = Random.Range(smoke.RandomRangeMin.x,smoke.RandomRangeMax.x);
                    float y = Random.Range(smoke.RandomRangeMin.y, smoke.RandomRangeMax.y);
                    // With a layer of 30 by 9, fractions 0.5 and 0.2 give the position (15, 1.8).
                    Vector3 pos = new Vector3(mainLayer.size.x * x,mainLayer.size.y * y , 0f);
                    Vector3 scale = Vector3.one * Random.Range(smoke.ObjectScaleMin, smoke.ObjectScaleMax);
                    smoke.Obj.Create(pos,mainLayer.transform).transform.localScale = scale;
                }
            }
        }
    }
}
