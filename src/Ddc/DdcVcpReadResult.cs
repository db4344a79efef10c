namespace MonitorSwitcher.Core.Ddc;

/// <summary>
/// Result of a VESA DDC/CI VCP read operation:
/// current register value, its maximum and an error code.
/// </summary>
/// <param name="Success">True when the read succeeded.</param>
/// <param name="Current">Current value read.</param>
/// <param name="Maximum">Maximum value reported by the monitor.</param>
/// <param name="Error">Error code of the read.</param>
public readonly record struct DdcVcpReadResult(bool Success, uint Current, uint Maximum, int Error);
