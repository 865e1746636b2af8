/* Stands in for the modem lines (DTR/RTS) of a USB serial adapter, so that Mono's
 * SerialPort.Open() works on a pseudo-terminal: a pty has no modem lines and answers
 * TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with ENOTTY. On a pty slave those calls succeed
 * here (TIOCMGET reports DSR, CTS and CD); every other call goes to the real ioctl.
 * Built by start.sh; used as LD_PRELOAD=.../ptyshim.so. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    struct stat st;
    if (r == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143)
    {
        if (request == TIOCMGET) *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CAR;
        return 0;
    }
    return r;
}
