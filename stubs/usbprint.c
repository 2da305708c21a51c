/* A plain stand-in for the printer maker's native USB library and for the printer itself, which
 * can't be had here. It plays one printer with USB IDs 2D37:220B, kept in the folder named by
 * USBPRINT_DIR (the current folder when unset): every byte written is appended to the file
 * "received" there, and the status query ESC ! ? is answered with the byte written as two hex
 * digits in the file "status" there (00, ready, when that file is missing).
 * Build: gcc -shared -fPIC -o stubs/libusbprint.so stubs/usbprint.c */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int opened;
static int queued;
static unsigned char reply;

static FILE *open_in_dir(const char *name, const char *mode)
{
    const char *dir = getenv("USBPRINT_DIR");
    char path[4096];
    snprintf(path, sizeof path, "%s/%s", dir && *dir ? dir : ".", name);
    return fopen(path, mode);
}

int OpenUsb(const unsigned char *vid, const unsigned char *pid)
{
    if (memcmp(vid, "2D37", 4) != 0 || memcmp(pid, "220B", 4) != 0)
    {
        return -1;
    }
    opened = 1;
    return 0;
}

int WriteUsb(unsigned short handle, const unsigned char *buffer, unsigned short length)
{
    if (!opened || handle != 0)
    {
        return -1;
    }
    FILE *received = open_in_dir("received", "ab");
    if (received == NULL)
    {
        return -1;
    }
    fwrite(buffer, 1, length, received);
    fclose(received);
    if (length == 3 && memcmp(buffer, "\x1b!?", 3) == 0)
    {
        unsigned int status = 0;
        FILE *file = open_in_dir("status", "r");
        if (file != NULL)
        {
            fscanf(file, "%2x", &status);
            fclose(file);
        }
        reply = (unsigned char)status;
        queued = 1;
    }
    return length;
}

int ReadUsb(unsigned short handle, unsigned char *buffer, unsigned short size)
{
    if (!queued || size == 0)
    {
        return 0;
    }
    buffer[0] = reply;
    queued = 0;
    return 1;
}
