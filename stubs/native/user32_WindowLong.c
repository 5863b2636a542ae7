/* Stand-in for user32 GetWindowLong and SetWindowLong, which Mono lacks: the utilities call
   them for the controls of the discovery wizard (TextBoxEx sets ES_NUMBER on a port box).
   Mono's windows keep no native style words, so the values set are kept here, per window and
   index, and read back; a value never set reads as 0. Each call clears the last error (errno),
   as the callers read it to tell a 0 result from a failure. */
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>

struct window_long
{
	void *hwnd;
	int index;
	int32_t value;
	struct window_long *next;
};

static struct window_long *longs;

static struct window_long *find(void *hwnd, int index, int create)
{
	struct window_long *l;

	for (l = longs; l; l = l->next)
		if (l->hwnd == hwnd && l->index == index)
			return l;
	if (!create || !(l = calloc(1, sizeof *l)))
		return NULL;
	l->hwnd = hwnd;
	l->index = index;
	l->next = longs;
	longs = l;
	return l;
}

int32_t GetWindowLong(void *hwnd, int index)
{
	struct window_long *l = find(hwnd, index, 0);

	errno = 0;
	return l ? l->value : 0;
}

/* Returns the previous value, as Windows does. */
int32_t SetWindowLong(void *hwnd, int index, int32_t value)
{
	struct window_long *l = find(hwnd, index, 1);
	int32_t previous;

	errno = 0;
	if (!l)
	{
		errno = 8; /* ERROR_NOT_ENOUGH_MEMORY */
		return 0;
	}
	previous = l->value;
	l->value = value;
	return previous;
}
