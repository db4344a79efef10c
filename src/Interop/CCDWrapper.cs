/*
 * Declares the user32 CCD structs, enums and entry points, plus helpers that fill request packets
 * for DisplayConfigGetDeviceInfo. GetDisplayConfigBufferSizes gives the array counts that
 * QueryDisplayConfig takes by ref. The adapterId and source or target ids in a path are what
 * GetSourceGdiDeviceName and GetMonitorAdditionalInfo take. Both helpers put a header in front of
 * their packet, naming the request type and the packet's own byte size. Both turn the fixed WCHAR
 * buffers that Windows fills into strings through FromBuffer, which DdcNativeMethods also uses for
 * its monitor names.
 */
using System.Runtime.InteropServices;

namespace MonitorSwitcher.Core.Interop;

/// <summary>
/// The Connecting and Configuring Displays (CCD) API of user32: the display paths and modes
/// that a display profile saves, and the names behind a source or a target.
/// </summary>
/// <remarks>
/// The structs that Windows fills keep Windows' own layout; their member names are the JSON keys
/// of saved profiles.
/// </remarks>
public static partial class CCDWrapper
{
    /// <summary>
    /// These are bit flags combined with |. Their values are Windows' own, so they must not be
    /// renumbered.
    /// </summary>
    [Flags]
    public enum QueryDisplayFlags : uint
    {
        AllPaths = 0x00000001,
        OnlyActivePaths = 0x00000002,
        DatabaseCurrent = 0x00000004,
        VirtualModeAware = 0x00000010,
        IncludeHmd = 0x00000020,
        VirtualRefreshRateAware = 0x00000040,
    }

    public enum DisplayConfigModeInfoType : uint
    {
        Source = 1,
        Target = 2,
        DesktopImage = 3,
    }

    /// <summary>
    /// The values are Windows' own and are not contiguous: 7 is unused, Other is 0xFFFFFFFF and
    /// Internal is the high bit. Profiles store these enums by name, so renaming a member changes
    /// the text of saved files.
    /// </summary>
    public enum DisplayConfigVideoOutputTechnology : uint
    {
        Other = 0xFFFFFFFF,
        HD15 = 0,
        SVideo = 1,
        CompositeVideo = 2,
        ComponentVideo = 3,
        DVI = 4,
        HDMI = 5,
        LVDS = 6,
        DJpn = 8,
        SDI = 9,
        DisplayPortExternal = 10,
        DisplayPortEmbedded = 11,
        UDIExternal = 12,
        UDIEmbedded = 13,
        SDTVDongle = 14,
        Miracast = 15,
        IndirectWired = 16,
        IndirectVirtual = 17,
        DisplayPortUsbTunnel = 18,
        Internal = 0x80000000,
    }

    public enum DisplayConfigRotation : uint
    {
        Identity = 1,
        Rotate90 = 2,
        Rotate180 = 3,
        Rotate270 = 4,
    }

    /// <summary>
    /// Preferred jumps to 128; the gap after Custom is part of the native numbering.
    /// </summary>
    public enum DisplayConfigScaling : uint
    {
        Identity = 1,
        Centered = 2,
        Stretched = 3,
        AspectRatioCenteredMax = 4,
        Custom = 5,
        Preferred = 128,
    }

    /// <summary>
    /// InterlacedUpperFieldFirst is an alias with the same value, 2, as Interlaced.
    /// </summary>
    public enum DisplayConfigScanLineOrdering : uint
    {
        Unspecified = 0,
        Progressive = 1,
        Interlaced = 2,
        InterlacedUpperFieldFirst = Interlaced,
        InterlacedLowerFieldFirst = 3,
    }

    /// <summary>
    /// Several flags can be set at once; the profile JSON writes InUse with Forcible as "InUse,
    /// Forcible".
    /// </summary>
    [Flags]
    public enum DisplayConfigTargetStatus : uint
    {
        InUse = 0x00000001,
        Forcible = 0x00000002,
        ForcedAvailabilityBoot = 0x00000004,
        ForcedAvailabilityPath = 0x00000008,
        ForcedAvailabilitySystem = 0x00000010,
        IsHmd = 0x00000020,
    }

    [Flags]
    public enum DisplayConfigSourceStatus : uint
    {
        InUse = 0x00000001,
    }

    public enum DisplayConfigPixelFormat : uint
    {
        PixelFormat8Bpp = 1,
        PixelFormat16Bpp = 2,
        PixelFormat24Bpp = 3,
        PixelFormat32Bpp = 4,
        PixelFormatNonGdi = 5,
    }

    public enum D3DkmdtVideoSignalStandard : uint
    {
        Uninitialized = 0,
        VesaDmt = 1,
        VesaGtf = 2,
        VesaCvt = 3,
        Ibm = 4,
        Apple = 5,
        NtscM = 6,
        NtscJ = 7,
        Ntsc443 = 8,
        PalB = 9,
        PalB1 = 10,
        PalG = 11,
        PalH = 12,
        PalI = 13,
        PalD = 14,
        PalN = 15,
        PalNc = 16,
        SecamB = 17,
        SecamD = 18,
        SecamG = 19,
        SecamH = 20,
        SecamK = 21,
        SecamK1 = 22,
        SecamL = 23,
        SecamL1 = 24,
        Eia861 = 25,
        Eia861A = 26,
        Eia861B = 27,
        PalK = 28,
        PalK1 = 29,
        PalL = 30,
        PalM = 31,
        Other = 255,
    }

