/* Stand-in for the two functions that TraceTime imports from Windows' kernel32.dll,
   built into libkernel32.so; App.config maps kernel32.dll to it for Mono.
   The counter is CLOCK_MONOTONIC in nanoseconds, so the frequency is 10^9 ticks a second. */
#include <stdint.h>
#include <time.h>

int16_t QueryPerformanceCounter(int64_t *x)
{
	struct timespec ts;
	if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
		return 0;
	*x = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
	return 1;
}

int16_t QueryPerformanceFrequency(int64_t *x)
{
	*x = 1000000000;
	return 1;
}
