/*
 * Wraps a string with implicit conversions to and from int, float, bool, string and their arrays,
 * so one text value can be read as any of them. Arrays are written as "[a,b]". Text that cannot be
 * read gives 0, false or an empty array instead of an exception. Url inherits these conversions
 * and its own text is what they read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Meltenix.Transcoding;

public class ValueBase
{

    /// <summary>
    /// Protected so that Url can rewrite it whenever it rebuilds its text.
    /// </summary>
    protected string Value;
    public ValueBase(string v)
    {
        Value = v;
    }

    public override string ToString()
    {
        return Value;
    }


    public bool Contains(string s)
    {
        return Value.Contains(s);
    }

    /// <summary>
    /// Matches exact runtime types only, so a class derived from Url does not count; obj must not
    /// be null.
    /// </summary>
    public static bool isValueBase(object obj)
    {
        Type t = obj.GetType();
        if (t == typeof(float) || t == typeof(bool) || t == typeof(int) || t == typeof(string) ||
            t == typeof(float[]) || t == typeof(bool[]) || t == typeof(int[]) || t == typeof(string[]) || t == typeof(Url))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Both brackets are required: "", "1,2" or "[1,2" fail, and the array readers then return an
    /// empty array.
    /// </summary>
    static bool ArrayCheck(string data)
    {
        if (data.Length > 0 && data[0] == '[' && data[data.Length - 1] == ']')
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    static string ArrayString(string data)
    {
        return "[" + data + "]";
    }
    /// <summary>
    /// Text that is not a whole number gives 0; "3.5" gives 0.
    /// </summary>
    public static implicit operator int(ValueBase d)
    {
        int r;
        if (int.TryParse(d.Value, out r))
        {
            return r;
        }
        else
        {
            return 0;
        }
    }
    public static implicit operator ValueBase(int d)
    {
        return new ValueBase(d + string.Empty);
    }
    public static implicit operator string(ValueBase d)
    {
        return d.Value;
    }
    public static implicit operator ValueBase(string d)
    {
        return new ValueBase( d );
    }
    public static implicit operator float(ValueBase d)
    {
        float r;
        if (float.TryParse(d.Value, out r))
        {
            return r;
        }
        else
        {
            return 0;
        }
    }
    public static implicit operator ValueBase(float d)
    {
        return new ValueBase(d + string.Empty);
    }
    /// <summary>
    /// True when the uppercased text starts with 'T' or parses as an int above 0. "True", "t" and
    /// "1" give true; "False", "0", "-2", "yes" and "" give false.
    /// </summary>
    public static implicit operator bool(ValueBase d)
    {
        string s = ((string)d).ToUpper();
        if (s.Length == 0)
        {
            return false;
        }
        if (s[0] == 'T')
        {
            return true;
        }
        if ((int)d > 0)
        {
            return true;
        }
        return false;
    }
    public static implicit operator ValueBase(bool d)
    {
        // bool writes as "True" or "False", which the reader accepts through the 'T' test.
        return new ValueBase(d + string.Empty);
    }
    public static implicit operator int[](ValueBase d)
    {

        List<int> l = new List<int>();
        string s = d.Value;
        if (!ArrayCheck(s))
        {
            return l.ToArray();
        }
        // Empty entries are dropped, so "[1,,2]" gives {1,2}, and a non-numeric element becomes 0.
        string[] data = s.Substring(1, s.Length - 2).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string str in data)
        {
            l.Add((int)new ValueBase(str));
        }
        return l.ToArray();
    }
    /// <summary>
    /// Example: {1,2} becomes "[1,2]", and an empty array "[]".
    /// </summary>
    public static implicit operator  ValueBase(int[] d)
    {
        string s = string.Empty;
        foreach (int item in d)
        {
            s += item + ",";
        }

        s = ArrayString(s.TrimEnd(','));
        return new ValueBase(s);
    }
    /// <summary>
    /// Elements are split on ",," when that appears, otherwise on ','. Commas inside an element are
    /// unzipped afterwards. A separator at the end closes the last element and adds none.
    /// </summary>
    public static implicit operator string[](ValueBase d)
    {
        string s = d.Value;
        List<string> l = new List<string>();
        if (!ArrayCheck(s))
        {
            return l.ToArray();
        }
        s = s.Substring(1, s.Length - 2);
        string cut = ",";
        if (s.Contains(",,"))
        {
            cut = ",,";
        }
        string[] data = s.Split(new string[] { cut }, StringSplitOptions.None);
        foreach (string str in data)
        {
            l.Add(StringUtility.CharUnzip(str, ','));
        }
        // Split always returns at least one piece, so the list is never empty here; "[]" yields
        // one empty piece, which is removed, giving an empty array.
        if (l[l.Count - 1].Length == 0)
        {
            l.RemoveAt(l.Count - 1);
        }
        return l.ToArray();
    }
    /// <summary>
    /// One element containing ',', or an empty one, switches the whole array to the ",," separator,
    /// which then also ends the last element, so embedded commas and empty elements stay unambiguous.
    /// </summary>
    public static implicit operator  ValueBase(string[] d)
    {
        string s = string.Empty;
        List<string> l = new List<string>();
        string cut = ",";
        foreach (string str in d)
        {
            if (str.Contains(",") || str.Length == 0)
            {
                cut = ",,";
            }
            l.Add(StringUtility.CharZip(str, ','));
        }
        foreach (string str in l)
        {
            s += str + cut;
        }

        // With the single-comma separator the trailing comma is trimmed; with ",," it is kept so
        // the reader's final empty piece closes the last element.
        s = ArrayString(cut.Length > 1 ? s : s.TrimEnd(','));
        return new ValueBase(s);
    }
    public static implicit operator float[](ValueBase d)
    {

        List<float> l = new List<float>();
        string s = d.Value;
        if (!ArrayCheck(s))
        {
            return l.ToArray();
        }
        string[] data = s.Substring(1, s.Length - 2).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string str in data)
        {
            // Array elements use the invariant culture, unlike the single float conversions, so
            // "1.5" parses the same on any device locale; elements that fail to parse become 0.
            l.Add(float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
        }
        return l.ToArray();
    }
    public static implicit operator  ValueBase(float[] d)
    {
        string s = string.Empty;
        foreach (float item in d)
        {
            // Invariant formatting matches the reader above, so float arrays read back as they
            // were written.
            s += item.ToString(CultureInfo.InvariantCulture) + ",";
        }

        s = ArrayString(s.TrimEnd(','));
        return new ValueBase(s);
    }
    public static implicit operator bool[](ValueBase d)
    {

        List<bool> l = new List<bool>();
        string s = d.Value;
        if (!ArrayCheck(s))
        {
            return l.ToArray();
        }
        string[] data = s.Substring(1, s.Length - 2).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string str in data)
        {
            l.Add((bool)new ValueBase(str));
        }
        return l.ToArray();
    }
    public static implicit operator  ValueBase(bool[] d)
    {
        string s = string.Empty;
        foreach (bool item in d)
        {
            s += item + ",";
        }

        s = ArrayString(s.TrimEnd(','));
        return new ValueBase(s);
    }
}
