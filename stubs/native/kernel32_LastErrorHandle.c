/* Stand-in for kernel32 SetLastError and CloseHandle, which Mono lacks on Linux. Mono reads a
   call's last error from errno, so SetLastError sets errno. The only handles the utilities
   close are the logon tokens of the advapi32 stand-in, which hold nothing to free. */
#include <errno.h>
#include <stdint.h>

void SetLastError(uint32_t code)
{
	errno = (int)code;
}

int CloseHandle(void *handle)
{
	return 1;
}
