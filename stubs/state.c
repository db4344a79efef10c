/*
 * Stand-in for Windows and the monitors behind it: the shared state of user32, dxva2 and mscms.
 *
 * The state file, named by MONITORSWITCHER_STUB_STATE, has one "key value" per line; '#' starts
 * a comment line. Top-level keys:
 *   remote 0|1          whether the session is remote (GetSystemMetrics(SM_REMOTESESSION))
 *   profile NAME        an installed colour profile (one line each)
 * "monitor" starts a display target, followed by its keys:
 *   gdi \\.\DISPLAYn    the source's GDI name; targets with the same name are clones
 *   adapter LOW HIGH    the adapter LUID
 *   source ID / target ID
 *   path TEXT / name TEXT   device path and friendly name
 *   physicals N         physical monitors behind the source (the source's first target says;
 *                       default: the source's target count)
 *   caps TEXT           the capability string; without it the monitor has none
 *   vcp CODE CUR MAX    a VCP code (hex) with its current and maximum value (decimal)
 *   icc NAME            the colour profile associated as default with the source
 * Each call locks the file, reads it, and writes it back whole when it changed, so VCP writes and
 * associations are seen by later sessions; comments are not kept.
 */
#define _GNU_SOURCE
#include "winstub.h"
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

static void copy_text(char *out, size_t capacity, const char *in)
{
    snprintf(out, capacity, "%s", in);
}

static void parse(struct state *s, char *text)
{
    struct monitor *m = NULL;
    for (char *line = strtok(text, "\n"); line; line = strtok(NULL, "\n")) {
        line[strcspn(line, "\r")] = 0;
        while (*line == ' ' || *line == '\t')
            line++;
        if (*line == 0 || *line == '#')
            continue;
        char *value = line + strcspn(line, " \t");
        if (*value)
            *value++ = 0;
        if (strcmp(line, "monitor") == 0) {
            m = s->nmonitors < MAX_MONITORS ? &s->monitors[s->nmonitors++] : NULL;
            if (m)
                memset(m, 0, sizeof *m);
        } else if (strcmp(line, "remote") == 0) {
            s->remote = atoi(value);
        } else if (strcmp(line, "profile") == 0 && s->nprofiles < MAX_PROFILES) {
            copy_text(s->profiles[s->nprofiles++], TEXT_LEN, value);
        } else if (!m) {
            continue;
        } else if (strcmp(line, "gdi") == 0) {
            copy_text(m->gdi, sizeof m->gdi, value);
        } else if (strcmp(line, "adapter") == 0) {
            sscanf(value, "%u %d", &m->adapter.LowPart, &m->adapter.HighPart);
        } else if (strcmp(line, "source") == 0) {
            m->source = (uint32_t)strtoul(value, NULL, 0);
        } else if (strcmp(line, "target") == 0) {
            m->target = (uint32_t)strtoul(value, NULL, 0);
        } else if (strcmp(line, "path") == 0) {
            copy_text(m->path, sizeof m->path, value);
        } else if (strcmp(line, "name") == 0) {
            copy_text(m->name, sizeof m->name, value);
        } else if (strcmp(line, "physicals") == 0) {
            m->physicals = atoi(value);
        } else if (strcmp(line, "caps") == 0) {
            copy_text(m->caps, sizeof m->caps, value);
            m->has_caps = 1;
        } else if (strcmp(line, "icc") == 0) {
            copy_text(m->icc, sizeof m->icc, value);
        } else if (strcmp(line, "vcp") == 0 && m->nvcp < MAX_VCP) {
            struct vcp *v = &m->vcp[m->nvcp];
            if (sscanf(value, "%x %u %u", &v->code, &v->current, &v->maximum) == 3)
                m->nvcp++;
        }
    }
}

int state_open(struct state *s)
{
    memset(s, 0, sizeof *s);
    const char *path = getenv("MONITORSWITCHER_STUB_STATE");
    int fd = path ? open(path, O_RDWR) : -1;
    if (fd < 0) {
        fprintf(stderr, "winstub: no state file: set MONITORSWITCHER_STUB_STATE to a readable, writable file\n");
        return -1;
    }
    flock(fd, LOCK_EX);
    off_t size = lseek(fd, 0, SEEK_END);
    char *text = calloc(1, (size_t)size + 1);
    if (text && pread(fd, text, (size_t)size, 0) == size)
        parse(s, text);
    free(text);
    for (int i = 0; i < s->nmonitors; i++) {
        int j = 0;
        while (j < i && strcasecmp(s->monitors[j].gdi, s->monitors[i].gdi) != 0)
            j++;
        s->monitors[i].source_index = j < i ? s->monitors[j].source_index : s->nsources++;
    }
    return fd;
}

