/*
 * Url is a tree of string records: a name plus key to child Url pairs, written as name?key=value
 * joined by "&", or "&&" when any part contains '&'. Names, keys and child texts pass through
 * StringUtility.CharZip for ';' and '&' when written and through CharUnzip when read. Each child
 * keeps a link to its parent, and every change rebuilds this node's text and then each ancestor's,
 * so the root's text stays current. Urls is a flat list of Url joined by ";" or ";;", and the
 * operators turn primitives into Url through ValueBase text and concatenate Urls.
 */
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using System;
namespace Meltenix.Transcoding
{
    public class Url :ValueBase
    {

        /// <summary>
        /// Parent link, set by the parent's indexer setter or the two-argument constructor; Update
        /// walks up it so that each ancestor re-embeds this node's new text.
        /// </summary>
        Url _pev = null;

        string _name;
        /// <summary>
        /// Setting the name rebuilds the text at once, so the stored Value never lags behind the
        /// name.
        /// </summary>
        public string name
        {
            set
            {
                _name = value;
                Update();
            }
            get
            {
                return _name;
            }
        }
        /// <summary>
        /// A new ValueBase is built on each read, so the name can go through the int, float or bool
        /// conversions.
        /// </summary>
        public ValueBase NameValue { get { return new ValueBase(name); } }
        public string Data
        {
            get { return Value; }
        }
        public int Length
        {
            get
            {
                return Value.Length;
            }
        }
        public Dictionary<string, Url>.KeyCollection Keys
        {
            get { return Dic.Keys; }
        }
        public Dictionary<string, Url>.ValueCollection Values
        {
            get { return Dic.Values; }
        }
        public string content
        {
            get
            {
                // If there is no '?', IndexOf returns -1 and the whole text is returned; "a?b=1"
                // gives "b=1".
                return Data.Substring(Data.IndexOf('?') + 1);  //不包含字符 ?
            }
        }
        public string HtmlSafeCode
        {
            get
            {
                // Only '&' is replaced; '<', '>' and quotes are left as they are.
                return Data.Replace("&", "&amp;");
            }
        }

        public Url Pev
        {
            get
            {
                return _pev;
            }
        }

        /// <summary>
        /// Reading a missing key throws KeyNotFoundException, so check with ContainsKey first.
        /// Setting adopts the value as a child and rebuilds; with the implicit conversions below,
        /// url["hp"] = 5 stores a new Url made from "5".
        /// </summary>
        public Url this[string key]
        {
            get
            {
                return Dic[key];
            }
            set
            {
                Dic[key] = value;
                value._pev = this;
                Update();
            }
        }

        /// <summary>
        /// Separator between pairs; Update picks "&amp;&amp;" whenever the name, a key or a child's
        /// text contains '&amp;'.
        /// </summary>
        string Cut = "&";
        Dictionary<string, Url> Dic = new Dictionary<string, Url>();
        public Url(string data)
            : base(data)
        {
            ReadData(data);
        }
        public Url(string data, Url pev)
            : base(data)
        {
            _pev = pev;
            ReadData(data);
        }



        /// <summary>
        /// Rebuilds Value from the current name and pairs in dictionary enumeration order. Example:
        /// name "item" with hp "5" and atk "3" and no '&amp;' anywhere gives "item?hp=5&amp;atk=3".
        /// Each child is embedded by its own already-built text, so a child must be current before
        /// its parent rebuilds, which the upward call at the end ensures.
        /// </summary>
        void Update()
        {
            if (ContainsString("&"))
            {
                Cut = "&&";
            }
            else
            {
                Cut = "&";
            }

            Value = Zip(name);
            if (Dic.Count > 0)
            {
                Value += '?';
            }

            int Index = 0;
            foreach (string key in Dic.Keys)
            {

                Value += Zip(key) + '=' + Zip(Dic[key]);
                Index++;
                if (Index < Dic.Count)
                {
                    Value += Cut;
                }
            }
            // With a doubled separator and only one pair, the separator is also written after that
            // pair.
            if (Cut.Length > 1 && Dic.Count == 1)
            {
                Value += Cut;
            }
            if (_pev != null)
            {
                _pev.Update();
            }

        }

