using System.Collections.Generic;

namespace MonitorSwitcher.Core.Ddc;

/// <summary>
/// The part of a monitor's MCCS capability string that actuators need: which VCP codes
/// the monitor really implements and, for NON_CONTINUOUS codes, which values it accepts.
/// </summary>
public sealed class MccsCapabilities
{
    /// <summary>The model advertised in the <c>(model(...))</c> segment, when present.</summary>
    private readonly string? model;

    /// <summary>Nothing parsed — also returned when the capability string could not be parsed.</summary>
    public static MccsCapabilities Empty { get; } = new(null, new Dictionary<byte, IReadOnlyList<uint>>());

    /// <summary>True when nothing was parsed.</summary>
    public bool IsEmpty => vcpCodes.Count == 0;

    /// <summary>
    /// A code maps to null when the monitor lists no value group for it, and to an empty list for
    /// an empty group such as 14().
    /// </summary>
    private readonly Dictionary<byte, IReadOnlyList<uint>> vcpCodes;

    internal MccsCapabilities(string? model, Dictionary<byte, IReadOnlyList<uint>> vcpCodes)
    {
        this.model = model;
        this.vcpCodes = vcpCodes;
    }

    /// <summary>Whether the monitor advertises the VCP code at all.</summary>
    public bool Supports(byte vcpCode)
    {
        return vcpCodes.ContainsKey(vcpCode);
    }

    /// <summary>
    /// The values the monitor declares for a NON_CONTINUOUS code. <c>null</c> when the
    /// code is continuous — no discrete values are declared and none should be invented.
    /// </summary>
    public IReadOnlyList<uint>? AllowedValues(byte vcpCode)
    {
        // Returns null both for continuous codes and for codes the monitor does not advertise;
        // Supports tells the two apart.
        return vcpCodes.TryGetValue(vcpCode, out IReadOnlyList<uint>? values) ? values : null;
    }
}
