using UnityEngine;
using UnityEngine.UI;

public class TextMasker : MonoBehaviour {


    public Text MyText;
    Mask mask;
    public Camera cam;
    public GameObject MaskTip;

    void Start() {
        mask = GetComponent<Mask>();
    }

    Vector3 last;

    bool isMouseDown;

    void Update() {

#if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX

        if (Input.GetMouseButtonDown(0)) {
            last = Input.mousePosition;

            if (RectTransformUtility.RectangleContainsScreenPoint(mask.rectTransform,
                Input.mousePosition, cam)) {
                isMouseDown = true;
            }

        }

        if (Input.GetMouseButtonUp(0)) {
            isMouseDown = false;
        }

#elif UNITY_IPHONE || UNITY_ANDROID
#elif UNITY_WEBPLAYER 
#else

#endif



        float HideHeight = mask.rectTransform.rect.height;

        if (isMouseDown) {
            var oldPos = MyText.rectTransform.anchoredPosition;

            Vector2 move = last - Input.mousePosition;
            move.x = 0;

            oldPos -= move;

            float maxY = HideHeight - MyText.preferredHeight;

            if (MyText.preferredHeight < HideHeight) {
                maxY = 0;
            }
            else {
                maxY = MyText.preferredHeight - HideHeight;
            }

            oldPos.y = Mathf.Clamp(oldPos.y, 0, maxY);

            MyText.rectTransform.anchoredPosition = oldPos;
        }

        last = Input.mousePosition;


        if (MyText.preferredHeight < HideHeight) {
            MaskTip.SetActive(false);
        }
        else {
            if (Mathf.Sin(Time.unscaledTime * Mathf.PI) > 0) {
                MaskTip.SetActive(false);
            }
            else {
                MaskTip.SetActive(true);
            }
        }

    }

    public void Reflash() {
        MyText.rectTransform.anchoredPosition = Vector2.zero;
    }

}
