/*
 * Checks how a failed apply status becomes a message: a lead sentence, the system text and the
 * code, plus a remote-session note only when the state file reports a remote session.
 */
using System.ComponentModel;
using MonitorSwitcher.Core.Profiles;

namespace MonitorSwitcher.Core.Tests;

[Collection("stub")]
public class ProfileApplyResultTests
{
    [Fact]
    public void MessageHasLeadSystemTextAndCodeAndTheRemoteHintOnlyInARemoteSession()
    {
        // Taking the expected text from Win32Exception keeps the test independent of the system
        // language.
        string systemText = new Win32Exception(87).Message;

        StubState.Write("remote 0\n");
        ProfileApplyResult local = ProfileApplyResult.FromStatus(87);
        Assert.False(local.Succeeded);
        Assert.Equal($"Windows rejected the display configuration: {systemText} (error 87).", local.Reason);

        StubState.Write("remote 1\n");
        string remote = ProfileApplyResult.FromValidationStatus(87).Reason!;
        Assert.StartsWith($"The display configuration failed validation, so no changes were made: {systemText} (error 87).\r\n\r\nThis is a remote session.", remote);
    }
}
