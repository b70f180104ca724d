/*
 * Converts between screen pixels, a world view that is always 9 units tall and a UI space that is
 * always 800 units wide; the other dimension of each follows the screen's aspect ratio.
 */
using UnityEngine;

internal class ViewInfo
{

    public static Vector2 ScreenWorldSize
    {
        get
        {
            float worldSizeHeight = 9;
            // On a 1920x1080 screen this gives 16 units by 9.
            float worldSizeWidth = worldSizeHeight * Screen.width / Screen.height;
            return new Vector2(worldSizeWidth, worldSizeHeight);
        }
    }

    public static Vector2 UiViewScale
    {
        get
        {
            float Width = 800;
            // On a 1920x1080 screen this gives 800 by 450.
            float Height = Width * (Screen.height / (float)Screen.width);
            return new Vector2(Width, Height);
        }

    }

    public static Vector3 GetWorld(Camera cam, Vector2 pos)
    {
        var SizeWorld = ScreenWorldSize;
        // Pixels are scaled to world units and shifted by half the view, so the screen centre maps
        // onto the camera position; on 1920x1080, pixel (960,540) lands exactly on the camera.
        var vec3 = new Vector3(SizeWorld.x * pos.x / Screen.width, SizeWorld.y * pos.y / Screen.height, 0);
        vec3 -= new Vector3(SizeWorld.x / 2, SizeWorld.y / 2, 0);
        Vector3 Reslut = cam.transform.position + vec3;
        Reslut.z = 0;   //2D 都在 Z轴为0 的平面上
        return Reslut;
    }


    /// <summary>
    /// Viewport coordinates from 0 to 1 are scaled to the UI size, and the depth is dropped.
    /// </summary>
    public static Vector3 WorldToUiView(Camera cam, Vector3 pos)
    {
        Vector2 UiWorldSize = UiViewScale;
        Vector2 InCam = cam.WorldToViewportPoint(pos);
        UiWorldSize.x *= InCam.x;
        UiWorldSize.y *= InCam.y;
        return UiWorldSize;
    }


    /// <summary>
    /// width is raised to at least the screen's world width; scale 0 gives the screen width and 1
    /// the full width. Screen 16, width 30, scale 0.5 gives 23 by 9.
    /// </summary>
    public static Vector2 FarScale(float width, float scale)
    {
        var size = ScreenWorldSize;
        width = Mathf.Max(width, size.x);
        return new Vector2(size.x+(width-size.x)*scale,size.y);
    }


}
