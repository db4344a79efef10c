namespace MonitorSwitcher.Core.Editing;

/// <summary>
/// The DPI scale state of one display, on the same two axes Windows reports it on.
/// </summary>
/// <remarks>
/// There are two numbers rather than one because they answer different questions.
/// </remarks>
/// <param name="CurrentPercent">
/// The display's effective scale after customization, or 0 when it could not be read.
/// </param>
/// <param name="RecommendedPercent">
/// The machine's own recommendation for this display, or 0 when it could not be read.
/// </param>
/// <param name="AvailablePercents">
/// The scales the system offers for this display.
/// </param>
public readonly record struct DpiScaleInfo(
    uint CurrentPercent,
    uint RecommendedPercent,
    IReadOnlyList<uint> AvailablePercents);
