using System.Runtime.InteropServices;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Icc;

/// <summary>
/// Assigns color profiles to monitors.
/// </summary>
/// <remarks>
/// This uses the per-user color-management API, and makes no attempt to check that
/// the profile is installed or that Color Management is enabled: it records the
/// intent and lets the OS report a problem.
/// </remarks>
public sealed partial class IccProfileService : IIccProfileService
{
    public int SetDisplayDefault(CCDWrapper.LUID adapterId, uint sourceId, string profileFileName)
    {
        ArgumentNullException.ThrowIfNull(profileFileName);
        // The profile becomes the default for this adapter and source for the current user only;
        // other users keep their own association.
        return ColorProfileAddDisplayAssociation(
            scope: 1 /* WCS_PROFILE_MANAGEMENT_SCOPE_CURRENT_USER */,
            profileName: profileFileName,
            targetAdapterId: adapterId,
            sourceId: sourceId,
            setAsDefault: true,
            associateAsAdvancedColor: false);
    }

    /// <summary>
    /// Returns the value 0 on success, something else otherwise.
    /// </summary>
    [LibraryImport("mscms.dll", SetLastError = false, StringMarshalling = StringMarshalling.Utf16)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static partial int ColorProfileAddDisplayAssociation(
        uint scope,
        string profileName,
        CCDWrapper.LUID targetAdapterId,
        uint sourceId,
        [MarshalAs(UnmanagedType.Bool)] bool setAsDefault,
        [MarshalAs(UnmanagedType.Bool)] bool associateAsAdvancedColor);
}
