namespace MonitorSwitcher.Core.Scenes;

/// <summary>
/// A named set of picture settings for the monitors, kept as <c>Scenes/&lt;name&gt;.json</c>.
/// </summary>
/// <remarks>
/// Property names are lower camel case because they are the JSON keys of scene files.
/// </remarks>
public sealed class Scene
{
    public SceneMonitorSettings[] monitors { get; set; } = [];

    /// <summary>
    /// Time-of-day variants; absent on a scene that has none.
    /// </summary>
    public SceneVariant[]? variants { get; set; }
}

/// <summary>
/// Monitor entries that replace the scene's own from <c>from</c> until <c>until</c>, both
/// <c>HH:mm</c>.
/// </summary>
public sealed class SceneVariant
{
    public string? from { get; set; }
    public string? until { get; set; }
    public SceneMonitorSettings[] monitors { get; set; } = [];
}

/// <summary>
/// The picture settings of one monitor, found by its device path or friendly name. The settings
/// are VCP values; an absent one is left alone.
/// </summary>
public sealed class SceneMonitorSettings
{
    public string? monitorDevicePath { get; set; }
    public string? monitorFriendlyDevice { get; set; }
    public uint? brightness { get; set; }
    public uint? contrast { get; set; }
    public uint? colorPreset { get; set; }
    public uint? pictureMode { get; set; }
    public string? iccProfile { get; set; }
}
