/*
 * Stand-in for Windows and the monitors behind it, for MonitorSwitcher.Core on Linux.
 * It is not Windows: it answers the user32, dxva2 and mscms calls that the library imports,
 * from a plain text state file named by MONITORSWITCHER_STUB_STATE (format in state.c).
 */
#ifndef WINSTUB_H
#define WINSTUB_H

#include <stdint.h>
#include <uchar.h>

#define EXPORT __attribute__((visibility("default")))

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_MONITOR_HANDLE 1461
#define ERROR_GRAPHICS_I2C_ERROR_RECEIVING_DATA ((int)0xC0262583)
#define ERROR_GRAPHICS_DDCCI_VCP_NOT_SUPPORTED ((int)0xC0262584)
#define ERROR_GRAPHICS_INVALID_PHYSICAL_MONITOR_HANDLE ((int)0xC026258C)
#define E_INVALIDARG ((int32_t)0x80070057)
#define HRESULT_FILE_NOT_FOUND ((int32_t)0x80070002)

typedef struct { uint32_t LowPart; int32_t HighPart; } LUID;

#define MAX_MONITORS 16
#define MAX_VCP 64
#define MAX_PROFILES 32
#define TEXT_LEN 512

struct vcp { unsigned code, current, maximum; };

/* One display target: the monitor behind one path. Targets that share a GDI name are clones of
   one source. */
struct monitor {
    char gdi[64];
    LUID adapter;
    uint32_t source, target;
    char path[TEXT_LEN], name[TEXT_LEN], caps[2048], icc[TEXT_LEN];
    int has_caps, physicals, nvcp;
    int source_index; /* sources are numbered by the first appearance of their GDI name */
    struct vcp vcp[MAX_VCP];
};

struct state {
    int remote, nprofiles, nmonitors, nsources;
    char profiles[MAX_PROFILES][TEXT_LEN];
    struct monitor monitors[MAX_MONITORS];
};

/* Opens and locks the state file and reads it; returns the open descriptor or -1. */
int state_open(struct state *s);
/* Writes the state back when changed is set, then unlocks and closes. */
void state_close(int fd, const struct state *s, int changed);
/* Reads the state for a call that changes nothing. */
void state_read(struct state *s);

/* The k-th target of source index, or -1. */
int source_target(const struct state *s, int source, int k);
int source_physicals(const struct state *s, int source);

/* HMONITOR and physical monitor handles. */
intptr_t hmonitor_of(int source);
int source_of_hmonitor(const struct state *s, intptr_t hmonitor);
intptr_t physical_handle(int source, int k);
/* The source of a physical handle that the source hands out, with its k; -1 for any other. */
int source_of_physical(const struct state *s, intptr_t handle, int *k);
/* The monitor behind a physical handle, or -1. */
int monitor_of_physical(const struct state *s, intptr_t handle);

void to_utf16(char16_t *out, int capacity, const char *in);
void from_utf16(char *out, int capacity, const char16_t *in);

#endif
