/*
 * Stand-in for Windows' user32.dll and the monitors behind it, for MonitorSwitcher.Core on Linux:
 * the display configuration (CCD) and display monitor calls that the library imports, answered
 * from the state file (see state.c). Each source is shown as a 1920x1080 desktop, left to right.
 */
#include "winstub.h"
#include <errno.h>
#include <stddef.h>
#include <string.h>

#define SM_REMOTESESSION 0x1000
#define QDC_DATABASE_CURRENT 0x4
#define DISPLAYCONFIG_DEVICE_INFO_GET_SOURCE_NAME 1
#define DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME 2

typedef struct { uint32_t Numerator, Denominator; } RATIONAL;
typedef struct { uint32_t cx, cy; } REGION;
typedef struct { int32_t x, y; } POINTL;
typedef struct { int32_t left, top, right, bottom; } RECT;

typedef struct {
    struct { LUID adapterId; uint32_t id, modeInfoIdx, statusFlags; } sourceInfo;
    struct {
        LUID adapterId;
        uint32_t id, modeInfoIdx, outputTechnology, rotation, scaling;
        RATIONAL refreshRate;
        uint32_t scanLineOrdering;
        int32_t targetAvailable;
        uint32_t statusFlags;
    } targetInfo;
    uint32_t flags;
} PATH_INFO;

typedef struct {
    uint32_t infoType, id;
    LUID adapterId;
    union {
        struct {
            uint64_t pixelRate;
            RATIONAL hSyncFreq, vSyncFreq;
            REGION activeSize, totalSize;
            uint32_t videoStandard, scanLineOrdering;
        } targetMode;
        struct { uint32_t width, height, pixelFormat; POINTL position; } sourceMode;
    };
} MODE_INFO;

typedef struct { uint32_t type, size; LUID adapterId; uint32_t id; } HEADER;
typedef struct { HEADER header; char16_t viewGdiDeviceName[32]; } SOURCE_DEVICE_NAME;
typedef struct {
    HEADER header;
    uint32_t flags, outputTechnology;
    uint16_t edidManufactureId, edidProductCodeId;
    uint32_t connectorInstance;
    char16_t monitorFriendlyDeviceName[64], monitorDevicePath[128];
} TARGET_DEVICE_NAME;

typedef struct { uint32_t cbSize; RECT rcMonitor, rcWork; uint32_t dwFlags; char16_t szDevice[32]; } MONITORINFOEXW;

_Static_assert(sizeof(PATH_INFO) == 72, "DISPLAYCONFIG_PATH_INFO");
_Static_assert(sizeof(MODE_INFO) == 64, "DISPLAYCONFIG_MODE_INFO");
_Static_assert(sizeof(TARGET_DEVICE_NAME) == 420, "DISPLAYCONFIG_TARGET_DEVICE_NAME");
_Static_assert(sizeof(MONITORINFOEXW) == 104, "MONITORINFOEXW");

static int same_luid(LUID a, LUID b)
{
    return a.LowPart == b.LowPart && a.HighPart == b.HighPart;
}

static RECT desktop_of(int source)
{
    return (RECT){ 1920 * source, 0, 1920 * (source + 1), 1080 };
}

EXPORT int GetSystemMetrics(int index)
{
    struct state s;
    state_read(&s);
    return index == SM_REMOTESESSION ? s.remote : 0;
}

EXPORT int32_t GetDisplayConfigBufferSizes(uint32_t flags, uint32_t *numPaths, uint32_t *numModes)
{
    (void)flags;
    if (!numPaths || !numModes)
        return ERROR_INVALID_PARAMETER;
    struct state s;
    state_read(&s);
    *numPaths = (uint32_t)s.nmonitors;
    *numModes = (uint32_t)(s.nmonitors + s.nsources);
    return ERROR_SUCCESS;
}