void state_close(int fd, const struct state *s, int changed)
{
    if (fd < 0)
        return;
    if (changed) {
        char *text = NULL;
        size_t length = 0;
        FILE *out = open_memstream(&text, &length);
        fprintf(out, "remote %d\n", s->remote);
        for (int i = 0; i < s->nprofiles; i++)
            fprintf(out, "profile %s\n", s->profiles[i]);
        for (int i = 0; i < s->nmonitors; i++) {
            const struct monitor *m = &s->monitors[i];
            fprintf(out, "\nmonitor\ngdi %s\nadapter %u %d\nsource %u\ntarget %u\npath %s\nname %s\n",
                    m->gdi, m->adapter.LowPart, m->adapter.HighPart, m->source, m->target, m->path, m->name);
            if (m->physicals)
                fprintf(out, "physicals %d\n", m->physicals);
            if (m->has_caps)
                fprintf(out, "caps %s\n", m->caps);
            for (int j = 0; j < m->nvcp; j++)
                fprintf(out, "vcp %02X %u %u\n", m->vcp[j].code, m->vcp[j].current, m->vcp[j].maximum);
            if (m->icc[0])
                fprintf(out, "icc %s\n", m->icc);
        }
        fclose(out);
        if (ftruncate(fd, 0) != 0 || pwrite(fd, text, length, 0) != (ssize_t)length)
            fprintf(stderr, "winstub: the state file could not be written\n");
        free(text);
    }
    flock(fd, LOCK_UN);
    close(fd);
}

void state_read(struct state *s)
{
    state_close(state_open(s), s, 0);
}

int source_target(const struct state *s, int source, int k)
{
    for (int i = 0; i < s->nmonitors; i++)
        if (s->monitors[i].source_index == source && k-- == 0)
            return i;
    return -1;
}

int source_physicals(const struct state *s, int source)
{
    int first = source_target(s, source, 0);
    if (first < 0)
        return 0;
    if (s->monitors[first].physicals > 0)
        return s->monitors[first].physicals;
    int count = 0;
    while (source_target(s, source, count) >= 0)
        count++;
    return count;
}

intptr_t hmonitor_of(int source)
{
    return 0x10000 + source + 1;
}

int source_of_hmonitor(const struct state *s, intptr_t hmonitor)
{
    intptr_t source = hmonitor - 0x10000 - 1;
    return source >= 0 && source < s->nsources ? (int)source : -1;
}

intptr_t physical_handle(int source, int k)
{
    return 0x200000 + (source << 8) + k;
}

int source_of_physical(const struct state *s, intptr_t handle, int *k)
{
    intptr_t offset = handle - physical_handle(0, 0);
    if (offset < 0)
        return -1;
    int source = (int)(offset >> 8);
    *k = (int)(offset & 0xFF);
    return source < s->nsources && *k < source_physicals(s, source) ? source : -1;
}

int monitor_of_physical(const struct state *s, intptr_t handle)
{
    int k, source = source_of_physical(s, handle, &k);
    return source < 0 ? -1 : source_target(s, source, k);
}

void to_utf16(char16_t *out, int capacity, const char *in)
{
    const unsigned char *p = (const unsigned char *)in;
    int n = 0;
    while (*p && n < capacity - 2) {
        uint32_t c = *p++;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= extra ? 0x3F >> extra : 0x7F;
        while (extra-- > 0 && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            out[n++] = (char16_t)(0xD800 + ((c - 0x10000) >> 10));
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        out[n++] = (char16_t)c;
    }
    out[n] = 0;
}

void from_utf16(char *out, int capacity, const char16_t *in)
{
    int n = 0;
    for (; *in && n < capacity - 5; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++in - 0xDC00);
        if (c < 0x80) {
            out[n++] = (char)c;
        } else if (c < 0x800) {
            out[n++] = (char)(0xC0 | c >> 6);
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[n++] = (char)(0xE0 | c >> 12);
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xF0 | c >> 18);
            out[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
}
