using MonitorSwitcher.Core.Configuration;
using MonitorSwitcher.Core.Ddc;
using MonitorSwitcher.Core.Icc;

namespace MonitorSwitcher.Core.Scenes;

/// <summary>
/// Writes a <see cref="Scene"/> to the monitors.
/// </summary>
/// <remarks>
/// Selecting a scene puts its picture settings back onto the monitors and does
/// nothing else.
/// </remarks>
public sealed class SceneApplier
{
    private readonly ISceneService scenes;
    private readonly IDdcService ddc;
    private readonly ILastAppliedSceneStore lastScene;
    private readonly Func<TimeOnly> clock;
    private readonly IIccProfileService? icc;

    public SceneApplier(ISceneService scenes, IDdcService ddc, ILastAppliedSceneStore lastScene,
        Func<TimeOnly>? clock = null, IIccProfileService? icc = null)
    {
        ArgumentNullException.ThrowIfNull(scenes);
        ArgumentNullException.ThrowIfNull(ddc);
        ArgumentNullException.ThrowIfNull(lastScene);
        this.scenes = scenes;
        this.ddc = ddc;
        this.lastScene = lastScene;
        this.clock = clock ?? (() => TimeOnly.FromDateTime(DateTime.Now));
        this.icc = icc;
    }

    /// <summary>
    /// Applies the named scene's picture settings. Overwrites whatever those values
    /// currently are.
    /// </summary>
    public SceneApplyResult Apply(string sceneName)
    {
        Scene? scene = scenes.Read(sceneName);
        if (scene is null)
            return SceneApplyResult.Failed($"Scene '{sceneName}' could not be loaded.");

        using IDdcSession session = ddc.OpenSession(fetchCapabilities: true);
        if (session.Monitors.Count == 0)
        {
            // With no reachable monitor the first session warning is usually the more specific
            // cause, so it becomes the reason.
            return SceneApplyResult.Failed(session.Warnings.Count > 0
                ? session.Warnings[0]
                : "No monitors are reachable over DDC/CI.");
        }

        // Session warnings lead the list, so they come before per-monitor problems in the final
        // warning text.
        var problems = session.Warnings.ToList();

        // Resolve each configured monitor against what is actually attached right now.
        List<(SceneMonitorSettings Settings, DdcMonitor? Monitor)> resolved = [];
        foreach (SceneMonitorSettings configured in SceneSchedule.SettingsFor(scene, clock()))
        {
            DdcMonitor? matched = FindMatchingMonitor(configured, session.Monitors);
            // An entry with no settings at all is not reported when its monitor is missing, since
            // nothing would have been written to it.
            if (matched is null && HasAnySetting(configured))
                problems.Add($"'{DescribeMonitor(configured)}' is not attached, its picture settings were skipped.");
            resolved.Add((configured, matched));
        }

        // When none of the scene's monitors is attached, nothing could be applied at all.
        if (resolved.All(pair => pair.Monitor is null) && problems.Count > session.Warnings.Count)
            return SceneApplyResult.Failed(string.Join("\r\n", problems));

        // Monitors that share a handle index are worked through one after another,
        // and the separate lanes in parallel.
        var lanes = resolved
            .Where(pair => pair.Monitor is not null)
            .GroupBy(pair => pair.Monitor!.HandleIndex)
            .Select(group => group.ToList())
            .ToList();

        var laneProblems = new List<string>?[lanes.Count];
        // Each lane writes only its own slot of laneProblems, so no locking is needed; merging
        // after the loop keeps the lane order stable.
        Parallel.For(0, lanes.Count, i =>
        {
            var laneIssues = new List<string>();
            foreach ((SceneMonitorSettings settings, DdcMonitor? monitor) in lanes[i])
            {
                string monitorName = string.IsNullOrEmpty(monitor!.FriendlyName)
                    ? DescribeMonitor(settings)
                    : monitor.FriendlyName;

                // Mode and preset go before brightness and contrast, since switching mode or
                // preset can reset those two on the panel.
                ApplySetting(session, monitor, monitorName, 0xDC, "Picture mode", settings.pictureMode, laneIssues);
                ApplySetting(session, monitor, monitorName, 0x14, "Color preset", settings.colorPreset, laneIssues);
                ApplySetting(session, monitor, monitorName, 0x10, "Brightness", settings.brightness, laneIssues);
                ApplySetting(session, monitor, monitorName, 0x12, "Contrast", settings.contrast, laneIssues);

                // Last, after the picture settings of this monitor have been sent.
                if (settings.iccProfile is { } iccProfile && icc is not null)
                {
                    // A nonzero return is an error code from the color-management API; it is
                    // reported in hex as the OS returns it.
                    int accepted = icc.SetDisplayDefault(monitor.AdapterId, monitor.SourceId, iccProfile);
                    if (accepted != 0)
                        laneIssues.Add($"Color profile '{iccProfile}' could not be set on '{monitorName}' (error 0x{accepted:X8}).");
                }
            }
            laneProblems[i] = laneIssues;
        });
        foreach (List<string>? issues in laneProblems)
            problems.AddRange(issues!);

        // The scene is recorded as last applied even when some settings were skipped, because
        // partial application still counts as success.
        lastScene.Set(sceneName);
        return SceneApplyResult.Success(problems.Count == 0 ? null : string.Join("\r\n", problems));
    }

