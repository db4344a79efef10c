using System.ComponentModel;
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Profiles;

/// <summary>
/// The outcome of applying a display profile.
/// </summary>
/// <param name="Reason">
/// Set when the profile could not be applied.
/// </param>
/// <param name="Warning">
/// Set when the profile was applied but something along with it was not.
/// </param>
public readonly record struct ProfileApplyResult(bool Succeeded, string? Reason, string? Warning = null)
{
    public static ProfileApplyResult Success(string? warning = null) => new(true, null, warning);

    public static ProfileApplyResult Failed(string reason) => new(false, reason);

    /// <summary>
    /// Used when the apply call itself was refused, as opposed to the validation-only call below.
    /// </summary>
    public static ProfileApplyResult FromStatus(long status) =>
        Failed(DescribeStatus("Windows rejected the display configuration", status));

    public static ProfileApplyResult FromValidationStatus(long status) =>
        Failed(DescribeStatus("The display configuration failed validation, so no changes were made", status));

    private static string DescribeStatus(string lead, long status)
    {
        // Win32Exception turns the status code into the system message text for that error.
        string description = new Win32Exception((int)status).Message;
        string message = $"{lead}: {description} (error {status}).";
        // In a remote session the saved outputs usually do not exist, so the hint explains the
        // likely cause of the rejection.
        if (SystemSession.IsRemote)
        {
            message = message + "\r\n" + "\r\n"
                + "This is a remote session. Only the remote display adapter's virtual screen is attached, so a profile saved at the machine itself names outputs that do not exist here. Apply it from the console session instead.";
        }
        return message;
    }
}
