/*
 * Sets this object's Text from the language table each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

//使用語言表替換顯示文字
public class LanguageSetText : MonoBehaviour {

    public int TextKey;

    private void OnEnable() {
        GetComponent<Text>().text = Language.GetText(TextKey);
    }

}
