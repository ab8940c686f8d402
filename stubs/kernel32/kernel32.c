/* Stand-in for Windows' kernel32.dll under Mono: the kernel32 functions that MaskFit02
 * (RealTimeData, PowerManage) and CustomInstallAction (CP210x_Installer) import, answering
 * as Windows would for this process. Built into libkernel32.so, which the assemblies'
 * config files map "kernel32.dll" and "kernel32" to.
 * gcc -shared -fPIC -o libkernel32.so kernel32.c */
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <sys/utsname.h>

#define KERNEL32_MODULE ((void *)0x10000) /* pseudo handle of this module */
#define ES_CONTINUOUS 0x80000000u

int QueryPerformanceFrequency(int64_t *freq)
{
    *freq = 1000000000; /* the counter counts nanoseconds */
    return 1;
}

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    *count = (int64_t)t.tv_sec * 1000000000 + t.tv_nsec;
    return 1;
}

void *GetCurrentProcess(void)
{
    return (void *)(intptr_t)-1; /* the pseudo handle Windows gives for the calling process */
}

/* TRUE in *wow only for a 32-bit process on a 64-bit system. */
int IsWow64Process(void *process, int *wow)
{
    struct utsname u;
    *wow = sizeof(void *) == 4 && uname(&u) == 0 && strstr(u.machine, "64") != NULL;
    return 1;
}

/* The calling thread's state; ES_CONTINUOUS flags stay until the next such call. */
static __thread uint32_t execution_state = ES_CONTINUOUS;

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = execution_state;
    if (flags & ES_CONTINUOUS)
        execution_state = flags;
    return previous;
}

void *GetModuleHandleA(const char *name)
{
    if (name != NULL && (strcasecmp(name, "kernel32") == 0 || strcasecmp(name, "kernel32.dll") == 0))
        return KERNEL32_MODULE;
    return NULL; /* no other module is loaded under that name */
}

void *GetProcAddress(void *module, const char *name)
{
    static const struct { const char *name; void *proc; } exports[] = {
        { "QueryPerformanceFrequency", (void *)QueryPerformanceFrequency },
        { "QueryPerformanceCounter", (void *)QueryPerformanceCounter },
        { "GetCurrentProcess", (void *)GetCurrentProcess },
        { "IsWow64Process", (void *)IsWow64Process },
        { "SetThreadExecutionState", (void *)SetThreadExecutionState },
        { "GetModuleHandleA", (void *)GetModuleHandleA },
        { "GetProcAddress", (void *)GetProcAddress },
    };
    if (module != KERNEL32_MODULE || name == NULL)
        return NULL;
    for (size_t i = 0; i < sizeof exports / sizeof exports[0]; i++)
        if (strcmp(exports[i].name, name) == 0)
            return exports[i].proc;
    return NULL;
}
