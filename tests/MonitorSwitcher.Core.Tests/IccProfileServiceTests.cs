/*
 * Runs the ICC profile service against a state file that holds one installed profile and two
 * monitors. It checks the returned status codes and that only the second monitor listed receives
 * the profile.
 */
using MonitorSwitcher.Core.Icc;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Tests;

[Collection("stub")]
public class IccProfileServiceTests
{
    [Fact]
    public void InstalledProfileIsAssociatedAndAMissingOneGivesTheError()
    {
        StubState.Write("profile Warm.icc\n" + StubState.Monitor(1, 4352, "DELL U2720Q", null, "")
            + StubState.Monitor(2, 4353, "LG ULTRAFINE", null, ""));
        CCDWrapper.LUID adapter = new() { LowPart = 47880 };
        IccProfileService service = new();

        Assert.Equal(0, service.SetDisplayDefault(adapter, 1, "Warm.icc"));
        // A profile name that is not installed returns this negative status instead of 0.
        Assert.Equal(unchecked((int)0x80070002), service.SetDisplayDefault(adapter, 0, "Cold.icc"));

        string state = StubState.Read();
        Assert.Matches(@"name LG ULTRAFINE\n(.+\n)*icc Warm.icc", state);
        // Exactly one icc line shows that the failing call wrote nothing.
        Assert.Equal(1, state.Split("icc ").Length - 1);
    }
}
