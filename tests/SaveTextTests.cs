using Meltenix.Transcoding;
using Xunit;

/// <summary>The save text that MainData.Save and Load rest on: Url blocks joined by Urls, and BitArray range text.</summary>
public class SaveTextTests
{
    [Fact]
    public void TwoBlocksRoundTripWithEscapedSeparators()
    {
        var data = new Url("MainData");
        data["Money"] = 120;
        var bits = new BitArray();
        bits[1] = bits[2] = bits[3] = bits[5] = true;
        data["Weapons"] = bits.data;
        var hero = new Url("Hero;&X");
        hero["Weapon"] = 2;

        Url main = null, back = null;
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
        foreach (Url block in new Urls("garbage-without-structure"))
            if (block.name == "MainData") found = block;
        Assert.Null(found);
    }
}
