/*
 * Combines two textures pixel by pixel into a new texture and leaves both inputs untouched. Clone
 * makes a copy of the lower texture, and Blender or BlenderSmooth write blended pixels into that
 * copy, apply it and return it. Blender lays the upper texture over the lower one with source-over
 * alpha. BlenderSmooth blends only one half of the image, with an alpha ramp that falls toward the
 * center column. Both read the upper texture at the copy's x, y, so it must be at least as large
 * as the copy and, like the lower one, CPU-readable.
 */
using UnityEngine;

public class Blender2D : MonoBehaviour
{
    public static Texture2D Clone(Texture2D source)
    {
        // The copy has no mipmaps and keeps the source's size, format, wrap mode and filter mode.
        Texture2D copy = new Texture2D(source.width, source.height, source.format, false);
        copy.wrapMode = source.wrapMode;
        copy.filterMode = source.filterMode;

        Color32[] data = source.GetPixels32();
        copy.SetPixels32(data);

        // Apply uploads the written pixels to the GPU; until then the copy would render its old
        // contents.
        copy.Apply();

        return copy;
    }

    public static Texture2D Blender(Texture2D down, Texture2D up)
    {
        // Cloning first means the caller's lower texture is never modified.
        down = Clone(down);

        for (int y = 0; y < down.height; y++)
        {
            for (int x = 0; x < down.width; x++)
            {
                Color backC = down.GetPixel(x, y);
                Color Top = up.GetPixel(x, y);

                // Skipping pairs that are both fully transparent also avoids dividing by a zero
                // result alpha further down.
                if (backC.a == 0 && Top.a == 0)
                {
                    continue;
                }

                // The colours are premultiplied by their alphas here and divided back by a when
                // the pixel is written.
                float r = backC.r * backC.a * (1 - Top.a) + Top.r * Top.a;
                float g = backC.g * backC.a * (1 - Top.a) + Top.g * Top.a;
                float b = backC.b * backC.a * (1 - Top.a) + Top.b * Top.a;
                // Result alpha is the top alpha plus whatever of the bottom shows through, e.g.
                // 0.5 over 0.5 gives 0.75; the colour sums are divided by it.
                float a = backC.a * (1 - Top.a) + Top.a;

                down.SetPixel(x, y, new Color(r / a, g / a, b / a, a));
            }
        }

        down.Apply();
        return down;
    }
    /// <summary>
    /// isLeft picks the half that is blended: true works from the last column toward the center,
    /// false from column 0 up to the center. The other half keeps the clone's pixels unchanged.
    /// </summary>
    public static Texture2D BlenderSmooth(Texture2D left, Texture2D right,bool isLeft)
    {
        right = Clone(right);
        for (int y = 0; y < right.height; y++)
        {
            if (isLeft)
            {

                // Starts at the last column and works toward the center.
                for (int x = right.width - 1; x > Mathf.Round(right.width / 2f); x--)
                {
                    Color backC = right.GetPixel(x, y);
                    Color Top = left.GetPixel(x, y);
                    // For width 100: x = 99 gives (99 - 50) / 50 / 2 = 0.49, and near the center
                    // it goes toward 0.
                    float smooth = (x - Mathf.Round(right.width / 2f)) / Mathf.Round(right.width / 2f) / 2f;
                    // The ramp and the lower pixel's alpha both cap the upper alpha, so a fully
                    // transparent lower pixel stays transparent.
                    Top.a = Mathf.Min(Mathf.Min(smooth, Top.a), backC.a);

                    // Unlike Blender, the colours are mixed without premultiplying by the lower
                    // alpha and without dividing by the result alpha.
                    float r = backC.r * (1 - Top.a) + Top.r * Top.a;
                    float g = backC.g * (1 - Top.a) + Top.g * Top.a;
                    float b = backC.b * (1 - Top.a) + Top.b * Top.a;
                    float a = backC.a * (1 - Top.a) + Top.a;

                    right.SetPixel(x, y, new Color(r, g, b, a));
                }
            }
            else
            {
                for (int x = 0; x < Mathf.Round(right.width / 2f); x++)
                {

                    Color backC = right.GetPixel(x, y);
                    Color Top = left.GetPixel(x, y);
                    // For width 100, x = 0 gives (1 - 0/50)/2 = 0.5 and x = 49 gives 0.01, so this
                    // ramp is strongest at the left edge.
                    float smooth = (1 - x / Mathf.Round(right.width / 2f)) / 2f;
                    Top.a = Mathf.Min(Mathf.Min(smooth, Top.a), backC.a);

                    float r = backC.r * (1 - Top.a) + Top.r * Top.a;
                    float g = backC.g * (1 - Top.a) + Top.g * Top.a;
                    float b = backC.b * (1 - Top.a) + Top.b * Top.a;
                    float a = backC.a * (1 - Top.a) + Top.a;

                    right.SetPixel(x, y, new Color(r, g, b, a));
                }
            }
        }

        right.Apply();
        return right;
    }
}
