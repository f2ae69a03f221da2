/* Stand-in for the Windows kernel32 library (not the real one): only OutputDebugString, which on
 * Windows sends a message to an attached debugger. Here the message goes to standard output, one line. */
#include <stdint.h>
#include <stdio.h>

void OutputDebugStringA(const char *message)
{
    fputs(message ? message : "", stdout);
    fputc('\n', stdout);
    fflush(stdout);
}

/* Mono on Unix marshals CharSet.Auto strings as UTF-8 and looks for the plain name first. */
void OutputDebugString(const char *message)
{
    OutputDebugStringA(message);
}

/* UTF-16 in, written out as UTF-8. */
void OutputDebugStringW(const uint16_t *message)
{
    for (const uint16_t *p = message; p && *p; p++) {
        uint32_t c = *p;
        if (c >= 0xD800 && c < 0xDC00 && p[1] >= 0xDC00 && p[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++p - 0xDC00);
        if (c < 0x80) putchar(c);
        else if (c < 0x800) { putchar(0xC0 | c >> 6); putchar(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { putchar(0xE0 | c >> 12); putchar(0x80 | (c >> 6 & 0x3F)); putchar(0x80 | (c & 0x3F)); }
        else { putchar(0xF0 | c >> 18); putchar(0x80 | (c >> 12 & 0x3F)); putchar(0x80 | (c >> 6 & 0x3F)); putchar(0x80 | (c & 0x3F)); }
    }
    putchar('\n');
    fflush(stdout);
}
