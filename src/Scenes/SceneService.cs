/*
 * Loads a scene by turning its name into a file path under the given directory and parsing that
 * file's JSON into a Scene. A missing file and a failed read or parse both give null, which the
 * scene applier reports as a scene that could not be loaded.
 */
using System.IO;
using System.Text.Json;
using MonitorSwitcher.Core.Configuration;

namespace MonitorSwitcher.Core.Scenes;

/// <summary>
/// Reads the scene files out of the scenes directory.
/// </summary>
public sealed class SceneService : ISceneService
{
    private readonly string scenesDirectory;

    public SceneService(string scenesDirectory)
    {
        ArgumentNullException.ThrowIfNull(scenesDirectory);
        this.scenesDirectory = scenesDirectory;
    }

    public string GetScenePath(string sceneName) =>
        SettingsPaths.GetSceneFilePath(scenesDirectory, sceneName);

    public Scene? Read(string sceneName)
    {
        string path = GetScenePath(sceneName);
        try
        {
            // A missing file returns null without any message. Only a file that exists but cannot
            // be read or parsed is logged.
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Scene>(File.ReadAllText(path), JsonOptions.SceneInfo)
                : null;
        }
        catch (Exception e) when (e is IOException or JsonException or UnauthorizedAccessException)
        {
            Console.Error.WriteLine($"Failed to read scene '{sceneName}': {e.Message}");
            return null;
        }
    }
}
