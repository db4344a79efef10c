/*
 * Round-trips DisplayProfile through the DisplayProfileJsonContext serializer. The checks cover
 * enums written as names, flag sets as comma-separated names, and only the mode-union member that
 * infoType names being written. They also check that optional members are left out when null and
 * read back as null.
 */
using System.Text.Json;
using MonitorSwitcher.Core.Configuration;
using MonitorSwitcher.Core.Profiles;
using static MonitorSwitcher.Core.Interop.CCDWrapper;

namespace MonitorSwitcher.Core.Tests;

public class DisplayProfileJsonTests
{
    /// <summary>
    /// Every member holds a non-default value, so a member dropped in the round trip shows as a
    /// mismatch.
    /// </summary>
    private static DisplayProfile FullProfile()
    {
        LUID adapter = new() { LowPart = 0x1234, HighPart = 1 };
        return new DisplayProfile
        {
            pathInfoArray =
            [
                new DisplayConfigPathInfo
                {
                    // The source uses mode index 1 and the target index 0, matching the order of
                    // modeInfoArray below.
                    sourceInfo = new DisplayConfigPathSourceInfo { adapterId = adapter, id = 0, modeInfoIdx = 1, statusFlags = DisplayConfigSourceStatus.InUse },
                    targetInfo = new DisplayConfigPathTargetInfo
                    {
                        adapterId = adapter, id = 4352, modeInfoIdx = 0,
                        outputTechnology = DisplayConfigVideoOutputTechnology.DisplayPortExternal,
                        rotation = DisplayConfigRotation.Rotate90, scaling = DisplayConfigScaling.Preferred,
                        refreshRate = new DisplayConfigRational { Numerator = 59940, Denominator = 1000 },
                        scanLineOrdering = DisplayConfigScanLineOrdering.Progressive, targetAvailable = true,
                        statusFlags = DisplayConfigTargetStatus.InUse | DisplayConfigTargetStatus.Forcible,
                    },
                    flags = 1,
                },
            ],
            modeInfoArray =
            [
                new DisplayConfigModeInfo
                {
                    infoType = DisplayConfigModeInfoType.Target, id = 4352, adapterId = adapter,
                    targetMode = new DisplayConfigTargetMode
                    {
                        targetVideoSignalInfo = new DisplayConfigVideoSignalInfo
                        {
                            pixelRate = 533_250_000,
                            hSyncFreq = new DisplayConfigRational { Numerator = 133_312_500, Denominator = 1481 },
                            vSyncFreq = new DisplayConfigRational { Numerator = 59940, Denominator = 1000 },
                            activeSize = new DisplayConfig2DRegion { cx = 3840, cy = 2160 },
                            totalSize = new DisplayConfig2DRegion { cx = 4000, cy = 2222 },
                            videoStandard = D3DkmdtVideoSignalStandard.VesaCvt,
                            ScanLineOrdering = DisplayConfigScanLineOrdering.Progressive,
                        },
                    },
                },
                new DisplayConfigModeInfo
                {
                    infoType = DisplayConfigModeInfoType.Source, id = 0, adapterId = adapter,
                    sourceMode = new DisplayConfigSourceMode
                    {
                        width = 3840, height = 2160, pixelFormat = DisplayConfigPixelFormat.PixelFormat32Bpp,
                        position = new PointL { x = -3840, y = 0 },
                    },
                },
            ],
            additionalInfo =
            [
                new MonitorAdditionalInfo
                {
                    manufactureId = 0x10AC, productCodeId = 0xA0C4, valid = true,
                    monitorDevicePath = @"\\?\DISPLAY#DELA0C4#5&1&UID4352#{e6f07b5f}", monitorFriendlyDevice = "DELL U2720Q",
                },
            ],
            hdrInfo = [new MonitorHdrInfo { valid = true, advancedColorSupported = true, advancedColorEnabled = false }],
            scaleInfo = [new MonitorScaleInfo { valid = true, scalePercent = 150 }],
            autoApply = true,
            sceneName = "Evening",
        };
    }

    [Fact]
    public void FullProfileRoundTripsWithEnumNamesAndOnlyTheSelectedMode()
    {
        DisplayProfile profile = FullProfile();

        string json = JsonSerializer.Serialize(profile, DisplayProfileJsonContext.Default.DisplayProfile);
        DisplayProfile back = JsonSerializer.Deserialize(json, DisplayProfileJsonContext.Default.DisplayProfile)!;

        // Serializing the result again must give the same text, so nothing is lost or changed.
        Assert.Equal(json, JsonSerializer.Serialize(back, DisplayProfileJsonContext.Default.DisplayProfile));
        Assert.Equal(profile.pathInfoArray, back.pathInfoArray);
        Assert.Equal(profile.modeInfoArray, back.modeInfoArray);
        Assert.Equal(profile.additionalInfo, back.additionalInfo);
        Assert.Equal(profile.hdrInfo, back.hdrInfo);
        Assert.Equal(profile.scaleInfo, back.scaleInfo);
        Assert.True(back.autoApply);
        Assert.Equal("Evening", back.sceneName);

        using JsonDocument document = JsonDocument.Parse(json);
        JsonElement root = document.RootElement;
        JsonElement target = root.GetProperty("pathInfoArray")[0].GetProperty("targetInfo");
        Assert.Equal("DisplayPortExternal", target.GetProperty("outputTechnology").GetString());
        Assert.Equal("Rotate90", target.GetProperty("rotation").GetString());
        // InUse | Forcible is written as one string, "InUse, Forcible".
        Assert.Equal("InUse, Forcible", target.GetProperty("statusFlags").GetString());
        JsonElement targetMode = root.GetProperty("modeInfoArray")[0];
        Assert.Equal("Target", targetMode.GetProperty("infoType").GetString());
        // The target entry carries no sourceMode key, even though the two share bytes in the
        // struct.
        Assert.False(targetMode.TryGetProperty("sourceMode", out _));
        Assert.Equal("VesaCvt", targetMode.GetProperty("targetMode").GetProperty("targetVideoSignalInfo").GetProperty("videoStandard").GetString());
        JsonElement sourceMode = root.GetProperty("modeInfoArray")[1];
        Assert.False(sourceMode.TryGetProperty("targetMode", out _));
        Assert.Equal("PixelFormat32Bpp", sourceMode.GetProperty("sourceMode").GetProperty("pixelFormat").GetString());
    }

    [Fact]
    public void ProfileWithoutOptionalMembersWritesNoneAndReadsThemAsNull()
    {
        DisplayProfile profile = FullProfile();
        // Clears the four optional members.
        profile.hdrInfo = null;
        profile.scaleInfo = null;
        profile.autoApply = null;
        profile.sceneName = null;

        string json = JsonSerializer.Serialize(profile, DisplayProfileJsonContext.Default.DisplayProfile);
        DisplayProfile back = JsonSerializer.Deserialize(json, DisplayProfileJsonContext.Default.DisplayProfile)!;

        using JsonDocument document = JsonDocument.Parse(json);
        // None of the four keys appear in the JSON, not even with a null value.
        foreach (string name in new[] { "hdrInfo", "scaleInfo", "autoApply", "sceneName" })
            Assert.False(document.RootElement.TryGetProperty(name, out _), name);
        Assert.Null(back.hdrInfo);
        Assert.Null(back.scaleInfo);
        Assert.Null(back.autoApply);
        Assert.Null(back.sceneName);
        // Clearing the optional members leaves the required arrays intact.
        Assert.Equal(profile.pathInfoArray, back.pathInfoArray);
    }
}
