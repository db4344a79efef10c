using System.Text.Json.Serialization;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Profiles;

/// <summary>
/// The JSON shape of a saved display profile: the display topology arrays plus the
/// optional per-monitor HDR state and DPI scale.
/// </summary>
/// <remarks>
/// "pathInfoArray"/"modeInfoArray"/"additionalInfo" hold the topology, then
/// "hdrInfo"/"scaleInfo" follow when present.
/// </remarks>
internal sealed class DisplayProfile
{
    /// <summary>
    /// Property names are lower camel case because they are the JSON keys of saved profiles;
    /// renaming one breaks reading existing files.
    /// </summary>
    public CCDWrapper.DisplayConfigPathInfo[] pathInfoArray { get; set; } = [];

    public CCDWrapper.DisplayConfigModeInfo[] modeInfoArray { get; set; } = [];

    public CCDWrapper.MonitorAdditionalInfo[] additionalInfo { get; set; } = [];

    /// <summary>
    /// The HDR state each display should have once this profile is applied, keyed by
    /// monitor identity. Absent on profiles written before HDR was tracked.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public CCDWrapper.MonitorHdrInfo[]? hdrInfo { get; set; }

    /// <summary>
    /// The DPI scale each monitor should have once this profile is applied, keyed by
    /// monitor identity. Absent on profiles written before DPI scaling was tracked.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public CCDWrapper.MonitorScaleInfo[]? scaleInfo { get; set; }

    /// <summary>
    /// Whether applying this profile also applies the scene linked to it. Not written
    /// when unset.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public bool? autoApply { get; set; }

    /// <summary>
    /// The name of the scene linked to this profile. Absent on every profile without one.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? sceneName { get; set; }
}
