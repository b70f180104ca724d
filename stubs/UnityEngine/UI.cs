// A stand-in for the Unity engine: the uGUI components. They keep their values (text, colour,
// sprite); layout sizes are a plain estimate and nothing is drawn.
using System;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        Color graphicColor = Color.white;
        public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
        /// <summary>
        /// This stub's body is empty, so the alpha of the colour never changes. Unity tweens the
        /// graphic's alpha towards the target over the duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        Sprite imageSprite;
        public Sprite sprite { get { return imageSprite; } set { imageSprite = value; } }
    }

    public class Text : MaskableGraphic
    {
        string content = "";
        Font textFont;
        int size = 14;
        public string text { get { return content; } set { content = value ?? ""; } }
        public Font font { get { return textFont; } set { textFont = value; } }
        public int fontSize { get { return size; } set { size = value; } }
        /// <summary>An estimate: half the font size per character of the longest line.</summary>
        public float preferredWidth
        {
            get { float w = 0; foreach (var line in content.Split('\n')) w = Math.Max(w, line.Length * size * 0.5f); return w; }
        }
        public float preferredHeight { get { return content.Split('\n').Length * size * 1.2f; } }
    }

    public class BaseMeshEffect : UIBehaviour { }

    public class Shadow : BaseMeshEffect
    {
        Color effect = new Color(0, 0, 0, 0.5f);
        public Color effectColor { get { return effect; } set { effect = value; } }
    }

    public class Outline : Shadow { }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable { }

    public class Scrollbar : Selectable
    {
        float v;
        public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
    }

    public class Mask : UIBehaviour { }
}
