/*
 * Exposes IsRemote, which calls user32's GetSystemMetrics with a fixed index and reports true for
 * any nonzero reply.
 */
using System.Runtime.InteropServices;

namespace MonitorSwitcher.Core.Interop
{
    public static partial class SystemSession
    {
        [LibraryImport("user32.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static partial int GetSystemMetrics(int nIndex);

        public static bool IsRemote => GetSystemMetrics(0x1000) != 0;
    }
}
