namespace MonitorSwitcher.Core.Editing;

/// <summary>
/// Decodes Windows DPI-scale metadata and encodes a target scale back to the
/// relative offset that is applied. The scale ladder is a fixed table of the known
/// Windows DPI scale percentages.
/// </summary>
public static class DpiScaleLadder
{
    /// <summary>
    /// Windows DPI scale percentages we recognize. Scale offsets are signed indices
    /// into this array relative to the display's baseline index. Edit requests pass
    /// the OFFSET (signed, rel to baseline), not the percent.
    /// </summary>
    public static IReadOnlyList<uint> KnownScales { get; } =
        new uint[] { 100, 125, 150, 175, 200, 225, 250, 300, 350, 400, 450, 500 };

    /// <summary>
    /// Decodes the DPI metadata reported for a display. <paramref name="minScaleRel"/>,
    /// <paramref name="curScaleRel"/> and <paramref name="maxScaleRel"/> are signed
    /// offsets relative to the baseline index, which is the negated minimum offset.
    /// Returns the percentage at each reference point and the full list of valid
    /// percentages at or below the per-device maximum. Returns <c>null</c> when the
    /// metadata is nonsensical.
    /// </summary>
    public static DpiScaleInfo? Decode(int minScaleRel, int curScaleRel, int maxScaleRel)
    {
        // The baseline is the index of the minimum offset negated, so the minimum always lands on
        // index 0. For example, minScaleRel -2 puts the baseline at index 2, which is 150.
        int baselineIdx = -minScaleRel;
        if (baselineIdx < 0 || baselineIdx >= KnownScales.Count)
        {
            return null;
        }

        // With that baseline, curScaleRel 1 gives index 3, which is 175.
        int currentIdx = baselineIdx + curScaleRel;
        if (currentIdx < 0 || currentIdx >= KnownScales.Count)
        {
            return null;
        }

        // The maximum is clamped to the last ladder entry rather than rejected, so an oversized
        // maxScaleRel still yields a list. With baseline 2 and maxScaleRel 3, the index is 5,
        // which is 225.
        int maxIdx = Math.Min(baselineIdx + maxScaleRel, KnownScales.Count - 1);
        if (maxIdx < 0)
        {
            return null;
        }

        // The list starts at index 0, which is the minimum offset, so every entry from the minimum
        // up to the clamped maximum is included.
        var supported = new uint[maxIdx + 1];
        for (int i = 0; i <= maxIdx; i++)
        {
            supported[i] = KnownScales[i];
        }

        return new DpiScaleInfo(
            KnownScales[currentIdx],
            KnownScales[baselineIdx],
            supported);
    }

    /// <summary>
    /// Translates a target scale percentage to the signed DPI offset relative to the
    /// display's baseline. Returns <c>null</c> if the percentage is not in the ladder
    /// or the offset lies outside the device-reported range.
    /// </summary>
    public static int? EncodeOffset(uint desiredPercent, int minScaleRel, int maxScaleRel)
    {
        int? desiredIdx = null;
        for (int i = 0; i < KnownScales.Count; i++)
        {
            if (KnownScales[i] == desiredPercent)
            {
                desiredIdx = i;
                break;
            }
        }
        if (desiredIdx == null)
        {
            return null;
        }

        // This must match the baseline rule in Decode, or the offsets the two methods produce
        // would disagree.
        int baselineIdx = -minScaleRel;
        int offset = desiredIdx.Value - baselineIdx;
        // For example, 200 with minScaleRel -2 gives 4 - 2 = 2. That is rejected if maxScaleRel is
        // below 2.
        if (offset < minScaleRel || offset > maxScaleRel)
        {
            return null;
        }

        return offset;
    }
}
