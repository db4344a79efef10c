using System.Globalization;

namespace MonitorSwitcher.Core.Scenes;

/// <summary>
/// Resolves which of a scene's settings actually apply at a given time of day.
/// </summary>
public static class SceneSchedule
{
    private const string TimeFormat = "HH:mm";

    /// <summary>
    /// The monitor entries to apply right now: those of the variant whose time
    /// window contains <paramref name="now"/>, or the scene's base entries when no
    /// variant does.
    /// </summary>
    public static SceneMonitorSettings[] SettingsFor(Scene scene, TimeOnly now)
    {
        ArgumentNullException.ThrowIfNull(scene);

        SceneVariant? active = FindActiveVariant(scene, now);
        // A variant replaces the base entries entirely; base entries are not merged into it.
        return active?.monitors ?? scene.monitors;
    }

    /// <summary>
    /// Parses a variant's <c>from</c>/<c>until</c> value, which must be
    /// <c>HH:mm</c>: a 24-hour clock, zero-padded, with nothing after it.
    /// </summary>
    public static bool TryParseTime(string? text, out TimeOnly time)
    {
        // ParseExact rather than Parse: Parse would also accept every format a
        // culture happens to treat as a time of day, and a schedule edited by hand
        // should have exactly one spelling that works.
        return TimeOnly.TryParseExact(text, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
    }

    private static SceneVariant? FindActiveVariant(Scene scene, TimeOnly now)
    {
        // Variants are checked in file order and the first active one wins, so overlapping windows
        // resolve to the earlier variant.
        foreach (SceneVariant variant in scene.variants ?? [])
        {
            if (IsActive(variant, now))
                return variant;
        }
        return null;
    }

    private static bool IsActive(SceneVariant variant, TimeOnly now)
    {
        // A variant with an unparsable time is never active rather than failing the whole scene.
        if (!TryParseTime(variant.from, out TimeOnly from) || !TryParseTime(variant.until, out TimeOnly until))
            return false;

        // from == until is ambiguous between "always" and "never", so it is taken
        // to mean always.
        if (from == until)
            return true;

        // The end is exclusive: with 19:00 to 08:00, 08:00 itself falls outside and 19:00 inside.
        return from < until
            ? now >= from && now < until
            : now >= from || now < until; // Window crosses midnight, from 19:00 to 08:00.
    }
}
