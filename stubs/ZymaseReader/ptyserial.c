/*
 * 酶标仪替身的一部分 (part of the microplate reader stand-in): an LD_PRELOAD library for the
 * program that opens the reader's port. The stand-in reader sits on a pseudo-terminal, which has
 * no modem lines, so the TIOCM ioctls that Mono's SerialPort sends for DTR/RTS fail on it. For a
 * terminal that refuses them, this answers them as a serial line would, keeping the lines' state.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int modem_lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && isatty(fd))
    {
        switch (request)
        {
            case TIOCMGET: *(int *)arg = modem_lines; return 0;
            case TIOCMSET: modem_lines = *(int *)arg; return 0;
            case TIOCMBIS: modem_lines |= *(int *)arg; return 0;
            case TIOCMBIC: modem_lines &= ~*(int *)arg; return 0;
        }
    }
    return result;
}
