/* Stand-in for user32 RegisterClipboardFormatW, which Mono lacks: the MMC framework registers
   its data-object formats with it. Each new name gets the next id from 0xC000 on; the same name
   (compared without case, as Windows does) gets the same id again. 0 when the table is full. */
#include <stdint.h>

#define MAX_FORMATS 256
#define MAX_NAME 128

static uint16_t names[MAX_FORMATS][MAX_NAME];
static int count = 0;

static uint16_t fold(uint16_t c)
{
	return (c >= 'a' && c <= 'z') ? (uint16_t)(c - 'a' + 'A') : c;
}

static int same(const uint16_t *a, const uint16_t *b)
{
	while (*a && fold(*a) == fold(*b)) { a++; b++; }
	return fold(*a) == fold(*b);
}

unsigned int RegisterClipboardFormatW(const uint16_t *name)
{
	int i, n;
	if (!name || !*name)
		return 0;
	for (i = 0; i < count; i++)
		if (same(names[i], name))
			return 0xC000 + i;
	if (count == MAX_FORMATS)
		return 0;
	for (n = 0; name[n] && n < MAX_NAME - 1; n++)
		names[count][n] = name[n];
	names[count][n] = 0;
	return 0xC000 + count++;
}
