/* Stand-in for the modem-control lines (DTR, RTS, CTS, ...) of the units' USB serial adapter
 * when the port is a pty (stubs/unit/unit.py --tty): Mono's SerialPort.Open sets DTR and RTS
 * with TIOCMGET/TIOCMSET and fails when the tty has no such lines, as a pty has none. Preloaded
 * into the program (LD_PRELOAD=.../libptymodem.so), it keeps each pty's lines itself.
 * gcc -shared -fPIC -o libptymodem.so ptymodem.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    static int lines[1024];
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == -1 && errno == ENOTTY && fd >= 0 && fd < 1024 && isatty(fd) &&
        (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        int *v = arg;
        if (req == TIOCMGET) *v = lines[fd];
        else if (req == TIOCMSET) lines[fd] = *v;
        else if (req == TIOCMBIS) lines[fd] |= *v;
        else lines[fd] &= ~*v;
        return 0;
    }
    return r;
}
