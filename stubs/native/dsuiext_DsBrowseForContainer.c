/* Stand-in for dsuiext DsBrowseForContainerW, which Mono lacks on Linux: the discovery wizard's
   scope page calls it through the utilities to let the user pick an Active Directory
   container. The directory browser is a Windows dialog that cannot be had here, so the call
   reports failure (-1), as it does on Windows when the browser cannot run; the page then keeps
   the scope the user types. */
int DsBrowseForContainerW(void *info)
{
	return -1;
}
