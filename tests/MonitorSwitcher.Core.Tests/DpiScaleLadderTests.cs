using MonitorSwitcher.Core.Editing;

namespace MonitorSwitcher.Core.Tests;

public class DpiScaleLadderTests
{
    [Fact]
    public void DecodeAndEncodeOffsetAgree()
    {
        DpiScaleInfo info = DpiScaleLadder.Decode(-2, 1, 3)!.Value;

        Assert.Equal(175u, info.CurrentPercent);
        Assert.Equal(150u, info.RecommendedPercent);
        Assert.Equal(new uint[] { 100, 125, 150, 175, 200, 225 }, info.AvailablePercents);
        Assert.Equal(1, DpiScaleLadder.EncodeOffset(info.CurrentPercent, -2, 3));
        Assert.Equal(-2, DpiScaleLadder.EncodeOffset(100, -2, 3));
        Assert.Null(DpiScaleLadder.EncodeOffset(250, -2, 3));   // beyond the device maximum
        Assert.Null(DpiScaleLadder.EncodeOffset(110, -2, 3));   // not on the ladder
    }

    [Theory]
    [InlineData(1, 0, 2)]      // baseline before the ladder
    [InlineData(-12, 0, 0)]    // baseline past the ladder
    [InlineData(-2, 10, 3)]    // current past the ladder
    [InlineData(-2, -3, 3)]    // current before the ladder
    [InlineData(-2, 0, -3)]    // maximum before the ladder
    public void NonsensicalMetadataGivesNull(int min, int current, int max)
    {
        Assert.Null(DpiScaleLadder.Decode(min, current, max));
    }
}
