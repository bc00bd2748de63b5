/*
 * Stand-in for the Windows help viewer behind user32.dll's WinHelp, which this machine lacks.
 * The build makes it into libuser32.so, where Mono looks for "user32.dll". It prints the help
 * file, command and topic it was asked for, and answers that it showed them.
 */
#include <stdio.h>

int WinHelp(void *window, const char *helpFile, unsigned int command, unsigned int data)
{
    printf("WinHelp: file %s, command %u, topic %u\n", helpFile ? helpFile : "(none)", command, data);
    fflush(stdout);
    return 1;
}
