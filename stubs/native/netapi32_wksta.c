/* Stand-in for netapi32 NetWkstaGetInfo (level 100, local machine) and NetApiBufferFree, which Mono
   lacks on Linux. The computer name is the host name; the lan group is the machine's domain name
   (the NIS domain, else the DNS domain of the host name), or WORKGROUP when it has none, as a
   Windows machine outside a domain reports. Strings are UTF-16, as Mono marshals LPWStr. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct
{
	int32_t platform_id;
	uint16_t *computername;
	uint16_t *langroup;
	int32_t ver_major;
	int32_t ver_minor;
} WKSTA_INFO_100;

static uint16_t *copy_wide(uint16_t *to, const char *from)
{
	while (*from)
		*to++ = (unsigned char)*from++;
	*to++ = 0;
	return to;
}

/* One block holds the structure and its strings, so that NetApiBufferFree frees all of it. */
int NetWkstaGetInfo(const uint16_t *servername, int level, void **bufptr)
{
	char host[256] = "", domain[256] = "";
	char *dot;
	WKSTA_INFO_100 *info;

	if (level != 100)
		return 124; /* ERROR_INVALID_LEVEL */
	gethostname(host, sizeof host - 1);
	dot = strchr(host, '.');
	if (getdomainname(domain, sizeof domain - 1) != 0 || domain[0] == 0 || strcmp(domain, "(none)") == 0)
		strncpy(domain, dot ? dot + 1 : "WORKGROUP", sizeof domain - 1);
	if (dot)
		*dot = 0;
	info = calloc(1, sizeof *info + (strlen(host) + strlen(domain) + 2) * sizeof(uint16_t));
	if (!info)
		return 8; /* ERROR_NOT_ENOUGH_MEMORY */
	info->platform_id = 500;
	info->ver_major = 5;
	info->ver_minor = 2;
	info->computername = (uint16_t *)(info + 1);
	info->langroup = copy_wide(info->computername, host);
	copy_wide(info->langroup, domain);
	*bufptr = info;
	return 0;
}

int NetApiBufferFree(void *bufptr)
{
	free(bufptr);
	return 0;
}
