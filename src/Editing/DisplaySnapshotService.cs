using System.Globalization;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Editing;

/// <summary>
/// Builds a <see cref="DisplaySnapshot"/> of the live desktop.
/// </summary>
public sealed class DisplaySnapshotService
{
    /// <returns>
    /// The 1-based display number, or 0 when the name is not in the expected form.
    /// </returns>
    /// <remarks>
    /// Anything not of the form "\\.\DISPLAY" followed by a positive number is
    /// rejected outright: guessing a number from an unexpected shape would attach
    /// one monitor's settings to another.
    /// </remarks>
    internal static int TryParseDisplayNumber(string? gdiDeviceName)
    {
        const string prefix = @"\\.\DISPLAY";
        if (string.IsNullOrEmpty(gdiDeviceName) || !gdiDeviceName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            return 0;

        // Parsing the rest as a number accepts only the digits after the prefix; "\\.\DISPLAY0", a
        // sign, white space or a trailing suffix gives 0.
        if (!int.TryParse(gdiDeviceName.AsSpan(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out int number) || number <= 0)
            return 0;

        return number;
    }
}
