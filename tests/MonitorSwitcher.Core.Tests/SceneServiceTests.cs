/*
 * Checks that scene files are read by name from a given folder into Scene objects and that absent
 * JSON properties stay null. It also checks that a missing or malformed file gives null instead of
 * throwing.
 */
using MonitorSwitcher.Core.Scenes;

namespace MonitorSwitcher.Core.Tests;

public class SceneServiceTests : IDisposable
{
    private readonly string directory = Directory.CreateTempSubdirectory("scenes").FullName;

    public void Dispose() => Directory.Delete(directory, recursive: true);

    [Fact]
    public void ReadsASceneFile()
    {
        File.WriteAllText(Path.Combine(directory, "Desk.json"), """
            {
              "monitors": [ { "monitorDevicePath": "path-a", "brightness": 40, "colorPreset": 5, "iccProfile": "sRGB.icm" } ],
              "variants": [ { "from": "19:00", "until": "07:00", "monitors": [ { "monitorFriendlyDevice": "TV", "pictureMode": 3 } ] } ]
            }
            """);

        // The name is given without an extension, and Read finds Desk.json in the folder passed to
        // the constructor.
        Scene scene = new SceneService(directory).Read("Desk")!;

        SceneMonitorSettings monitor = Assert.Single(scene.monitors);
        Assert.Equal("path-a", monitor.monitorDevicePath);
        Assert.Equal(40u, monitor.brightness);
        // Contrast is absent from the JSON, so it stays null rather than 0.
        Assert.Null(monitor.contrast);
        Assert.Equal(5u, monitor.colorPreset);
        Assert.Equal("sRGB.icm", monitor.iccProfile);
        SceneVariant variant = Assert.Single(scene.variants!);
        Assert.Equal(("19:00", "07:00"), (variant.from, variant.until));
        Assert.Equal(3u, Assert.Single(variant.monitors).pictureMode);
    }

    [Fact]
    public void MissingOrBrokenFileGivesNull()
    {
        // The JSON stops partway through the array, so parsing this file fails.
        File.WriteAllText(Path.Combine(directory, "Broken.json"), "{ \"monitors\": [ ");
        SceneService service = new(directory);

        Assert.Null(service.Read("Missing"));
        Assert.Null(service.Read("Broken"));
    }
}
