using System.Runtime.InteropServices;

namespace MonitorSwitcher.Core.Tests;

/// <summary>
/// Tests that run through the stand-in in stubs/ share its state file, so they run one at a time.
/// </summary>
[CollectionDefinition("stub", DisableParallelization = true)]
public class StubCollection;

/// <summary>
/// Points the stand-in at a state file of this test run (the native environment, which the
/// stand-in reads, is set through libc) and writes the state that a test needs.
/// </summary>
internal static class StubState
{
    private static readonly string StatePath = Path.Combine(Path.GetTempPath(), $"monitorswitcher-state-{Environment.ProcessId}.txt");

    static StubState()
    {
        File.WriteAllText(StatePath, "");
        setenv("MONITORSWITCHER_STUB_STATE", StatePath, 1);
    }

    public static void Write(string state) => File.WriteAllText(StatePath, state);

    public static string Read() => File.ReadAllText(StatePath);

    /// <summary>
    /// One display target; targets that share a GDI name are clones of one source.
    /// </summary>
    public static string Monitor(int display, uint target, string name, string? caps, string vcp, int source = -1, string extra = "") => $"""

        monitor
        gdi \\.\DISPLAY{display}
        adapter 47880 0
        source {(source < 0 ? display - 1 : source)}
        target {target}
        path \\?\DISPLAY#{name.Replace(' ', '_')}#{target}
        name {name}
        {(caps is null ? "" : "caps " + caps)}
        {vcp}
        {extra}

        """;

    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);
}
