/*
 * At Awake, loads every language table listed in Resources Language/Index, then serves text and
 * fonts by the static LanguageID. LanguageID is 0 for any Chinese system language and 1 otherwise,
 * unless TestLanguage forces TestLanguageID. Tables and fonts are both indexed by that ID, so the
 * Index order must match setFonts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Meltenix.Transcoding;
using UnityEngine;

//多國語言相關功能
public class Language : MonoBehaviour {

    public static int LanguageID = 0;   //使用之語言ID
    static string Path = "Language";    //讀取檔案路徑

    static List<LanguageData> LanguageLs = new List<LanguageData>();    //語言表集

    static List<Font> Fonts;        //字型集
    public List<Font> setFonts;     //設定字型集(插槽)

    static string Newline = "␊";    //替代換行符號

    public bool TestLanguage;
    public int TestLanguageID;

    private void Awake() {
        if (TestLanguage)
        {
            LanguageID = TestLanguageID;
        }
        else
        {
            SetLanguage();
        }
        GetTable();
        Fonts = setFonts;
    }

    /// <summary>
    /// 設置語言
    /// </summary>
    static void SetLanguage() {
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            LanguageID = 0;
        }
        else
        {
            LanguageID = 1;
        }
    }

    /// <summary>
    /// 取得語言
    /// </summary>
    /// <param name="number">文字表號碼</param>
    public static string GetText(int number) {
        // Tables are indexed in the order of Index lines, so ID 0 is the first listed language.
        return LanguageLs[LanguageID].GetText(number);
    }

    /// <summary>
    /// 取得該語言之字型
    /// </summary>
    public static Font GetFont() {
        return Fonts[LanguageID];
    }

    /// <summary>
    /// 取得語言名稱
    /// </summary>
    public static string GetLanguageName() {
        return LanguageLs[LanguageID].Name;
    }

    /// <summary>
    /// 讀取語言表
    /// </summary>
    static void GetTable() {
        TextAsset ta = Resources.Load<TextAsset>(Path + "/Index");
        string file = ta.text;
        // Each Index line is "name,file"; blank lines, like a trailing one, are skipped.
        var langs = file.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach(var line in langs) {
            var d = line.Split(new char[] { ',' });
            LanguageData lang = new LanguageData();
            lang.Name = d[0];
            var textAsset = Resources.Load<TextAsset>(Path + "/" + StringUtility.onlyEnglish(d[1]));
            string text = textAsset.text;
            lang.Load(text);
            LanguageLs.Add(lang);
        }
    }

    //語言表
    public class LanguageData {
        public string Name;     //語言名稱
        public string Text;     //該語言表文字
        public Dictionary<int, string> dic = new Dictionary<int, string>();

        /// <summary>
        /// 讀取該語言
        /// </summary>
        /// <param name="text">語言表文字</param>
        public void Load(string text) {
            // The empty catch skips lines that fail to parse, such as blank lines or ones without
            // '#'. A repeated number overwrites the earlier text, and text after a second '#' is
            // dropped.
            string[] words = text.Split(new char[] { '\n' });
            foreach(var w in words) {
                try {
                    string[] s = w.Split(new[] { '#' });
                    dic[int.Parse(s[0])] = CheckNewLine(s[1]);
                } catch { }
            }
        }

        /// <summary>
        /// 取得文字
        /// </summary>
        /// <param name="number">文字表號碼</param>
        public string GetText(int number) {
            if (dic.ContainsKey(number))
                return dic[number];
            // A missing key returns '#', the language name, '@' and the number, so gaps show on
            // screen.
            return "#" + Name + "@" + number;
        }

        public string CheckNewLine(string text) {
            string ret;
            // Each ␊ placeholder is replaced with a real newline. Text without one is returned
            // unchanged.
            if (text.Contains(Newline)) {
                ret = string.Empty;
                foreach (char ch in text) {
                    if (ch == Newline[0]) {
                        ret += "\n";
                    } else {
                        ret += ch;
                    }
                }
                return ret;
            }
            return text;
        }
    }
}
