/*
 * Checks that display-number parsing returns the number only for the exact prefix, in any letter
 * case, followed by digits alone, and returns 0 for null or any other shape.
 */
using MonitorSwitcher.Core.Editing;

namespace MonitorSwitcher.Core.Tests;

public class DisplaySnapshotServiceTests
{
    [Theory]
    [InlineData(@"\\.\DISPLAY1", 1)]
    [InlineData(@"\\.\display12", 12)]
    [InlineData(@"\\.\DISPLAY0", 0)]
    [InlineData(@"\\.\DISPLAY2x", 0)]
    [InlineData(@"\\.\DISPLAY+2", 0)]
    [InlineData(@"\\.\DISPLAY 2", 0)]
    [InlineData(@"\\.\DISPLAY", 0)]
    [InlineData(@"DISPLAY3", 0)]
    [InlineData(null, 0)]
    public void TryParseDisplayNumberAcceptsOnlyThePrefixAndAPositiveNumber(string? name, int expected)
    {
        Assert.Equal(expected, DisplaySnapshotService.TryParseDisplayNumber(name));
    }
}
