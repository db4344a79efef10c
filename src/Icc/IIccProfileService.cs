/*
 * Makes a profile file the default for one adapter's display source.
 */
using MonitorSwitcher.Core.Interop;

namespace MonitorSwitcher.Core.Icc;

public interface IIccProfileService
{
    int SetDisplayDefault(CCDWrapper.LUID adapterId, uint sourceId, string profileFileName);
}
