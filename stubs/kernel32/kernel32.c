/* Stand-in for kernel32's CreateFileW under Mono (mapped by Siemens.Welrator.Hmi.WinCCIDB.CSV.dll.config).
 * It opens the file for writing; with share mode 0 it takes a non-blocking exclusive flock, so a file
 * that another process holds locked is refused. It answers INVALID_HANDLE_VALUE (-1) when the file
 * can't be opened or is locked. Mono's close of such a handle does nothing, so the descriptor is
 * closed here and a value that is neither 0 nor -1 is handed back. */
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <sys/file.h>
#include <unistd.h>

#define GENERIC_WRITE 0x40000000u

/* UTF-16 (as Mono marshals CharSet.Unicode) to UTF-8. */
static char *to_utf8(const uint16_t *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

intptr_t CreateFile(const uint16_t *fileName, uint32_t desiredAccess, uint32_t shareMode, void *securityAttributes,
                    uint32_t creationDisposition, uint32_t flagsAndAttributes, void *templateFile)
{
    char *path = to_utf8(fileName);
    int fd = open(path, (desiredAccess & GENERIC_WRITE) ? O_WRONLY : O_RDONLY);
    free(path);
    if (fd < 0)
        return -1;
    if (shareMode == 0 && flock(fd, LOCK_EX | LOCK_NB) != 0) {
        close(fd);
        return -1;
    }
    close(fd);
    return (intptr_t)fd + 1;
}
