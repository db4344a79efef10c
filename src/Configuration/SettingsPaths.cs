/*
 * Derives the settings folder, its Scenes subfolder and a scene's .json path, each call feeding
 * the next one's input.
 */
namespace MonitorSwitcher.Core.Configuration;

public static class SettingsPaths
{
    public static string GetSettingsDirectory(string customSettingsDirectory)
    {
        // A null, empty or whitespace-only value falls back to a MonitorSwitcher folder under
        // roaming application data.
        if (!string.IsNullOrWhiteSpace(customSettingsDirectory))
        {
            return customSettingsDirectory;
        }

        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MonitorSwitcher");
    }

    public static string GetScenesDirectory(string settingsDirectory)
    {
        ArgumentNullException.ThrowIfNull(settingsDirectory);

        return Path.Combine(settingsDirectory, "Scenes");
    }

    public static string GetSceneFilePath(string scenesDirectory, string sceneName)
    {
        ArgumentNullException.ThrowIfNull(scenesDirectory);
        ArgumentNullException.ThrowIfNull(sceneName);

        // For example, the scene name "Home" becomes Home.json inside the scenes directory.
        return Path.Combine(scenesDirectory, sceneName + ".json");
    }
}
