/*
 * Applies scene files from a temporary folder through the scene, DDC and ICC services, which read
 * and write the shared state file. The tests then check warnings, written values, the recorded
 * scene name and failure messages. Each test gets its own folder, which Dispose deletes, and the
 * clock is fixed at noon so that variant selection is predictable.
 */
using MonitorSwitcher.Core.Ddc;
using MonitorSwitcher.Core.Icc;
using MonitorSwitcher.Core.Scenes;

namespace MonitorSwitcher.Core.Tests;

[Collection("stub")]
public class SceneApplierTests : IDisposable
{
    private readonly string scenes = Directory.CreateTempSubdirectory("scenes").FullName;
    private readonly List<string> recorded = [];

    /// <summary>
    /// Records each name passed to Set, so a test can see whether the applier stored the scene as
    /// last applied.
    /// </summary>
    private sealed class LastScene(List<string> recorded) : ILastAppliedSceneStore
    {
        public void Set(string sceneName) => recorded.Add(sceneName);
    }

    public void Dispose() => Directory.Delete(scenes, recursive: true);

    private SceneApplyResult Apply(string sceneName) =>
        new SceneApplier(new SceneService(scenes), new DdcService(), new LastScene(recorded), () => new TimeOnly(12, 0), new IccProfileService())
            .Apply(sceneName);

    [Fact]
    public void SceneIsAppliedToTwoMonitors()
    {
        StubState.Write("profile Warm.icc\n"
            + StubState.Monitor(1, 4352, "DELL U2720Q", "(vcp(10 12 14(05 08 0B) DC(00 03)))", "vcp 10 75 100\nvcp 12 60 100\nvcp 14 5 11\nvcp DC 0 3")
            + StubState.Monitor(2, 4353, "LG ULTRAFINE", "(vcp(10 12 14(05 06)))", "vcp 10 40 100\nvcp 12 70 100\nvcp 14 5 11"));
        // At 12:00 the 08:00–20:00 variant applies, so its four entries are used and the base
        // entry with brightness 5 is ignored.
        File.WriteAllText(Path.Combine(scenes, "Desk.json"), """
            {
              "monitors": [ { "monitorFriendlyDevice": "DELL U2720Q", "brightness": 5 } ],
              "variants": [ { "from": "08:00", "until": "20:00", "monitors": [
                { "monitorDevicePath": "\\\\?\\DISPLAY#DELL_U2720Q#4352", "pictureMode": 3, "colorPreset": 6, "brightness": 120, "contrast": 60, "iccProfile": "Warm.icc" },
                { "monitorFriendlyDevice": "LG ULTRAFINE", "pictureMode": 1, "colorPreset": 6, "brightness": 35, "iccProfile": "Cold.icc" },
                { "monitorFriendlyDevice": "Living Room TV", "brightness": 80 },
                { "monitorFriendlyDevice": "Projector" }
              ] } ]
            }
            """);

        SceneApplyResult result = Apply("Desk");

        Assert.True(result.Succeeded);
        // Warnings are joined with CRLF in entry order. The TV is absent, and the Projector entry,
        // which sets nothing, adds no warning. Preset 6 is not in the first monitor's 14 list (05
        // 08 0B), the second monitor has no DC code, and Cold.icc is not installed.
        Assert.Equal(new[]
        {
            "'Living Room TV' is not attached, its picture settings were skipped.",
            "Color preset value 6 is not offered by 'DELL U2720Q'.",
            "Picture mode is not offered by 'LG ULTRAFINE'.",
            "Color profile 'Cold.icc' could not be set on 'LG ULTRAFINE' (error 0x80070002).",
        }, result.Warning!.Split("\r\n"));
        Assert.Equal(["Desk"], recorded);
        using (IDdcSession session = new DdcService().OpenSession(fetchCapabilities: false))
        {
            uint Read(int monitor, byte code) => session.TryRead(session.Monitors[monitor], code).Current;
            // Brightness 120 lands as 100, the maximum read from the monitor's 10 line. Picture
            // mode 3 is written to DC, and the unoffered preset leaves 14 at 5.
            Assert.Equal((3u, 5u, 100u, 60u), (Read(0, 0xDC), Read(0, 0x14), Read(0, 0x10), Read(0, 0x12)));
            // On the second monitor, preset 6 is in its list (05 06) and is written, while
            // contrast stays at 70 because the entry sets none.
            Assert.Equal((6u, 35u, 70u), (Read(1, 0x14), Read(1, 0x10), Read(1, 0x12)));
        }
        Assert.Matches(@"name DELL U2720Q\n(.+\n)*icc Warm.icc", StubState.Read());

        // A second run finds every value in place and writes nothing, which would rewrite the state
        // file without this comment.
        StubState.Write(StubState.Read() + "# untouched\n");
        Assert.True(Apply("Desk").Succeeded);
        Assert.EndsWith("# untouched\n", StubState.Read());
    }

    [Fact]
    public void MissingSceneOrNoAttachedMonitorFails()
    {
        StubState.Write("remote 0\n");
        File.WriteAllText(Path.Combine(scenes, "Desk.json"), """{ "monitors": [ { "monitorFriendlyDevice": "DELL U2720Q", "brightness": 5 } ] }""");

        Assert.Equal(SceneApplyResult.Failed("Scene 'Missing' could not be loaded."), Apply("Missing"));
        // With no monitors in the state, the scene loads but nothing can be reached.
        Assert.Equal(SceneApplyResult.Failed("No monitors are reachable over DDC/CI."), Apply("Desk"));
        StubState.Write(StubState.Monitor(1, 4353, "LG ULTRAFINE", null, "vcp 10 40 100"));
        // A scene whose only monitor is absent fails with that warning as its reason, and a failed
        // apply records no scene name.
        Assert.Equal(SceneApplyResult.Failed("'DELL U2720Q' is not attached, its picture settings were skipped."), Apply("Desk"));
        Assert.Empty(recorded);
    }
}
