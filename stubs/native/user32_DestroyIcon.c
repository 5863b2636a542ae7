/* Stand-in for user32 DestroyIcon, which Mono lacks: the MMC framework calls it after handing
   an icon to the console's image list. Under Mono an icon handle is an image of System.Drawing's
   graphics library that its managed Icon or Bitmap still owns and frees, so nothing is destroyed
   here; it answers TRUE as for a handle that was destroyed. */
int DestroyIcon(void *icon)
{
	return 1;
}
