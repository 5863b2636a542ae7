/* Stand-in for advapi32 LogonUser and DuplicateToken, which Mono lacks on Linux: the utilities'
   Impersonator calls them for SharePoint discovery under other credentials. A Linux
   machine has no Windows domain to log on to, so the logon is not checked: the token is the
   process's own user id, which is what Mono's WindowsIdentity takes as a token on Linux, so the
   impersonation that follows runs as the current user and the credentials travel with the
   requests themselves. */
#include <stdint.h>
#include <unistd.h>

int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, void **token)
{
	*token = (void *)(intptr_t)geteuid();
	return 1;
}

int DuplicateToken(void *existing, int level, void **duplicate)
{
	*duplicate = existing;
	return 1;
}
