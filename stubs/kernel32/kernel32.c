/* Stand-in for the Windows kernel32 library (not the real one): only OutputDebugString, which on
 * Windows sends a message to an attached debugger. Here the message goes to standard output, one
 * line. Mono on Unix marshals CharSet.Auto strings as UTF-8 and looks for the plain name first. */
#include <stdio.h>

void OutputDebugString(const char *message)
{
    fputs(message ? message : "", stdout);
    fputc('\n', stdout);
    fflush(stdout);
}
