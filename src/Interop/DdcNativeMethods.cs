/*
 * Wraps the Win32 calls that enumerate display monitors and drive DDC/CI. GetDisplayMonitors
 * collects HMONITOR handles through an unmanaged callback and pairs each handle with its GDI
 * device name. GetPhysicalMonitors turns one HMONITOR into physical monitor handles, which the VCP
 * and capability calls take and DestroyPhysicalMonitors releases. On failure each wrapper returns
 * the last error recorded by its SetLastError import. Output arrays are then left empty and the
 * capability string null.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace MonitorSwitcher.Core.Interop;

/// <summary>
/// DDC/CI over the monitor configuration API of dxva2, and the display monitors of user32 that
/// it starts from. Each method returns 0 or the Win32 error.
/// </summary>
internal static unsafe partial class DdcNativeMethods
{
    /// <summary>
    /// The native layout is a handle followed by a 128-WCHAR description.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativePhysicalMonitor
    {
        public nint hPhysicalMonitor;
        public fixed char szPhysicalMonitorDescription[128];
    }

    /// <summary>
    /// Pairs an HMONITOR with its GDI name, such as \\.\DISPLAY1.
    /// </summary>
    internal readonly record struct DisplayMonitorHandle(nint Monitor, string GdiDeviceName);

    [StructLayout(LayoutKind.Sequential)]
    private struct Rect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct MonitorInfoEx
    {
        public uint cbSize;
        public Rect rcMonitor;
        public Rect rcWork;
        public uint dwFlags;
        public fixed char szDevice[32];
    }

    public static int GetDisplayMonitors(out DisplayMonitorHandle[] displayMonitors)
    {
        displayMonitors = [];
        List<nint> found = [];
        // The GCHandle lets the unmanaged callback reach the managed list through one
        // pointer-sized value. It is freed in finally even when enumeration fails.
        GCHandle list = GCHandle.Alloc(found);
        try
        {
            // On failure the error is returned and displayMonitors stays empty.
            if (!EnumDisplayMonitors(0, 0, &CollectMonitor, GCHandle.ToIntPtr(list)))
                return Marshal.GetLastPInvokeError();
        }
        finally
        {
            list.Free();
        }

        DisplayMonitorHandle[] result = new DisplayMonitorHandle[found.Count];
        for (int i = 0; i < found.Count; i++)
        {
            // cbSize must be the full 4 + 16 + 16 + 4 + 64 = 104 bytes so that GetMonitorInfoW
            // also fills szDevice.
            MonitorInfoEx info = new() { cbSize = (uint)sizeof(MonitorInfoEx) };
            // A failure on any one monitor returns the error and drops every handle found so far.
            if (!GetMonitorInfoW(found[i], ref info))
                return Marshal.GetLastPInvokeError();
            result[i] = new DisplayMonitorHandle(found[i], CCDWrapper.FromBuffer(info.szDevice, 32));
        }
        displayMonitors = result;
        return 0;
    }

    public static int GetPhysicalMonitors(nint monitor, out NativePhysicalMonitor[] physicalMonitors)
    {
        physicalMonitors = [];
        if (!GetNumberOfPhysicalMonitorsFromHMONITOR(monitor, out uint count))
            return Marshal.GetLastPInvokeError();
        NativePhysicalMonitor[] result = new NativePhysicalMonitor[count];
        // A count of zero skips the second call and succeeds with an empty array.
        if (count > 0 && !GetPhysicalMonitorsFromHMONITOR(monitor, count, result))
            return Marshal.GetLastPInvokeError();
        physicalMonitors = result;
        return 0;
    }

    /// <summary>
    /// Releases every handle in the array, using its length as the count.
    /// </summary>
    public static int DestroyPhysicalMonitors(NativePhysicalMonitor[] physicalMonitors) =>
        DestroyPhysicalMonitors((uint)physicalMonitors.Length, physicalMonitors) ? 0 : Marshal.GetLastPInvokeError();

    /// <summary>
    /// The code-type argument is passed as 0, so the type of the VCP code is not read back.
    /// </summary>
    public static int GetVcpFeature(nint physicalMonitor, byte vcpCode, out uint current, out uint maximum) =>
        GetVCPFeatureAndVCPReply(physicalMonitor, vcpCode, 0, out current, out maximum) ? 0 : Marshal.GetLastPInvokeError();

    public static int SetVcpFeature(nint physicalMonitor, byte vcpCode, uint value) =>
        SetVCPFeature(physicalMonitor, vcpCode, value) ? 0 : Marshal.GetLastPInvokeError();

    /// <summary>
    /// The capability string is ASCII; its length counts the closing NUL.
    /// </summary>
    public static int GetCapabilitiesString(nint physicalMonitor, out string? capabilities)
    {
        capabilities = null;
        if (!GetCapabilitiesStringLength(physicalMonitor, out uint length))
            return Marshal.GetLastPInvokeError();
        // The length counts the closing NUL, so a length of 56 holds 55 characters.
        byte[] buffer = new byte[length];
        if (!CapabilitiesRequestAndCapabilitiesReply(physicalMonitor, buffer, length))
            return Marshal.GetLastPInvokeError();
        // The text is cut at the first NUL; if there is none, the whole buffer is decoded.
        int end = Array.IndexOf(buffer, (byte)0);
        capabilities = Encoding.ASCII.GetString(buffer, 0, end < 0 ? buffer.Length : end);
        return 0;
    }

    /// <summary>
    /// UnmanagedCallersOnly lets its address be passed as a function pointer. data is the GCHandle
    /// pointer to the list.
    /// </summary>
    [UnmanagedCallersOnly]
    private static int CollectMonitor(nint monitor, nint hdc, nint clip, nint data)
    {
        ((List<nint>)GCHandle.FromIntPtr(data).Target!).Add(monitor);
        // Returning 1 (TRUE) keeps the enumeration going over every monitor.
        return 1;
    }

    [LibraryImport("user32.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool EnumDisplayMonitors(nint hdc, nint clip, delegate* unmanaged<nint, nint, nint, nint, int> callback, nint data);

    [LibraryImport("user32.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool GetMonitorInfoW(nint monitor, ref MonitorInfoEx info);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool GetNumberOfPhysicalMonitorsFromHMONITOR(nint monitor, out uint count);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool GetPhysicalMonitorsFromHMONITOR(nint monitor, uint count, [Out] NativePhysicalMonitor[] physicalMonitors);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool DestroyPhysicalMonitors(uint count, NativePhysicalMonitor[] physicalMonitors);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool GetVCPFeatureAndVCPReply(nint physicalMonitor, byte vcpCode, nint codeType, out uint current, out uint maximum);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool SetVCPFeature(nint physicalMonitor, byte vcpCode, uint value);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool GetCapabilitiesStringLength(nint physicalMonitor, out uint length);

    [LibraryImport("dxva2.dll", SetLastError = true)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static partial bool CapabilitiesRequestAndCapabilitiesReply(nint physicalMonitor, [Out] byte[] capabilities, uint length);
}
