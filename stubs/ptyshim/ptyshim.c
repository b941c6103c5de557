/* Stand-in for a real serial port's modem lines, for the BMS simulator's pseudo-terminal:
 * Mono's SerialPort.Open sets and reads DTR/RTS (TIOCMBIS, TIOCMBIC, TIOCMSET, TIOCMGET), which a
 * pty refuses with ENOTTY ("Inappropriate ioctl for device"). Loaded with LD_PRELOAD, this lets
 * those four calls succeed (no line set) and passes every other call through unchanged.
 *   gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    if (r < 0 && errno == ENOTTY
        && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return r;
}
