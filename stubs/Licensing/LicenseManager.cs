// Stand-in for the maker's licensing library (Quest.SharePoint.Licensing), which is not here.
// Only the constructor SnapinBase calls. Like any licence stand-in it finds no licence: the
// constructor throws the licence-not-found error, whose message is the ERR_LICENSE_NOTFOUND
// string that 009 compares and shows.
using System;

using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Licensing
{
	public class LicenseManager
	{
		public LicenseManager(int product, string codebase)
		{
			throw new ApplicationException(Language.GetString("ERR_LICENSE_NOTFOUND"));
		}
	}
}
