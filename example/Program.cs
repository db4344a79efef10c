// Applies a scene to the attached monitors: the caller's part of MonitorSwitcher.Core, and no more.
// Usage: MonitorSwitcher.Example <settings directory> <scene name>
using MonitorSwitcher.Core.Configuration;
using MonitorSwitcher.Core.Ddc;
using MonitorSwitcher.Core.Icc;
using MonitorSwitcher.Core.Scenes;

// Any argument count other than two prints the usage line and exits with 2. That keeps it apart
// from the 1 returned when a scene fails.
if (args.Length != 2)
{
    Console.Error.WriteLine("usage: MonitorSwitcher.Example <settings directory> <scene name>");
    return 2;
}

// The same DdcService serves both monitor listings and the applier.
DdcService ddc = new();
PrintMonitors("Attached monitors");

// The scenes directory comes from the settings directory that the first argument names.
string scenesDirectory = SettingsPaths.GetScenesDirectory(SettingsPaths.GetSettingsDirectory(args[0]));
SceneApplier applier = new(new SceneService(scenesDirectory), ddc, new PrintingLastSceneStore(), icc: new IccProfileService());
SceneApplyResult result = applier.Apply(args[1]);
// A null Reason prints as "none".
Console.WriteLine($"Scene '{args[1]}': succeeded {result.Succeeded}, reason: {result.Reason ?? "none"}");
// A warning with several lines is joined with "; " so that it prints on one line.
Console.WriteLine($"Warning: {result.Warning?.ReplaceLineEndings("; ") ?? "none"}");

PrintMonitors("After the scene");
// The exit code is 0 when the scene succeeded and 1 when it did not.
return result.Succeeded ? 0 : 1;

void PrintMonitors(string heading)
{
    Console.WriteLine(heading + ":");
    using IDdcSession session = ddc.OpenSession();
    // Each listing opens its own session, which the using declaration disposes when the method
    // returns. Session warnings print before the monitors.
    foreach (string warning in session.Warnings)
        Console.WriteLine("  warning: " + warning);
    foreach (DdcMonitor monitor in session.Monitors)
    {
        // Every byte value from 0 to 255 is tested against the parsed capabilities, and each
        // supported one prints as two hex digits. Empty capabilities give an empty list.
        IEnumerable<string> codes = Enumerable.Range(0, 256).Where(code => monitor.Capabilities.Supports((byte)code)).Select(code => code.ToString("X2"));
        Console.WriteLine($"  {monitor.FriendlyName} ({monitor.DevicePath})");
        Console.WriteLine($"    VCP codes offered: {string.Join(' ', codes)}");
        // A failed read shows its error code instead of the current and maximum values.
        Console.WriteLine($"    brightness {Describe(session.TryRead(monitor, 0x10))}, contrast {Describe(session.TryRead(monitor, 0x12))}");
    }
}

static string Describe(DdcVcpReadResult read) =>
    read.Success ? $"{read.Current} of {read.Maximum}" : $"unreadable (error {read.Error})";

/// <summary>
/// The caller keeps the last applied scene; this one only prints it.
/// </summary>
sealed class PrintingLastSceneStore : ILastAppliedSceneStore
{
    /// <summary>
    /// Only prints the scene name and keeps nothing.
    /// </summary>
    public void Set(string sceneName) => Console.WriteLine("Last applied scene: " + sceneName);
}
