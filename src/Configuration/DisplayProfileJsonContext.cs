using static MonitorSwitcher.Core.Interop.CCDWrapper;
using MonitorSwitcher.Core.Profiles;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace MonitorSwitcher.Core.Configuration;

[JsonSourceGenerationOptions(
    WriteIndented = true,
    IncludeFields = true,
    UseStringEnumConverter = true
)]
[JsonSerializable(typeof(DisplayProfile))]
[JsonSerializable(typeof(DisplayConfigModeInfo))]
[JsonSerializable(typeof(DisplayConfigModeInfoType))]
[JsonSerializable(typeof(DisplayConfigTargetMode))]
[JsonSerializable(typeof(DisplayConfigSourceMode))]
[JsonSerializable(typeof(LUID))]
internal sealed partial class DisplayProfileJsonContext : JsonSerializerContext
{
}
