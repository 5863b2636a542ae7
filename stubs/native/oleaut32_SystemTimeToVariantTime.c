/* Stand-in for oleaut32.dll SystemTimeToVariantTime, which Mono lacks (TaskSchedulerEngine reads
   the task run times through it). Turns a SYSTEMTIME into an OLE automation date: days since
   1899-12-30, the time of day as the fraction; milliseconds are dropped. Returns 0 and 0.0 for a
   date that is not valid, such as the all-zero time of a task that never ran. */
typedef struct
{
	unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

int SystemTimeToVariantTime(const SYSTEMTIME *st, double *pvtime)
{
	static const int daysBefore[] = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
	static const int monthDays[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
	long y = st->wYear, days;
	int leap = (y % 4 == 0 && y % 100 != 0) || y % 400 == 0;
	double frac;

	*pvtime = 0;
	if (y < 100 || y > 9999 || st->wMonth < 1 || st->wMonth > 12 || st->wDay < 1
		|| st->wDay > monthDays[st->wMonth - 1] + (st->wMonth == 2 && leap)
		|| st->wHour > 23 || st->wMinute > 59 || st->wSecond > 59)
		return 0;

	/* days since 0001-01-01, less the 693593 days up to 1899-12-30 */
	days = 365 * (y - 1) + (y - 1) / 4 - (y - 1) / 100 + (y - 1) / 400
		+ daysBefore[st->wMonth - 1] + (st->wMonth > 2 && leap) + st->wDay - 1 - 693593;
	frac = (st->wHour * 3600 + st->wMinute * 60 + st->wSecond) / 86400.0;
	/* before 1899-12-30 the fraction counts forward from the (negative) day */
	*pvtime = days >= 0 ? days + frac : days - frac;
	return 1;
}
