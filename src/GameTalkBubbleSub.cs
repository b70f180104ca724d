/*
 * Animates a speech-bubble UI element. Play sizes the bubble to its text, grows it from a start
 * position to a point near the top center of the UI view, bobs it gently, then fades it out and
 * destroys its GameObject. FadeOut cuts this short: it stops every running coroutine and starts
 * the same fade with the caller's duration. Base and MyText must be assigned, and MyText needs an
 * Outline, because the fade reads and writes the Outline's colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class GameTalkBubbleSub : MonoBehaviour
{

    public Image Base;
    public Text MyText;




    private float GotoTime = 0.5f;
    private float StayTime = 3;
    private float FadeOutTime = 0.2f;
    private float Height = 45;
    private float maxWidth = 400;
    private float safeWidth = 35;

    public void Play(string text, Vector2 start)
    {
        StartCoroutine(DoPlay(text, start));
    }

    public void FadeOut(float time)
    {
        StopAllCoroutines();
        StartCoroutine(DoFeatOut(time));
    }

    IEnumerator DoPlay(string text, Vector2 start)
    {

        MyText.text = text;

        RectTransform rect = GetComponent<RectTransform>();




        float preferredWidth = MyText.preferredWidth;
        // The line count is estimated from the text's width. For example, a preferred width of 900
        // with maxWidth 400 gives floor(2.25) + 1 = 3 lines, which is a height of 135.
        int lineCount = (int)Mathf.Floor(preferredWidth / maxWidth) + 1;

        Debug.Log(preferredWidth);
        // Short text gets a single-line bubble fitted to its own width. Longer text is clamped to
        // maxWidth and made taller instead. safeWidth adds padding in both cases.
        if (MyText.preferredWidth < maxWidth)
        {
            rect.sizeDelta = new Vector2(preferredWidth + safeWidth, Height);
        }
        else
        {
            rect.sizeDelta = new Vector2(maxWidth + safeWidth, Height * lineCount);
        }


        Vector2 uiView = ViewInfo.UiViewScale;
        // The target is horizontally centered, at three quarters of the UI view's height.
        Vector2 to = new Vector2(uiView.x * 0.5f, uiView.y * 0.75f);

        Vector2 endSize = rect.sizeDelta;
        // The text stays hidden while the bubble grows from 1x1. It is shown again once the final
        // size is set.
        MyText.enabled = false;
        // Progress advances by frame time, so the last step can stop short of 1. The size is
        // snapped to endSize afterwards, but the position is not.
        for (float i = 0; i < GotoTime; i += Time.deltaTime)
        {
            float port = i / GotoTime;
            rect.sizeDelta = Vector2.Lerp(Vector2.one, endSize, port);
            rect.anchoredPosition = Vector2.Lerp(start, to, port);
            yield return 0;
        }

        rect.sizeDelta = endSize;
        MyText.enabled = true;
        Vector2 StayPos = rect.anchoredPosition   ;
        for (float i = 0; i < StayTime; i += Time.deltaTime)
        {
            // The bubble makes one full sine cycle over StayTime and moves up to 5 units above and
            // below its resting position.
            rect.anchoredPosition = StayPos +  Vector2.up * Mathf.Sin(i / StayTime * Mathf.PI * 2) * 5 ;
            yield return 0;
        }


        yield return StartCoroutine(DoFeatOut(FadeOutTime));
    }

    IEnumerator DoFeatOut(float time)
    {
        Outline textOutLine = MyText.GetComponent<Outline>();
        // The starting alphas are captured once, so each frame scales them linearly toward zero
        // instead of compounding the reduction.
        float InitBaseAlpha = Base.color.a;
        float InitTextAlpha = MyText.color.a;
        float InitOutLineAlpha = textOutLine.effectColor.a;
        for (float i = 0; i < time; i += Time.deltaTime)
        {
            float port = 1 - i / time;
            Color baseColor = Base.color;
            Color textColor = MyText.color;
            Color OutLineColor = textOutLine.effectColor;
            baseColor.a = InitBaseAlpha * port;
            textColor.a = InitTextAlpha * port;
            OutLineColor.a = InitOutLineAlpha * port;
            Base.color = baseColor;
            MyText.color = textColor;
            textOutLine.effectColor = OutLineColor;
            yield return 0;
        }
        // The whole bubble object is destroyed once the fade loop ends.
        Destroy(gameObject);
    }
}
