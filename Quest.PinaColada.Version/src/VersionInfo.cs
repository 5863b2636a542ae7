/*
 * Groups product and version metadata as compile-time string constants, read through the class
 * name without creating an instance.
 */
using System;


namespace Quest.PinaColada.Version
{
	public class VersionInfo
	{
		public const string Company = @"Fabrikam Labs";
		public const string Copyright = @"Copyright (C) 1997-2006 Fabrikam Labs";
		public const string ProductName = @"Sharepoint Manager";
		/// <summary>
		/// Because this is a const, referencing assemblies copy its value at compile time and keep
		/// the old text until they are rebuilt.
		/// </summary>
		public const string ProductVersion = @"1.0.106.0";
		public const string Title = @"";
		public const string Trademark = @"";
		public const string Description = @"";
	}
}
