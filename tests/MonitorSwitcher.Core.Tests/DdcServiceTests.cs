/*
 * Exercises DdcService against a stub whose monitors, capability strings and VCP values are set
 * through StubState.Write. The tests share the "stub" collection, so xUnit runs them one at a time
 * over that shared state. They check monitor order, reads and writes, behaviour after disposal,
 * the warning for cloned monitors and use of the capabilities cache.
 */
using MonitorSwitcher.Core.Ddc;

namespace MonitorSwitcher.Core.Tests;

[Collection("stub")]
public class DdcServiceTests
{
    /// <summary>
    /// The 14 entry lists 05 08 0B in nested parentheses, which is what AllowedValues(0x14) must
    /// return.
    /// </summary>
    private const string DellCaps = "(prot(monitor)model(U2720Q)vcp(10 12 14(05 08 0B) DC(00 03))mccs_ver(2.1))";
    private const string LgCaps = "(prot(monitor)model(ULTRAFINE)vcp(10 12)mccs_ver(2.2))";

    /// <summary>
    /// Returns the held capability string for a device path, and records the last dictionary passed
    /// to Store.
    /// </summary>
    private sealed class Cache(Dictionary<string, string> held) : IDdcCapabilitiesCache
    {
        public IReadOnlyDictionary<string, string>? Stored { get; private set; }
        public string? Get(string devicePath) => held.GetValueOrDefault(devicePath);
        public void Store(IReadOnlyDictionary<string, string> entries) => Stored = entries;
    }

    [Fact]
    public void SessionListsMonitorsInDisplayOrderAndReadsAndWritesVcpCodes()
    {
        // LG is written first, yet the session lists DELL first as \\.\DISPLAY1.
        StubState.Write("remote 0\n"
            + StubState.Monitor(2, 4353, "LG ULTRAFINE", LgCaps, "vcp 10 40 100")
            + StubState.Monitor(1, 4352, "DELL U2720Q", DellCaps, "vcp 10 75 100\nvcp 14 5 11"));

        using (IDdcSession session = new DdcService().OpenSession())
        {
            Assert.Empty(session.Warnings);
            Assert.Equal(["DELL U2720Q", "LG ULTRAFINE"], session.Monitors.Select(m => m.FriendlyName));
            DdcMonitor dell = session.Monitors[0];
            Assert.Equal(@"\\?\DISPLAY#DELL_U2720Q#4352", dell.DevicePath);
            Assert.Equal(@"\\.\DISPLAY1", dell.GdiDeviceName);
            Assert.Equal((47880u, 0u), (dell.AdapterId.LowPart, dell.SourceId));
            Assert.Equal(new uint[] { 5, 8, 0x0B }, dell.Capabilities.AllowedValues(0x14));
            Assert.True(session.Monitors[1].Capabilities.Supports(0x12));

            Assert.Equal(new DdcVcpReadResult(true, 75, 100, 0), session.TryRead(dell, 0x10));
            Assert.Equal(0, session.TrySet(dell, 0x10, 30));
            Assert.Equal(30u, session.TryRead(dell, 0x10).Current);
            Assert.Equal(40u, session.TryRead(session.Monitors[1], 0x10).Current);

            // The stub holds no 12 value for DELL, so both the read and the write fail with a
            // nonzero error.
            DdcVcpReadResult missing = session.TryRead(dell, 0x12);
            Assert.False(missing.Success);
            Assert.NotEqual(0, missing.Error);
            Assert.NotEqual(0, session.TrySet(dell, 0x12, 1));
        }
        // The 30 written in the first session is still read here, and without a capabilities fetch
        // the capabilities are empty.
        using (IDdcSession later = new DdcService().OpenSession(fetchCapabilities: false))
        {
            Assert.Equal(30u, later.TryRead(later.Monitors[0], 0x10).Current);
            Assert.True(later.Monitors[0].Capabilities.IsEmpty);
            // After Dispose, reads give an all-zero failure and TrySet returns -1. The using then
            // disposes again, so a second Dispose must not throw.
            later.Dispose();
            Assert.Equal(new DdcVcpReadResult(false, 0, 0, 0), later.TryRead(later.Monitors[0], 0x10));
            Assert.Equal(-1, later.TrySet(later.Monitors[0], 0x10, 50));
        }
    }

    [Fact]
    public void ClonesOnOneSourceWithOnePhysicalMonitorGiveAWarningAndOneMonitor()
    {
        // Two monitors on \\.\DISPLAY1 with only one physical monitor leave one monitor and one
        // warning.
        StubState.Write(StubState.Monitor(1, 4352, "DELL U2720Q", DellCaps, "vcp 10 75 100", extra: "physicals 1")
            + StubState.Monitor(1, 4353, "LG ULTRAFINE", LgCaps, "vcp 10 40 100"));

        using IDdcSession session = new DdcService().OpenSession();

        Assert.Equal(@"Cloned monitors on \\.\DISPLAY1 could not all be told apart over DDC/CI.", Assert.Single(session.Warnings));
        Assert.Equal("DELL U2720Q", Assert.Single(session.Monitors).FriendlyName);
    }

    [Fact]
    public void CacheHitSkipsTheFetchAndAMissStoresWhatWasFetched()
    {
        // The stub gives DELL no capability string, so DC can only come from the cache.
        StubState.Write(StubState.Monitor(1, 4352, "DELL U2720Q", caps: null, "vcp 10 75 100")
            + StubState.Monitor(2, 4353, "LG ULTRAFINE", LgCaps, "vcp 10 40 100"));
        Cache cache = new(new() { [@"\\?\DISPLAY#DELL_U2720Q#4352"] = DellCaps });

        using IDdcSession session = new DdcService(cache).OpenSession();

        Assert.True(session.Monitors[0].Capabilities.Supports(0xDC));
        Assert.False(session.Monitors[1].Capabilities.Supports(0xDC));
        // Only the fetched LG entry is stored; the cache hit for DELL is not written back.
        Assert.Equal(new Dictionary<string, string> { [@"\\?\DISPLAY#LG_ULTRAFINE#4353"] = LgCaps }, cache.Stored);
    }
}
