using MonitorSwitcher.Core.Ddc;

namespace MonitorSwitcher.Core.Tests;

public class MccsCapabilitiesParserTests
{
    [Fact]
    public void RealCapabilityStringGivesCodesAndValueLists()
    {
        MccsCapabilities capabilities = MccsCapabilitiesParser.Parse(
            "(prot(monitor)type(LCD)model(U2720Q)cmds(01 02 03 07 0C E3 F3)vcp(02 04 05 08 10 12 14(01 04 05 06 08 09 0B 0C) 16 18 1A 52 60( 0F 11 1B) AC AE B2 B6 C6 C8 C9 D6(01 04 05) DC(00 03 05) DF FD)mswhql(1)asset_eep(40)mccs_ver(2.1))");

        Assert.False(capabilities.IsEmpty);
        Assert.True(capabilities.Supports(0x10));
        Assert.Null(capabilities.AllowedValues(0x10));
        Assert.Equal(new uint[] { 0x01, 0x04, 0x05, 0x06, 0x08, 0x09, 0x0B, 0x0C }, capabilities.AllowedValues(0x14));
        Assert.Equal(new uint[] { 0x0F, 0x11, 0x1B }, capabilities.AllowedValues(0x60));
        Assert.Equal(new uint[] { 0x00, 0x03, 0x05 }, capabilities.AllowedValues(0xDC));
        Assert.False(capabilities.Supports(0x01));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("   ")]
    [InlineData("(prot(monitor)vcp(10 12)")]            // unbalanced outer group
    [InlineData("(vcp(10 12)) trailing")]              // content after the outer group
    [InlineData("(prot(monitor)model(X))")]            // no vcp segment
    [InlineData("(vcp(10 123))")]                      // three-digit code
    [InlineData("(vcp(10 14 (05 08)))")]               // value list not directly after its code
    [InlineData("(vcp(10 14(05 (08))))")]              // nested group in a value list
    [InlineData("(vcp(10 14(05 0G)))")]                // value that is not hex
    [InlineData("(vcp(10 14(123456789)))")]            // value wider than 32 bits
    [InlineData("(vcp(10 14(05 08))")]                 // unbalanced vcp group
    public void MalformedShapesGiveEmpty(string? raw)
    {
        Assert.True(MccsCapabilitiesParser.Parse(raw).IsEmpty);
    }
}
