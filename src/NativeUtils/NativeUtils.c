/*
 * NativeUtils: the product's native helper.
 *
 * GetOS reports the Windows version as an OSUtils.OSVER number.  On systems
 * other than Windows there is no Windows version to report: UNSUPPORTED.
 */

/* Keep in step with Com.HP.App.HPTools.OSUtils.OSVER. */
enum OSVER
{
    OSVER_UNINITIALIZED,
    OSVER_WIN2K,
    OSVER_WINXP,
    OSVER_WIN2K3,
    OSVER_WINX64,
    OSVER_WINVISTA,
    OSVER_WINVISTA64,
    OSVER_UNSUPPORTED
};

#ifdef _WIN32
#include <windows.h>

__declspec(dllexport) int GetOS(void)
{
    OSVERSIONINFOEXA info;
    SYSTEM_INFO system;
    int is64BitMachine;

    ZeroMemory(&info, sizeof(info));
    info.dwOSVersionInfoSize = sizeof(info);
    if (!GetVersionExA((OSVERSIONINFOA *)&info))
    {
        return OSVER_UNSUPPORTED;
    }
    GetNativeSystemInfo(&system);
    is64BitMachine = system.wProcessorArchitecture == PROCESSOR_ARCHITECTURE_AMD64
                  || system.wProcessorArchitecture == PROCESSOR_ARCHITECTURE_IA64;

    if (info.dwMajorVersion == 5 && info.dwMinorVersion == 0)
    {
        return OSVER_WIN2K;
    }
    if (info.dwMajorVersion == 5 && info.dwMinorVersion == 1)
    {
        return OSVER_WINXP;
    }
    if (info.dwMajorVersion == 5 && info.dwMinorVersion == 2)
    {
        /* Windows XP Professional x64 Edition reports 5.2 as a workstation. */
        if (info.wProductType == VER_NT_WORKSTATION && is64BitMachine)
        {
            return OSVER_WINX64;
        }
        return OSVER_WIN2K3;
    }
    if (info.dwMajorVersion == 6 && info.dwMinorVersion == 0)
    {
        return is64BitMachine ? OSVER_WINVISTA64 : OSVER_WINVISTA;
    }
    return OSVER_UNSUPPORTED;
}

#else

int GetOS(void)
{
    return OSVER_UNSUPPORTED;
}

#endif
