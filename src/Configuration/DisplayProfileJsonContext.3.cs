using System.Text.Json.Serialization;
using MonitorSwitcher.Core.Profiles;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Configuration;

[JsonSourceGenerationOptions(WriteIndented = true, IncludeFields = true, UseStringEnumConverter = true)]
[JsonSerializable(typeof(DisplayProfile))]
[JsonSerializable(typeof(CCDWrapper.DisplayConfigModeInfo))]
[JsonSerializable(typeof(CCDWrapper.DisplayConfigModeInfoType))]
[JsonSerializable(typeof(CCDWrapper.DisplayConfigTargetMode))]
[JsonSerializable(typeof(CCDWrapper.DisplayConfigSourceMode))]
[JsonSerializable(typeof(CCDWrapper.LUID))]
internal sealed partial class DisplayProfileJsonContext : JsonSerializerContext
{
}
