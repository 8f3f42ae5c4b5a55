/*
 * Stand-in for the Windows system library kernel32.dll, for running under
 * Mono on other systems.  It holds only the calls that OSUtils makes to find
 * out whether the process is a native 64-bit one: GetModuleHandle,
 * GetProcAddress (which hands out IsWow64Process), IsWow64Process,
 * OpenProcess and CloseHandle.
 */
#include <errno.h>
#include <signal.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <sys/utsname.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87

static const char s_kernel32[] = "kernel32";

int IsWow64Process(void *process, int *wow64Process);

void *GetModuleHandle(const char *moduleName)
{
    if (moduleName == NULL || strncasecmp(moduleName, s_kernel32, sizeof(s_kernel32) - 1) != 0)
    {
        errno = ERROR_INVALID_HANDLE;
        return NULL;
    }
    return (void *)s_kernel32;
}

void *GetProcAddress(void *module, const char *procName)
{
    if (module == (void *)s_kernel32 && procName != NULL && strcmp(procName, "IsWow64Process") == 0)
    {
        return (void *)IsWow64Process;
    }
    return NULL;
}

/* A process handle is the process id; a process that does not exist has none. */
void *OpenProcess(int desiredAccess, int inheritHandle, int processId)
{
    if (processId <= 0 || (kill(processId, 0) != 0 && errno == ESRCH))
    {
        errno = ERROR_INVALID_PARAMETER;
        return NULL;
    }
    return (void *)(intptr_t)processId;
}

int CloseHandle(void *handle)
{
    if (handle == NULL)
    {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    return 1;
}

/* True only for a 32-bit process on a 64-bit machine. */
int IsWow64Process(void *process, int *wow64Process)
{
    struct utsname name;

    if (process == NULL || wow64Process == NULL || uname(&name) != 0)
    {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    *wow64Process = sizeof(void *) == 4 && strstr(name.machine, "64") != NULL;
    return 1;
}
