/* Stands in for the modem-control lines of a serial device: a pseudo-terminal
 * has none, so TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail there with ENOTTY
 * and Mono's SerialPort.Open throws. Loaded with LD_PRELOAD, this lets exactly
 * those calls succeed (TIOCMGET reports no line up) and passes every other
 * ioctl through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (request == TIOCMGET) {
        *(int *)arg = 0;
        return 0;
    }
    if (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        return 0;

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