    /// <summary>
    /// Low part first, then high part, matching the native 64-bit adapter identifier layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LUID
    {
        public uint LowPart;
        public uint HighPart;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigPathSourceInfo
    {
        /// <summary>
        /// This adapterId and id are the pair that identifies the source in GetSourceGdiDeviceName.
        /// </summary>
        public LUID adapterId;
        public uint id;
        /// <summary>
        /// This indexes the mode array that QueryDisplayConfig fills.
        /// </summary>
        public uint modeInfoIdx;
        public DisplayConfigSourceStatus statusFlags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigRational
    {
        public uint Numerator;
        public uint Denominator;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigPathTargetInfo
    {
        public LUID adapterId;
        public uint id;
        public uint modeInfoIdx;
        public DisplayConfigVideoOutputTechnology outputTechnology;
        public DisplayConfigRotation rotation;
        public DisplayConfigScaling scaling;
        public DisplayConfigRational refreshRate;
        public DisplayConfigScanLineOrdering scanLineOrdering;
        /// <summary>
        /// Runtime marshalling maps this bool to a 4-byte BOOL. That keeps the later fields at
        /// their native offsets.
        /// </summary>
        public bool targetAvailable;
        public DisplayConfigTargetStatus statusFlags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigPathInfo
    {
        public DisplayConfigPathSourceInfo sourceInfo;
        public DisplayConfigPathTargetInfo targetInfo;
        /// <summary>
        /// Kept as a raw uint, not an enum.
        /// </summary>
        public uint flags;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfig2DRegion
    {
        public uint cx;
        public uint cy;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigVideoSignalInfo
    {
        public long pixelRate;
        public DisplayConfigRational hSyncFreq;
        public DisplayConfigRational vSyncFreq;
        public DisplayConfig2DRegion activeSize;
        public DisplayConfig2DRegion totalSize;
        public D3DkmdtVideoSignalStandard videoStandard;
        /// <summary>
        /// This one member is capitalised. Member names are the JSON keys, so the key is written
        /// "ScanLineOrdering".
        /// </summary>
        public DisplayConfigScanLineOrdering ScanLineOrdering;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigTargetMode
    {
        public DisplayConfigVideoSignalInfo targetVideoSignalInfo;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PointL
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DisplayConfigSourceMode
    {
        public uint width;
        public uint height;
        public DisplayConfigPixelFormat pixelFormat;
        /// <summary>
        /// Positions can be negative; the profile data uses x = -3840.
        /// </summary>
        public PointL position;
    }

    /// <summary>
    /// A target mode or a source mode, as <see cref="infoType"/> says; the two share one union.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct DisplayConfigModeInfo
    {
        /// <summary>
        /// infoType takes bytes 0–3, id 4–7 and the 8-byte LUID 8–15, so the union starts at 16.
        /// The target mode is 8+8+8+8+8+4+4 = 48 bytes, which makes the whole struct 64 bytes.
        /// </summary>
        [FieldOffset(0)] public DisplayConfigModeInfoType infoType;
        [FieldOffset(4)] public uint id;
        [FieldOffset(8)] public LUID adapterId;
        /// <summary>
        /// targetMode and sourceMode overlap, so writing one overwrites the other. Only the member
        /// that infoType names is meaningful, and the profile JSON writes only that one.
        /// </summary>
        [FieldOffset(16)] public DisplayConfigTargetMode targetMode;
        [FieldOffset(16)] public DisplayConfigSourceMode sourceMode;
    }

    /// <summary>
    /// The identity of the monitor behind a target; <see cref="valid"/> is false when it could not
    /// be read.
    /// </summary>
    public struct MonitorAdditionalInfo
    {
        public ushort manufactureId { get; set; }
        public ushort productCodeId { get; set; }
        /// <summary>
        /// default() leaves valid false and both names null, which is what a failed read returns.
        /// </summary>
        public bool valid { get; set; }
        public string monitorDevicePath;
        public string monitorFriendlyDevice;
    }

    public struct MonitorHdrInfo
    {
        public bool valid { get; set; }
        public bool advancedColorSupported { get; set; }
        public bool advancedColorEnabled { get; set; }
    }

    /// <summary>
    /// The DPI scale that a monitor should have, in percent as <c>DpiScaleLadder</c> counts it.
    /// </summary>
    public struct MonitorScaleInfo
    {
        public bool valid { get; set; }
        public uint scalePercent { get; set; }
    }

    /// <summary>
    /// Only source-name and target-name requests are declared.
    /// </summary>
    private enum DisplayConfigDeviceInfoType : uint
    {
        GetSourceName = 1,
        GetTargetName = 2,
    }

    /// <summary>
    /// The header is 4 + 4 + 8 + 4 = 20 bytes. Its size field must hold the whole packet's size,
    /// not the header's.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct DisplayConfigDeviceInfoHeader
    {
        public DisplayConfigDeviceInfoType type;
        public uint size;
        public LUID adapterId;
        public uint id;
    }

    [StructLayout(LayoutKind.Sequential)]
    private unsafe struct DisplayConfigSourceDeviceName
    {
        public DisplayConfigDeviceInfoHeader header;
        /// <summary>
        /// 32 WCHARs make the source packet 20 + 64 = 84 bytes.
        /// </summary>
        public fixed char viewGdiDeviceName[32];
    }

    /// <summary>
    /// The target packet is 20 + 4 + 4 + 2 + 2 + 4 + 128 + 256 = 420 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private unsafe struct DisplayConfigTargetDeviceName
    {
        public DisplayConfigDeviceInfoHeader header;
        public uint flags;
        public DisplayConfigVideoOutputTechnology outputTechnology;
        public ushort edidManufactureId;
        public ushort edidProductCodeId;
        public uint connectorInstance;
        public fixed char monitorFriendlyDeviceName[64];
        public fixed char monitorDevicePath[128];
    }

    [LibraryImport("user32.dll")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    public static partial int GetDisplayConfigBufferSizes(QueryDisplayFlags flags, out uint numPathArrayElements, out uint numModeInfoArrayElements);

    /// <summary>
    /// Runtime marshalling, because the path info holds a BOOL that is not blittable.
    /// </summary>
    [DllImport("user32.dll")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    public static extern int QueryDisplayConfig(QueryDisplayFlags flags, ref uint numPathArrayElements, [Out] DisplayConfigPathInfo[] pathInfoArray,
        ref uint numModeInfoArrayElements, [Out] DisplayConfigModeInfo[] modeInfoArray, IntPtr currentTopologyId);

    /// <summary>
    /// Both overloads call the same native function. The packet type selects the overload, and
    /// header.type must agree with it.
    /// </summary>
    [LibraryImport("user32.dll")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static partial int DisplayConfigGetDeviceInfo(ref DisplayConfigSourceDeviceName requestPacket);

    [LibraryImport("user32.dll")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static partial int DisplayConfigGetDeviceInfo(ref DisplayConfigTargetDeviceName requestPacket);

    /// <summary>
    /// Reads the GDI name of a source, such as \\.\DISPLAY1. Returns 0 or the Win32 error.
    /// </summary>
    public static unsafe int GetSourceGdiDeviceName(LUID adapterId, uint sourceId, out string? gdiDeviceName)
    {
        // default zeroes the whole packet before the header is set.
        DisplayConfigSourceDeviceName request = default;
        request.header = new DisplayConfigDeviceInfoHeader
        {
            type = DisplayConfigDeviceInfoType.GetSourceName,
            size = (uint)sizeof(DisplayConfigSourceDeviceName),
            adapterId = adapterId,
            id = sourceId,
        };
        int result = DisplayConfigGetDeviceInfo(ref request);
        // On any nonzero result the name is null, and the caller gets the error code.
        gdiDeviceName = result == 0 ? FromBuffer(request.viewGdiDeviceName, 32) : null;
        return result;
    }

    /// <summary>
    /// Reads the identity of the monitor behind a target. When it cannot be read, the result has
    /// <c>valid</c> false and no names.
    /// </summary>
    public static unsafe MonitorAdditionalInfo GetMonitorAdditionalInfo(LUID adapterId, uint targetId)
    {
        DisplayConfigTargetDeviceName request = default;
        request.header = new DisplayConfigDeviceInfoHeader
        {
            type = DisplayConfigDeviceInfoType.GetTargetName,
            size = (uint)sizeof(DisplayConfigTargetDeviceName),
            adapterId = adapterId,
            id = targetId,
        };
        // Any failure returns default, so valid is false and no names are read from the partly
        // filled packet.
        if (DisplayConfigGetDeviceInfo(ref request) != 0)
            return default;
        return new MonitorAdditionalInfo
        {
            valid = true,
            manufactureId = request.edidManufactureId,
            productCodeId = request.edidProductCodeId,
            monitorDevicePath = FromBuffer(request.monitorDevicePath, 128),
            monitorFriendlyDevice = FromBuffer(request.monitorFriendlyDeviceName, 64),
        };
    }

    /// <summary>
    /// The text of a fixed WCHAR buffer, up to its first NUL.
    /// </summary>
    internal static unsafe string FromBuffer(char* buffer, int length)
    {
        // The span covers exactly length chars, so the read never goes past the buffer. For
        // "\\.\DISPLAY1" followed by NULs, end is 12 and the string has 12 chars. With no NUL, all
        // length chars are kept.
        ReadOnlySpan<char> text = new(buffer, length);
        int end = text.IndexOf('\0');
        return new string(end < 0 ? text : text[..end]);
    }
}
