/*
 * Opens DDC/CI control over the active displays. A session groups the active display paths by GDI
 * source device name and matches each source to a display monitor handle. It then gets the
 * physical monitor handles behind that source and records one DdcMonitor per assignable target,
 * holding an index into the session's handle list. Capability strings are optionally taken from a
 * cache or fetched in parallel, then parsed, and newly fetched strings are written back to the
 * cache. VCP reads and writes go through the handle index and fail once the session is disposed,
 * which releases every physical monitor group it obtained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MonitorSwitcher.Core.Editing;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Ddc;

/// <summary>
/// Holds an optional capabilities cache that each opened session passes to enumeration.
/// </summary>
public sealed class DdcService(IDdcCapabilitiesCache? cache = null) : IDdcService
{
    /// <summary>
    /// Each call enumerates afresh and returns a new session, which the caller owns and must
    /// dispose to release the physical monitor handles.
    /// </summary>
    public IDdcSession OpenSession(bool fetchCapabilities = true) =>
        DdcSession.Open(fetchCapabilities, cache);

    private sealed class DdcSession : IDdcSession
    {
        /// <summary>
        /// Each array returned by GetPhysicalMonitors is kept whole so Dispose can pass it back to
        /// DestroyPhysicalMonitors.
        /// </summary>
        private readonly List<DdcNativeMethods.NativePhysicalMonitor[]> handleGroups = [];
        /// <summary>
        /// Flat list of physical monitor handles that DdcMonitor.HandleIndex points into; Dispose
        /// clears it, so stale indexes then fail the range check.
        /// </summary>
        private readonly List<nint> handles = [];
        private readonly List<DdcMonitor> monitors = [];
        private readonly List<string> warnings = [];
        private bool disposed;

        public IReadOnlyList<DdcMonitor> Monitors => monitors;
        public IReadOnlyList<string> Warnings => warnings;

        /// <summary>
        /// Enumeration exceptions are not rethrown: the message goes to stderr, a warning is added,
        /// and the session keeps whatever monitors were recorded before the failure.
        /// </summary>
        public static DdcSession Open(bool fetchCapabilities, IDdcCapabilitiesCache? cache)
        {
            DdcSession session = new();
            try
            {
                session.Enumerate(fetchCapabilities, cache);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DDC/CI enumeration failed: " + ex.Message);
                session.warnings.Add("Monitors could not be enumerated for DDC/CI.");
            }
            return session;
        }

        public DdcVcpReadResult TryRead(DdcMonitor monitor, byte vcpCode)
        {
            ArgumentNullException.ThrowIfNull(monitor);
            // A disposed session or an out-of-range index reports failure with error code 0,
            // unlike a native failure, which carries its nonzero result.
            if (disposed || monitor.HandleIndex < 0 || monitor.HandleIndex >= handles.Count)
                return new DdcVcpReadResult(false, 0, 0, 0);
            int result = DdcNativeMethods.GetVcpFeature(handles[monitor.HandleIndex], vcpCode, out uint current, out uint maximum);
            if (result != 0)
                return new DdcVcpReadResult(false, 0, 0, result);
            return new DdcVcpReadResult(true, current, maximum, 0);
        }

        /// <summary>
        /// Returns the native result, 0 on success, or -1 when the session is disposed or the index
        /// is out of range.
        /// </summary>
        public int TrySet(DdcMonitor monitor, byte vcpCode, uint value)
        {
            ArgumentNullException.ThrowIfNull(monitor);
            if (disposed || monitor.HandleIndex < 0 || monitor.HandleIndex >= handles.Count)
                return -1;
            return DdcNativeMethods.SetVcpFeature(handles[monitor.HandleIndex], vcpCode, value);
        }

        public void Dispose()
        {
            // The flag makes repeated calls harmless, so handle groups are destroyed only once.
            if (disposed) return;
            disposed = true;
            foreach (DdcNativeMethods.NativePhysicalMonitor[] group in handleGroups)
                DdcNativeMethods.DestroyPhysicalMonitors(group);
            handleGroups.Clear();
            handles.Clear();
        }

        private void Enumerate(bool fetchCapabilities, IDdcCapabilitiesCache? cache)
        {
            List<SourceGroup> sources = QueryActiveSourceGroups();
            // No active sources means no monitors and no warning.
            if (sources.Count == 0) return;

            int result = DdcNativeMethods.GetDisplayMonitors(out DdcNativeMethods.DisplayMonitorHandle[] displayMonitors);
            if (result != 0)
            {
                warnings.Add("Monitors could not be enumerated for DDC/CI.");
                return;
            }

            // Sources are visited in parsed display-number order, so monitors and their handle
            // indexes follow that order.
            foreach (SourceGroup source in sources.OrderBy(g => DisplaySnapshotService.TryParseDisplayNumber(g.GdiDeviceName)))
            {
                // Physical control handles are per output, not per display target, so a
                // cloned display has one source behind several targets.
                nint monitorHandle = 0;
                foreach (DdcNativeMethods.DisplayMonitorHandle displayMonitor in displayMonitors)
                {
                    if (string.Equals(displayMonitor.GdiDeviceName, source.GdiDeviceName, StringComparison.OrdinalIgnoreCase))
                    {
                        monitorHandle = displayMonitor.Monitor;
                        break;
                    }
                }
                // A source without a matching display monitor handle is skipped without a warning.
                if (monitorHandle == 0) continue;

                result = DdcNativeMethods.GetPhysicalMonitors(monitorHandle, out DdcNativeMethods.NativePhysicalMonitor[] physicalMonitors);
                if (result != 0 || physicalMonitors.Length == 0)
                {
                    Console.WriteLine($"No physical monitors behind {source.GdiDeviceName}, ERROR: {result}");
                    continue;
                }
                // The group is stored before assignment, so handles that end up unassigned are
                // still destroyed on Dispose.
                handleGroups.Add(physicalMonitors);

                int assignable = Math.Min(source.Targets.Count, physicalMonitors.Length);
                // When the counts differ, targets can't be paired with handles, so at most the
                // first handle goes to the first target. For example, 2 targets and 1 handle yield
                // one monitor, and so do 3 targets and 2 handles.
                if (physicalMonitors.Length != source.Targets.Count)
                {
                    warnings.Add("Cloned monitors on " + source.GdiDeviceName + " could not all be told apart over DDC/CI.");
                    assignable = Math.Min(assignable, 1);
                }
                for (int i = 0; i < assignable; i++)
                {
                    // Taken before Add, so it equals the new handle's position in the list.
                    int handleIndex = handles.Count;
                    handles.Add(physicalMonitors[i].hPhysicalMonitor);
                    monitors.Add(new DdcMonitor(source.Targets[i].DevicePath, source.Targets[i].FriendlyName,
                        source.GdiDeviceName, MccsCapabilities.Empty, handleIndex,
                        source.AdapterId, source.SourceId));
                }
            }

            if (!fetchCapabilities || monitors.Count == 0)
                return;

            // Capability strings are static per monitor model. Anything already cached is
            // parsed in place; only the remainder is fetched, in parallel.
            MccsCapabilities?[] fetched = new MccsCapabilities?[monitors.Count];
            List<int> pending = [];
            for (int i = 0; i < monitors.Count; i++)
            {
                // A lookup needs both a device path and a cache; monitors without a path are
                // always fetched.
                string? cached = monitors[i].DevicePath is { } path && cache is not null ? cache.Get(path) : null;
                if (cached is not null)
                    fetched[i] = MccsCapabilitiesParser.Parse(cached);
                else
                    pending.Add(i);
            }
            string?[] fetchedRaw = new string?[monitors.Count];
            // Each worker writes only its own slot in fetched and fetchedRaw and only reads
            // handles and monitors, so the loop needs no locking.
            _ = Parallel.ForEach(pending, i =>
            {
                // Preset to Empty so that a failed fetch still leaves a non-null slot.
                fetched[i] = MccsCapabilities.Empty;
                int fetchResult = DdcNativeMethods.GetCapabilitiesString(handles[monitors[i].HandleIndex], out string? capabilities);
                if (fetchResult == 0)
                {
                    fetched[i] = MccsCapabilitiesParser.Parse(capabilities);
                    fetchedRaw[i] = capabilities;
                }
                else
                {
                    Console.WriteLine($"Capabilities request failed on {monitors[i].GdiDeviceName}, ERROR: {fetchResult}");
                }
            });

            for (int i = 0; i < monitors.Count; i++)
            {
                // Records are replaced with copies because Capabilities is init-only; cache hits
                // and fetches both land here.
                monitors[i] = monitors[i] with { Capabilities = fetched[i] ?? MccsCapabilities.Empty };
            }

            if (cache is null) return;
            Dictionary<string, string> toStore = [];
            foreach (int i in pending)
            {
                // Only strings fetched successfully in this run are stored; cache hits are not
                // written back.
                if (fetchedRaw[i] is { } raw && monitors[i].DevicePath is { } path)
                    toStore[path] = raw;
            }
            cache.Store(toStore);
        }

        /// <summary>
        /// Several active paths sharing one source name, such as cloned displays, become targets of
        /// a single group, kept in path order.
        /// </summary>
        private static List<SourceGroup> QueryActiveSourceGroups()
        {
            List<SourceGroup> sources = [];
            if (!TryQueryActivePaths(out CCDWrapper.DisplayConfigPathInfo[] paths))
                return sources;
            foreach (CCDWrapper.DisplayConfigPathInfo path in paths)
            {
                if (CCDWrapper.GetSourceGdiDeviceName(path.sourceInfo.adapterId, path.sourceInfo.id, out string? gdiName) != 0
                    || string.IsNullOrEmpty(gdiName))
                    continue;
                string? devicePath = null;
                string? friendlyName = null;
                try
                {
                    CCDWrapper.MonitorAdditionalInfo additionalInfo =
                        CCDWrapper.GetMonitorAdditionalInfo(path.targetInfo.adapterId, path.targetInfo.id);
                    devicePath = string.IsNullOrEmpty(additionalInfo.monitorDevicePath) ? null : additionalInfo.monitorDevicePath;
                    friendlyName = string.IsNullOrEmpty(additionalInfo.monitorFriendlyDevice) ? null : additionalInfo.monitorFriendlyDevice;
                }
                catch (Exception) { }

                SourceGroup? group = sources.Find(g => string.Equals(g.GdiDeviceName, gdiName, StringComparison.OrdinalIgnoreCase));
                if (group is null)
                {
                    group = new SourceGroup(gdiName, path.sourceInfo.adapterId, path.sourceInfo.id);
                    sources.Add(group);
                }
                group.Targets.Add((devicePath, friendlyName));
            }
            return sources;
        }

        private static bool TryQueryActivePaths(out CCDWrapper.DisplayConfigPathInfo[] paths)
        {
            paths = [];
            // Path and mode counts can change between the size query and the query itself. A 122
            // result reruns both calls with fresh sizes and gives up after three attempts.
            for (int attempt = 0; attempt < 3; attempt++)
            {
                int result = CCDWrapper.GetDisplayConfigBufferSizes(CCDWrapper.QueryDisplayFlags.OnlyActivePaths, out uint pathCount, out uint modeCount);
                if (result != 0)
                    return false;
                CCDWrapper.DisplayConfigPathInfo[] pathInfos = new CCDWrapper.DisplayConfigPathInfo[pathCount];
                CCDWrapper.DisplayConfigModeInfo[] modeInfos = new CCDWrapper.DisplayConfigModeInfo[modeCount];
                result = CCDWrapper.QueryDisplayConfig(CCDWrapper.QueryDisplayFlags.OnlyActivePaths, ref pathCount, pathInfos, ref modeCount, modeInfos, IntPtr.Zero);
                if (result == 122)
                    continue;
                if (result != 0)
                    return false;
                // QueryDisplayConfig rewrites pathCount to the number of entries it filled, which
                // can be below the buffer length.
                paths = pathInfos.Take((int)pathCount).ToArray();
                return true;
            }
            return false;
        }

        private sealed class SourceGroup(
            string gdiDeviceName,
            CCDWrapper.LUID adapterId,
            uint sourceId)
        {
            public string GdiDeviceName { get; } = gdiDeviceName;
            public CCDWrapper.LUID AdapterId { get; } = adapterId;
            public uint SourceId { get; } = sourceId;
            public List<(string? DevicePath, string? FriendlyName)> Targets { get; } = [];
        }
    }
}

/// <summary>
/// HandleIndex is meaningful only within the session that created the record.
/// </summary>
public sealed record DdcMonitor(
    string? DevicePath,
    string? FriendlyName,
    string GdiDeviceName,
    MccsCapabilities Capabilities,
    int HandleIndex,
    CCDWrapper.LUID AdapterId = default,
    uint SourceId = 0)
{
    public string? DevicePath { get; } = DevicePath;
    public string? FriendlyName { get; } = FriendlyName;
    public string GdiDeviceName { get; } = GdiDeviceName;
    /// <summary>
    /// The only init-settable property, so that Enumerate can attach parsed capabilities with a
    /// with-expression.
    /// </summary>
    public MccsCapabilities Capabilities { get; init; } = Capabilities;
    public int HandleIndex { get; } = HandleIndex;
    public CCDWrapper.LUID AdapterId { get; } = AdapterId;
    public uint SourceId { get; } = SourceId;
}
