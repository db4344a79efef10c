/*
 * Checks that a given settings directory is used unchanged, that a blank one falls back to
 * MonitorSwitcher under the per-user application data folder, and how scene folder and file paths
 * are built.
 */
using MonitorSwitcher.Core.Configuration;

namespace MonitorSwitcher.Core.Tests;

public class SettingsPathsTests
{
    [Fact]
    public void SettingsDirectoryScenesFolderAndSceneFile()
    {
        string perUser = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MonitorSwitcher");
        Assert.Equal("/custom", SettingsPaths.GetSettingsDirectory("/custom"));
        Assert.Equal(perUser, SettingsPaths.GetSettingsDirectory(" "));

        string scenes = SettingsPaths.GetScenesDirectory("/custom");
        Assert.Equal(Path.Combine("/custom", "Scenes"), scenes);
        Assert.Equal(Path.Combine(scenes, "Desk.json"), SettingsPaths.GetSceneFilePath(scenes, "Desk"));
    }
}
