/*
 * Stand-in for the modem-control lines of the controller board's serial cable. The board
 * stand-in (picboard.py) is reached through a pseudo-terminal, which has no such lines, and
 * Mono's serial port fails to open when the kernel refuses to read or set them. Preloaded into
 * mono, this answers those two requests on a pseudo-terminal as a cable with all lines low that
 * accepts every change, so the port opens as it would on the real cable.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		result = 0;
	}
	return result;
}
