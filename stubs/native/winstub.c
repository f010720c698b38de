/* Stand-in for the user32 and shell32 entry points that MainForm imports (the Windows host OS),
 * part of stubs/, not the product. Mapped by the dllmap entries in the exe's .config; each call
 * is recorded on standard output and answers success. */
#include <stdio.h>
#include <stdint.h>

int OpenIcon(void *hWnd)
{
    printf("USER32 OpenIcon %p\n", hWnd);
    fflush(stdout);
    return 1;
}

int IsIconic(void *hWnd)
{
    printf("USER32 IsIconic %p\n", hWnd);
    fflush(stdout);
    return 0;
}

int SetForegroundWindow(void *hWnd)
{
    printf("USER32 SetForegroundWindow %p\n", hWnd);
    fflush(stdout);
    return 1;
}

void *ShellExecute(void *hwnd, const char *operation, const char *file, const char *parameters, const char *directory, int showCmd)
{
    printf("SHELL32 ShellExecute %s %s\n", operation ? operation : "(null)", file ? file : "(null)");
    fflush(stdout);
    return (void *)(intptr_t)42;
}
