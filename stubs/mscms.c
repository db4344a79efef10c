/*
 * Stand-in for Windows' mscms.dll, for MonitorSwitcher.Core on Linux: the colour profile
 * association call, answered from the state file (see state.c). An installed profile becomes the
 * "icc" of every target of the source; the answer is an HRESULT, as in Windows.
 */
#include "winstub.h"
#include <string.h>

EXPORT int32_t ColorProfileAddDisplayAssociation(uint32_t scope, const char16_t *profileName, LUID targetAdapterId,
                                                 uint32_t sourceId, int setAsDefault, int associateAsAdvancedColor)
{
    (void)scope;
    (void)setAsDefault;
    (void)associateAsAdvancedColor;
    if (!profileName)
        return E_INVALIDARG;
    char name[TEXT_LEN];
    from_utf16(name, sizeof name, profileName);

    struct state s;
    int fd = state_open(&s);
    int installed = 0, associated = 0, changed = 0;
    for (int i = 0; i < s.nprofiles; i++)
        installed |= strcmp(s.profiles[i], name) == 0;
    for (int i = 0; installed && i < s.nmonitors; i++) {
        struct monitor *m = &s.monitors[i];
        if (m->adapter.LowPart == targetAdapterId.LowPart && m->adapter.HighPart == targetAdapterId.HighPart && m->source == sourceId) {
            changed |= strcmp(m->icc, name) != 0;
            strcpy(m->icc, name);
            associated = 1;
        }
    }
    state_close(fd, &s, changed);
    return !installed ? HRESULT_FILE_NOT_FOUND : !associated ? E_INVALIDARG : 0;
}
