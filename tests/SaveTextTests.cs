/*
 * Checks the text forms the save rests on: Url key-value blocks joined and split again by Urls,
 * BitArray range text, Url escaping and detaching, ValueBase arrays under another culture, and
 * UrlUtility.ReadClass.
 */
using System.Globalization;
using Meltenix.Transcoding;
using Xunit;

/// <summary>The save text that MainData.Save and Load rest on: Url blocks joined by Urls, and BitArray range text; and the rest of the Url and ValueBase text.</summary>
public class SaveTextTests
{
    [Fact]
    public void TwoBlocksRoundTripWithEscapedSeparators()
    {
        var data = new Url("MainData");
        data["Money"] = 120;
        var bits = new BitArray();
        // Bits 1, 2, 3 and 5 give the range text 1~3,5: a run is written as first~last, a single
        // bit stands alone, and commas join them.
        bits[1] = bits[2] = bits[3] = bits[5] = true;
        data["Weapons"] = bits.data;
        // A block name holding ; and & checks that separators inside a name are escaped and come
        // back intact after the split.
        var hero = new Url("Hero;&X");
        hero["Weapon"] = 2;

        Url main = null, back = null;
        // Adding two Urls joins their text, and Urls splits it back into blocks, which are found
        // here by name.
        foreach (Url block in new Urls((data + hero).Data))
        {
            if (block.name == "MainData") main = block;
            if (block.name == "Hero;&X") back = block;
        }

        Assert.Equal("1~3,5", bits.data);
        Assert.Equal(120, (int)main["Money"]);
        var read = new BitArray((string)main["Weapons"]);
        Assert.True(read.Contains(2) && read.Contains(5) && !read.Contains(4));
        Assert.Equal(2, (int)back["Weapon"]);
    }

    [Fact]
    public void BrokenRecordHasNoBlockToRead()
    {
        Url found = null;
        // Text with no block structure yields no block named MainData.
        foreach (Url block in new Urls("garbage-without-structure"))
            if (block.name == "MainData") found = block;
        Assert.Null(found);
    }

    [Fact]
    public void RangeTextKeepsMinusOne()
    {
        Assert.Equal("-1", BitArray.IntToString(-1));
        // -1 is kept as the start of a run: -1 to 0, then 2.
        Assert.Equal("-1~0,2", BitArray.IntToString(-1, 0, 2));
    }

    [Fact]
    public void NamelessUrlTextHoldsEachPairOnce()
    {
        var url = new Url("");
        url["a"] = 1;
        url["b"] = 2;
        // A nameless Url is written as a bare query starting with ?, with each key once.
        Assert.Equal("?a=1&b=2", url.Data);
        Assert.Equal(2, (int)new Url(url.Data)["b"]);
    }

    [Fact]
    public void DetachRemovesTheChildUnderItsKey()
    {
        var data = new Url("MainData");
        data["Money"] = 120;
        data["Best"] = 3;
        // Detach returns true and takes Money out of its parent.
        Assert.True(data["Money"].Detach());
        Assert.Equal("MainData?Best=3", data.Data);
    }

    [Fact]
    public void ArraysRoundTrip()
    {
        Assert.Empty((int[])(ValueBase)new int[0]);
        Assert.Empty((int[])new ValueBase(""));
        Assert.Empty((string[])(ValueBase)new string[0]);
        string[] words = { "a", "", "b", "" };
        // Empty strings keep their places in the array.
        Assert.Equal(words, (string[])(ValueBase)words);

        var culture = CultureInfo.CurrentCulture;
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        // A comma decimal separator checks that float arrays round-trip under another current
        // culture, and the finally block restores the culture for later tests.
        CultureInfo.CurrentCulture = comma;
        try { Assert.Equal(new[] { 1.5f, 2f }, (float[])(ValueBase)new[] { 1.5f, 2f }); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    class Box { public string label; public int count = 3; public Box inner; }

    [Fact]
    public void ReadClassSkipsNullFields()
    {
        // With true, null fields are left out: label, and the inner box's inner. The inner box's
        // count of 3 is kept.
        Url url = UrlUtility.ReadClass(new Box { inner = new Box() }, true);
        Assert.Equal(3, (int)url["inner"]["count"]);
        Assert.False(url.ContainsKey("label") || url["inner"].ContainsKey("inner"));
    }
}
