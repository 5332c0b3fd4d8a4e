/*
 * Stand-in for the Win32 file calls of kernel32 that USBPRINTDLL's Cusb2 makes, for Mono on
 * Linux: CreateFile, ReadFile, WriteFile and CloseHandle over POSIX open/read/write/close.
 * A handle is the file descriptor; the results are the 4-byte Win32 BOOL. It is mapped in by
 * USBPRINTDLL/USBPRINTDLL.dll.config and built by the command in the README.
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <unistd.h>

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define OPEN_EXISTING 3u
#define INVALID_HANDLE_VALUE ((intptr_t)-1)

typedef int32_t BOOL;

/* 0 is the NULL handle a caller holds when no file is open, so it is never handed out. */
static int valid(intptr_t handle)
{
    return handle > 0;
}

intptr_t CreateFile(const char *file_name, uint32_t desired_access, uint32_t share_mode,
                    void *security_attributes, uint32_t creation_disposition,
                    uint32_t flags_and_attributes, intptr_t template_file)
{
    int flags = O_RDONLY;
    int fd;

    /* Opening an existing path is the one disposition the callers use. */
    if (creation_disposition != OPEN_EXISTING)
        return INVALID_HANDLE_VALUE;
    if ((desired_access & GENERIC_READ) && (desired_access & GENERIC_WRITE))
        flags = O_RDWR;
    else if (desired_access & GENERIC_WRITE)
        flags = O_WRONLY;
    do
        fd = open(file_name, flags | O_CLOEXEC);
    while (fd < 0 && errno == EINTR);
    if (fd == 0) {
        int moved = fcntl(fd, F_DUPFD_CLOEXEC, 1);
        close(fd);
        fd = moved;
    }
    return fd < 0 ? INVALID_HANDLE_VALUE : fd;
}

BOOL ReadFile(intptr_t file, void *buffer, uint32_t bytes_to_read, uint32_t *bytes_read,
              void *overlapped)
{
    ssize_t n;

    if (bytes_read)
        *bytes_read = 0;
    if (!valid(file))
        return 0;
    do
        n = read((int)file, buffer, bytes_to_read);
    while (n < 0 && errno == EINTR);
    if (n < 0)
        return 0;
    if (bytes_read)
        *bytes_read = (uint32_t)n;
    return 1;
}

BOOL WriteFile(intptr_t file, const void *buffer, uint32_t bytes_to_write,
               uint32_t *bytes_written, void *overlapped)
{
    uint32_t done = 0;

    if (bytes_written)
        *bytes_written = 0;
    if (!valid(file))
        return 0;
    while (done < bytes_to_write) {
        ssize_t n = write((int)file, (const char *)buffer + done, bytes_to_write - done);
        if (n < 0 && errno == EINTR)
            continue;
        if (n < 0)
            return 0;
        done += (uint32_t)n;
        if (bytes_written)
            *bytes_written = done;
    }
    return 1;
}

BOOL CloseHandle(intptr_t object)
{
    return valid(object) && close((int)object) == 0;
}
