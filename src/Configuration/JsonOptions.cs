using System.Text.Json;

namespace MonitorSwitcher.Core.Configuration;

public static class JsonOptions
{
    /// <summary>
    /// Reads scene files; their keys are the member names of the scene classes.
    /// </summary>
    public static JsonSerializerOptions SceneInfo { get; } = new();
}
