/* Stand-in for a real serial port's modem-control lines: an LD_PRELOAD library
 * for tests that use a pseudo-terminal in place of a USB/RS-232 serial device.
 * Mono's SerialPort.Open reads and sets DTR/RTS with ioctl(TIOCMGET/TIOCMSET/
 * TIOCMBIS/TIOCMBIC), which a pty refuses (ENOTTY/EINVAL); on a terminal those
 * four requests then report success. Every other call, and every call that
 * succeeds or is not on a terminal, is passed through unchanged, so it is
 * harmless to preload into any process. Build: see Makefile. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    r = real_ioctl(fd, request, arg);
    if (r == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET ||
         request == TIOCMBIS || request == TIOCMBIC)) {
        int saved = errno;
        if (isatty(fd)) {
            /* the device at the other end: CTS, DSR and carrier up */
            if (request == TIOCMGET && arg)
                *(int *)arg = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
            return 0;
        }
        errno = saved;
    }
    return r;
}