    /// <summary>
    /// Sets one VCP code.
    /// </summary>
    /// <remarks>
    /// When the monitor published a capability string that does not list the code,
    /// or lists values for it that do not include the desired one, the setting is
    /// reported and not sent. A monitor that published no capability string lets
    /// everything through, and the panel's own answer is then the only check.
    ///
    /// When no values are listed, the desired value is clamped to the maximum the
    /// monitor reports for the code.
    /// </remarks>
    private static void ApplySetting(IDdcSession session, DdcMonitor monitor, string monitorName,
        byte vcpCode, string controlName, uint? desired, List<string> problems)
    {
        if (desired is not { } value)
            return;

        MccsCapabilities capabilities = monitor.Capabilities;

        if (!capabilities.IsEmpty && !capabilities.Supports(vcpCode))
        {
            problems.Add($"{controlName} is not offered by '{monitorName}'.");
            return;
        }

        IReadOnlyList<uint>? offered = capabilities.AllowedValues(vcpCode);
        if (offered is not null && !Contains(offered, value))
        {
            problems.Add($"{controlName} value {value} is not offered by '{monitorName}'.");
            return;
        }

        // Only a code whose current value reads back and already matches is skipped;
        // when the read fails, the write still goes out.
        DdcVcpReadResult read = session.TryRead(monitor, vcpCode);
        if (read.Success)
        {
            // Clamping applies only without a listed value set; for example a desired brightness
            // of 120 on a panel reporting maximum 100 is sent as 100.
            if (offered is null && read.Maximum > 0 && value > read.Maximum)
                value = read.Maximum;
            // Skipping an unchanged value avoids a needless DDC write and the flicker some panels
            // show on it.
            if (read.Current == value)
                return;
        }

        int setError = session.TrySet(monitor, vcpCode, value);
        if (setError != 0)
            problems.Add($"{controlName} could not be set on '{monitorName}' (error {setError}).");
    }

    /// <summary>
    /// Scene settings identify a monitor by its device path first, with the friendly
    /// name as a fallback.
    /// </summary>
    private static DdcMonitor? FindMatchingMonitor(SceneMonitorSettings settings, IReadOnlyList<DdcMonitor> monitors)
    {
        // Device path wins over friendly name because two identical models share a friendly name
        // but not a path.
        if (!string.IsNullOrEmpty(settings.monitorDevicePath))
        {
            foreach (DdcMonitor monitor in monitors)
            {
                // Ordinal comparison: a case difference in a path or name counts as a different
                // monitor.
                if (string.Equals(monitor.DevicePath, settings.monitorDevicePath, StringComparison.Ordinal))
                    return monitor;
            }
        }

        if (!string.IsNullOrEmpty(settings.monitorFriendlyDevice))
        {
            foreach (DdcMonitor monitor in monitors)
            {
                if (string.Equals(monitor.FriendlyName, settings.monitorFriendlyDevice, StringComparison.Ordinal))
                    return monitor;
            }
        }

        return null;
    }

    /// <summary>
    /// Whether a monitor entry carries any setting at all.
    /// </summary>
    private static bool HasAnySetting(SceneMonitorSettings settings) =>
        settings.brightness is not null
        || settings.contrast is not null
        || settings.colorPreset is not null
        || settings.pictureMode is not null
        || settings.iccProfile is not null;

    /// <summary>
    /// Used only for messages, so the friendly name is preferred over the path for readability.
    /// </summary>
    private static string DescribeMonitor(SceneMonitorSettings settings) =>
        !string.IsNullOrEmpty(settings.monitorFriendlyDevice) ? settings.monitorFriendlyDevice
        : !string.IsNullOrEmpty(settings.monitorDevicePath) ? settings.monitorDevicePath
        : "an unidentified monitor";

    private static bool Contains(IReadOnlyList<uint> values, uint value)
    {
        foreach (uint candidate in values)
        {
            if (candidate == value)
                return true;
        }
        return false;
    }
}