        /// <summary>
        /// Replaces all pairs with those parsed from data: the part before '?' becomes the name,
        /// and each pair is split at '=' into a key and a value. Each value text becomes a child
        /// Url linked to this one, so nested values are parsed recursively by the same method. The
        /// final Update rewrites Value in this class's own format.
        /// </summary>
        private void ReadData(string data)
        {
            Dic.Clear();
            if (data.Contains("&&"))
            {
                Cut = "&&";
            }
            string[] data2 = StringUtility.IndexSplit(data, '?');
            name = Unzip(data2[0]);
            data2 = StringUtility.Split(data2[1], Cut);
            foreach (string pair in data2)
            {
                string unzippedPair = Unzip(pair);
                string[] keyAndValue = StringUtility.IndexSplit(unzippedPair, '=');
                Dic[keyAndValue[0]] = new Url(keyAndValue[1], this);

            }
            Update();
        }

        public bool ContainsKey(string key)
        {
            return Dic.ContainsKey(key);
        }
        public bool ContainsValue(Url val)
        {
            return Dic.ContainsValue(val);
        }
        /// <summary>
        /// Removing a key that is not present leaves the pairs unchanged, but the text is still
        /// rebuilt.
        /// </summary>
        public void Remove(string key)
        {
            Dic.Remove(key);
            Update();
        }
        public Dictionary<string, Url>.Enumerator GetEnumerator()
        {
            return Dic.GetEnumerator();
        }
        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Removes this node from its parent under the key that holds it and clears the link. The
        /// return value is false when there was no parent.
        /// </summary>
        public bool Detach()
        {
            if (_pev != null)
            {
                foreach (string key in _pev.Keys)
                {
                    // The object cast forces a reference comparison, so only this exact child
                    // matches and not one that merely has equal text.
                    if ((object)_pev[key] == this)
                    {
                        _pev.Remove(key);
                        // The break is required: Remove changes the dictionary, and continuing to
                        // enumerate its keys would throw InvalidOperationException.
                        break;
                    }
                }
                _pev = null;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the unzipped name and keys and each child's built text, but not this node's own
        /// Value; Update uses it to choose the separator.
        /// </summary>
        bool ContainsString(string s)
        {
            if (name.Contains(s))
            {
                return true;
            }
            foreach (string str in Dic.Keys)
            {
                if (str.Contains(s))
                {
                    return true;
                }
            }
            foreach (Url url in Dic.Values)
            {
                if (url.Data.Contains(s))
                {
                    return true;
                }
            }
            return false;
        }

        static string Unzip(string s)
        {
            s = StringUtility.CharUnzip(s, ';');
            s = StringUtility.CharUnzip(s, '&');
            return s;
        }

        static string Zip(string s)
        {
            s = StringUtility.CharZip(s, ';');
            s = StringUtility.CharZip(s, '&');
            return s;
        }


        /// <summary>
        /// Goes through Urls.Add, so a Url whose text is empty produces an empty Urls.
        /// </summary>
        public static implicit operator Urls(Url a)
        {
            Urls b = new Urls();
            b.Add(a);
            return b;
        }

        /// <summary>
        /// Uses the IEnumerable constructor, which adds both operands without Add's empty-text
        /// check.
        /// </summary>
        public static Urls operator +(Url a, Url b)
        {
            return new Urls(new Url[] { a, b });
        }

        public static Urls operator +(Urls a, Url b)   //无测试
        {
            List<Url> d = new List<Url>();
            foreach (Url url in a)
            {
                d.Add(url);
            }
            d.Add(b);
            return new Urls(d.ToArray());
        }

        public static Urls operator +(Url a, Urls b)   //无测试
        {
            List<Url> d = new List<Url>();
            d.Add(a);
            foreach (Url url in b)
            {
                d.Add(url);
            }
            return new Urls(d.ToArray());
        }

        public static implicit operator Url(string d)
        {
            return new Url(d);
        }

        /// <summary>
        /// Each primitive is first written as ValueBase text and that text is then parsed as Url
        /// data; 5 gives "5", {1,2} gives "[1,2]". Reading back goes the other way through
        /// ValueBase's conversions on the Url.
        /// </summary>
        public static implicit operator Url(int d)
        {
            return new Url((string)(ValueBase)d);
        }
        public static implicit operator Url(float d)
        {
            return new Url((string)(ValueBase)d);
        }
        public static implicit operator Url(bool d)
        {
            return new Url((string)(ValueBase)d);
        }
        public static implicit operator Url(string[] d)
        {
            return new Url((string)(ValueBase)d);
        }
        public static implicit operator Url(int[] d)
        {
            return new Url((string)(ValueBase)d);
        }
        public static implicit operator Url(float[] d)
        {
            return new Url((string)(ValueBase)d);
        }
        public static implicit operator Url(bool[] d)
        {
            return new Url((string)(ValueBase)d);
        }




    }

    /// <summary>
    /// Ordered list of Url whose text is the members' texts joined by ";", or by ";;" when any
    /// member's text contains ';'. A member Url's parent link is a Url, so changes made inside a
    /// member do not reach this list, and Data reflects members as of the last Add, RemoveUrl or
    /// construction.
    /// </summary>
    public class Urls
    {
        string Value = string.Empty;
        string Cut = ";";
        List<Url> Arr = new List<Url>();

        public Urls()
        {

        }

        /// <summary>
        /// Chooses ";;" only if the raw text contains it, splits, and parses each piece as a Url;
        /// Update then recomputes the separator from the parsed members.
        /// </summary>
        public Urls(string data)
        {
            if (data.Contains(";;"))
            {
                Cut = ";;";
            }

            string[] data2 = StringUtility.Split(data, Cut);
            foreach (string item in data2)
            {
                Url url = new Url(item);
                Arr.Add(url);
            }
            Update();
        }

        public Urls(Url data)
        {
            Arr.Add(data);
            Update();
        }
        public Urls(IEnumerable<Url> data)
        {
            foreach (Url url in data)
            {
                Arr.Add(url);
            }
            Update();
        }



        public int Length
        {
            get
            {
                return Value.Length;
            }
        }

        public int UrlCount
        {
            get { return Arr.Count; }
        }
        public string Data
        {
            get
            {
                return Value;
            }
        }


        /// <summary>
        /// Example: members "a?x=1" and "b" give "a?x=1;b". If any member contains ';' the
        /// separator becomes ";;", and a single member is then followed by ";;" as well.
        /// </summary>
        void Update()
        {
            if (ContainsStr(";"))
            {
                Cut = ";;";
            }
            else
            {
                Cut = ";";
            }
            Value = string.Empty;
            int Index = 0;
            foreach (Url url in Arr)
            {
                Value += url.Data;
                Index++;
                if (Index != Arr.Count)
                {
                    Value += Cut;
                }
            }
            if (Cut.Length > 1 && Arr.Count == 1)
            {
                Value += Cut;
            }
        }



        public List<Url>.Enumerator GetEnumerator()
        {
            return Arr.GetEnumerator();
        }

        /// <summary>
        /// A Url with empty text is ignored and triggers no rebuild.
        /// </summary>
        public void Add(Url data)
        {
            if (data.Length > 0)
            {
                Arr.Add(data);
                Update();
            }
        }

        /// <summary>
        /// Matches are collected first because removing from Arr inside its own foreach would
        /// throw. Every member with that name is removed, and the text is rebuilt only if something
        /// was removed.
        /// </summary>
        public void RemoveUrl(string name)  //无测试
        {
            List<Url> RealReomveOBJ = new List<Url>();
            foreach (Url url in Arr)
            {
                if (url.name == name)
                {
                    RealReomveOBJ.Add(url);
                }
            }
            foreach (Url url in RealReomveOBJ)
            {
                Arr.Remove(url);
            }
            if (RealReomveOBJ.Count > 0)
            {
                Update();
            }
        }


        public void Add(Url[] data)
        {
            int Index = 0;
            foreach (Url url in data)
            {
                if (data.Length > 0)
                {
                    Arr.Add(url);
                    Index++;
                }
            }
            if (Index > 0)
            {
                Update();
            }
        }
        public override string ToString()
        {
            return Value;
        }

        bool ContainsStr(string s)
        {
            foreach (Url url in this)
            {
                if (url.Data.Contains(s))
                {
                    return true;
                }
            }
            return false;
        }


        public static implicit operator string(Urls a)
        {
            return a.Data;
        }



        /// <summary>
        /// Members of a come before those of b; the Url objects are shared, not copied.
        /// </summary>
        public static Urls operator +(Urls a, Urls b)
        {
            List<Url> d = new List<Url>();
            foreach (Url url in a)
            {
                d.Add(url);
            }
            foreach (Url url in b)
            {
                d.Add(url);
            }
            return new Urls(d.ToArray());
        }

    }
}
