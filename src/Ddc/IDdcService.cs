/*
 * Opens a disposable session that lists monitors and warnings; VCP codes are then read or set per
 * monitor while it stays open.
 */
namespace MonitorSwitcher.Core.Ddc;

public interface IDdcService
{
    IDdcSession OpenSession(bool fetchCapabilities = true);
}

public interface IDdcSession : IDisposable
{
    IReadOnlyList<DdcMonitor> Monitors { get; }
    IReadOnlyList<string> Warnings { get; }
    DdcVcpReadResult TryRead(DdcMonitor monitor, byte vcpCode);
    int TrySet(DdcMonitor monitor, byte vcpCode, uint value);
}