/* Target modes come first, one a path, then one source mode a source. */
EXPORT int32_t QueryDisplayConfig(uint32_t flags, uint32_t *numPaths, PATH_INFO *paths, uint32_t *numModes,
                                  MODE_INFO *modes, void *currentTopologyId)
{
    if (!numPaths || !paths || !numModes || !modes || (currentTopologyId && !(flags & QDC_DATABASE_CURRENT)))
        return ERROR_INVALID_PARAMETER;
    struct state s;
    state_read(&s);
    if (*numPaths < (uint32_t)s.nmonitors || *numModes < (uint32_t)(s.nmonitors + s.nsources))
        return ERROR_INSUFFICIENT_BUFFER;
    for (int i = 0; i < s.nmonitors; i++) {
        const struct monitor *m = &s.monitors[i];
        PATH_INFO *p = &paths[i];
        memset(p, 0, sizeof *p);
        p->sourceInfo.adapterId = m->adapter;
        p->sourceInfo.id = m->source;
        p->sourceInfo.modeInfoIdx = (uint32_t)(s.nmonitors + m->source_index);
        p->sourceInfo.statusFlags = 1;
        p->targetInfo.adapterId = m->adapter;
        p->targetInfo.id = m->target;
        p->targetInfo.modeInfoIdx = (uint32_t)i;
        p->targetInfo.outputTechnology = 10;
        p->targetInfo.rotation = 1;
        p->targetInfo.scaling = 1;
        p->targetInfo.refreshRate = (RATIONAL){ 60, 1 };
        p->targetInfo.scanLineOrdering = 1;
        p->targetInfo.targetAvailable = 1;
        p->targetInfo.statusFlags = 1;
        p->flags = 1;

        MODE_INFO *t = &modes[i];
        memset(t, 0, sizeof *t);
        t->infoType = 2;
        t->id = m->target;
        t->adapterId = m->adapter;
        t->targetMode.pixelRate = 148500000;
        t->targetMode.hSyncFreq = (RATIONAL){ 67500, 1 };
        t->targetMode.vSyncFreq = (RATIONAL){ 60, 1 };
        t->targetMode.activeSize = (REGION){ 1920, 1080 };
        t->targetMode.totalSize = (REGION){ 2200, 1125 };
        t->targetMode.videoStandard = 255;
        t->targetMode.scanLineOrdering = 1;

        if (source_target(&s, m->source_index, 0) == i) {
            MODE_INFO *src = &modes[s.nmonitors + m->source_index];
            memset(src, 0, sizeof *src);
            src->infoType = 1;
            src->id = m->source;
            src->adapterId = m->adapter;
            src->sourceMode.width = 1920;
            src->sourceMode.height = 1080;
            src->sourceMode.pixelFormat = 4;
            src->sourceMode.position = (POINTL){ desktop_of(m->source_index).left, 0 };
        }
    }
    *numPaths = (uint32_t)s.nmonitors;
    *numModes = (uint32_t)(s.nmonitors + s.nsources);
    return ERROR_SUCCESS;
}

EXPORT int32_t DisplayConfigGetDeviceInfo(HEADER *packet)
{
    if (!packet)
        return ERROR_INVALID_PARAMETER;
    int source = packet->type == DISPLAYCONFIG_DEVICE_INFO_GET_SOURCE_NAME && packet->size == sizeof(SOURCE_DEVICE_NAME);
    int target = packet->type == DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME && packet->size == sizeof(TARGET_DEVICE_NAME);
    if (!source && !target)
        return ERROR_INVALID_PARAMETER;
    struct state s;
    state_read(&s);
    for (int i = 0; i < s.nmonitors; i++) {
        const struct monitor *m = &s.monitors[i];
        if (!same_luid(m->adapter, packet->adapterId) || packet->id != (source ? m->source : m->target))
            continue;
        if (source) {
            to_utf16(((SOURCE_DEVICE_NAME *)packet)->viewGdiDeviceName, 32, m->gdi);
        } else {
            TARGET_DEVICE_NAME *name = (TARGET_DEVICE_NAME *)packet;
            name->flags = 1; /* friendly name from EDID */
            name->outputTechnology = 10;
            name->edidManufactureId = name->edidProductCodeId = 0;
            name->connectorInstance = 1;
            to_utf16(name->monitorFriendlyDeviceName, 64, m->name);
            to_utf16(name->monitorDevicePath, 128, m->path);
        }
        return ERROR_SUCCESS;
    }
    return ERROR_INVALID_PARAMETER;
}

typedef int (*MONITORENUMPROC)(intptr_t monitor, intptr_t hdc, RECT *rect, intptr_t data);

EXPORT int EnumDisplayMonitors(intptr_t hdc, const RECT *clip, MONITORENUMPROC callback, intptr_t data)
{
    (void)clip;
    if (!callback) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    struct state s;
    state_read(&s);
    for (int i = 0; i < s.nsources; i++) {
        RECT rect = desktop_of(i);
        if (!callback(hmonitor_of(i), hdc, &rect, data))
            break;
    }
    return 1;
}

EXPORT int GetMonitorInfoW(intptr_t monitor, MONITORINFOEXW *info)
{
    struct state s;
    state_read(&s);
    int source = source_of_hmonitor(&s, monitor);
    if (source < 0) {
        errno = ERROR_INVALID_MONITOR_HANDLE;
        return 0;
    }
    if (!info || (info->cbSize != sizeof *info && info->cbSize != offsetof(MONITORINFOEXW, szDevice))) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    info->rcMonitor = info->rcWork = desktop_of(source);
    info->dwFlags = source == 0; /* MONITORINFOF_PRIMARY */
    if (info->cbSize == sizeof *info)
        to_utf16(info->szDevice, 32, s.monitors[source_target(&s, source, 0)].gdi);
    return 1;
}
