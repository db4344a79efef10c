/*
 * Capability strings keyed by device path, stored in batches, read singly.
 */
namespace MonitorSwitcher.Core.Ddc;

public interface IDdcCapabilitiesCache
{
    string? Get(string devicePath);
    void Store(IReadOnlyDictionary<string, string> entries);
}
