namespace MonitorSwitcher.Core.Scenes;

/// <summary>
/// The outcome of applying a scene's picture settings to the monitors.
/// </summary>
/// <param name="Reason">
/// Set when nothing could be applied at all.
/// </param>
/// <param name="Warning">
/// Set when some settings were applied and others were not, for example because
/// a certain TV was switched off at the time.
/// </param>
public readonly record struct SceneApplyResult(bool Succeeded, string? Reason, string? Warning = null)
{
    /// <summary>
    /// A success with no warning means every resolved setting was either already in place or
    /// written without error.
    /// </summary>
    public static SceneApplyResult Success(string? warning = null) => new(true, null, warning);

    /// <summary>
    /// Warning is always null on a failure; the reason alone describes it.
    /// </summary>
    public static SceneApplyResult Failed(string reason) => new(false, reason);
}
