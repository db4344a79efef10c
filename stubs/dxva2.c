/*
 * Stand-in for Windows' dxva2.dll and the monitors behind it, for MonitorSwitcher.Core on Linux:
 * the physical monitor, VCP and capability calls of the monitor configuration API, answered from
 * the state file (see state.c). Physical monitor k of a source is that source's k-th target.
 */
#include "winstub.h"
#include <errno.h>
#include <string.h>

typedef struct { intptr_t hPhysicalMonitor; char16_t szPhysicalMonitorDescription[128]; } PHYSICAL_MONITOR;

static struct vcp *find_vcp(struct monitor *m, uint8_t code)
{
    for (int i = 0; i < m->nvcp; i++)
        if (m->vcp[i].code == code)
            return &m->vcp[i];
    return NULL;
}

EXPORT int GetNumberOfPhysicalMonitorsFromHMONITOR(intptr_t monitor, uint32_t *count)
{
    struct state s;
    state_read(&s);
    int source = source_of_hmonitor(&s, monitor);
    if (source < 0 || !count) {
        errno = source < 0 ? ERROR_INVALID_MONITOR_HANDLE : ERROR_INVALID_PARAMETER;
        return 0;
    }
    *count = (uint32_t)source_physicals(&s, source);
    return 1;
}

EXPORT int GetPhysicalMonitorsFromHMONITOR(intptr_t monitor, uint32_t count, PHYSICAL_MONITOR *monitors)
{
    struct state s;
    state_read(&s);
    int source = source_of_hmonitor(&s, monitor);
    if (source < 0 || !monitors || count != (uint32_t)source_physicals(&s, source)) {
        errno = source < 0 ? ERROR_INVALID_MONITOR_HANDLE : ERROR_INVALID_PARAMETER;
        return 0;
    }
    for (uint32_t k = 0; k < count; k++) {
        int target = source_target(&s, source, (int)k);
        monitors[k].hPhysicalMonitor = physical_handle(source, (int)k);
        to_utf16(monitors[k].szPhysicalMonitorDescription, 128, target >= 0 ? s.monitors[target].name : "Generic PnP Monitor");
    }
    return 1;
}

EXPORT int DestroyPhysicalMonitors(uint32_t count, PHYSICAL_MONITOR *monitors)
{
    struct state s;
    state_read(&s);
    for (uint32_t i = 0; i < count; i++) {
        int k;
        if (source_of_physical(&s, monitors[i].hPhysicalMonitor, &k) < 0) {
            errno = ERROR_INVALID_HANDLE;
            return 0;
        }
    }
    return 1;
}

/* Opens the state and finds the monitor and VCP code behind a handle; sets errno when either is
   missing. */
static struct vcp *open_vcp(struct state *s, int *fd, intptr_t handle, uint8_t code)
{
    *fd = state_open(s);
    int monitor = monitor_of_physical(s, handle);
    struct vcp *v = monitor < 0 ? NULL : find_vcp(&s->monitors[monitor], code);
    if (!v)
        errno = monitor < 0 ? ERROR_GRAPHICS_INVALID_PHYSICAL_MONITOR_HANDLE : ERROR_GRAPHICS_DDCCI_VCP_NOT_SUPPORTED;
    return v;
}

EXPORT int GetVCPFeatureAndVCPReply(intptr_t handle, uint8_t code, uint32_t *codeType, uint32_t *current, uint32_t *maximum)
{
    struct state s;
    int fd;
    struct vcp *v = open_vcp(&s, &fd, handle, code);
    if (v && current && maximum) {
        if (codeType)
            *codeType = 1; /* MC_SET_PARAMETER */
        *current = v->current;
        *maximum = v->maximum;
    } else if (v) {
        errno = ERROR_INVALID_PARAMETER;
        v = NULL;
    }
    state_close(fd, &s, 0);
    return v != NULL;
}

EXPORT int SetVCPFeature(intptr_t handle, uint8_t code, uint32_t value)
{
    struct state s;
    int fd;
    struct vcp *v = open_vcp(&s, &fd, handle, code);
    if (v)
        v->current = value;
    state_close(fd, &s, v != NULL);
    return v != NULL;
}

/* Opens the state and finds the capability string behind a handle; sets errno when there is
   none. */
static const char *open_caps(struct state *s, int *fd, intptr_t handle)
{
    *fd = state_open(s);
    int monitor = monitor_of_physical(s, handle);
    if (monitor < 0 || !s->monitors[monitor].has_caps) {
        errno = monitor < 0 ? ERROR_GRAPHICS_INVALID_PHYSICAL_MONITOR_HANDLE : ERROR_GRAPHICS_I2C_ERROR_RECEIVING_DATA;
        return NULL;
    }
    return s->monitors[monitor].caps;
}

EXPORT int GetCapabilitiesStringLength(intptr_t handle, uint32_t *length)
{
    struct state s;
    int fd;
    const char *caps = open_caps(&s, &fd, handle);
    if (caps && length)
        *length = (uint32_t)strlen(caps) + 1;
    state_close(fd, &s, 0);
    return caps && length;
}

EXPORT int CapabilitiesRequestAndCapabilitiesReply(intptr_t handle, char *buffer, uint32_t length)
{
    struct state s;
    int fd;
    const char *caps = open_caps(&s, &fd, handle);
    int ok = caps && buffer && length >= strlen(caps) + 1;
    if (ok)
        memcpy(buffer, caps, strlen(caps) + 1);
    else if (caps)
        errno = ERROR_INVALID_PARAMETER;
    state_close(fd, &s, 0);
    return ok;
}
