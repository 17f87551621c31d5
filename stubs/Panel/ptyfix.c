/* Stand-in for the modem-control lines (DTR, RTS, DSR, CTS, CD) of a serial port on a pseudo-terminal.
   Mono's SerialPort.Open sets DTR and RTS through ioctl TIOCMGET/TIOCMSET, which a pty refuses with ENOTTY
   ("Inappropriate ioctl for device"); loaded by LD_PRELOAD, this library lets those calls succeed on a
   terminal that has no modem lines, so that the program opens the port of the panel stand-in (GranitPanel).
   Build: gcc -shared -fPIC -o bin/libptyfix.so ptyfix.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*realIoctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int res;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (realIoctl == NULL)
        realIoctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    res = realIoctl(fd, request, arg);
    // линии модема на псевдотерминале: нет линий - считаем, что они есть
    if (res == -1 && (errno == ENOTTY || errno == EINVAL) && isatty(fd) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
        errno = 0;
        return 0;
    }
    return res;
}
