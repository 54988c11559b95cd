/* Stand-in help for the simulated board: Mono's SerialPort.Open asks a port for its modem lines
 * (TIOCMGET, TIOCMSET), which a pseudo-terminal does not have. Preloaded (LD_PRELOAD), this answers
 * those two requests with success where the device refuses them, TIOCMGET giving 0. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*vero_ioctl)(int, unsigned long, ...) = 0;
	va_list args;
	void *arg;
	int risultato;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!vero_ioctl)
		vero_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	risultato = vero_ioctl(fd, request, arg);
	if (risultato < 0 && (errno == ENOTTY || errno == EINVAL) && (request == TIOCMGET || request == TIOCMSET)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return risultato;
}
