/*
 * Converts loosely typed values to int, double, float, bool or an enum, and returns a default
 * instead of throwing when the input is null or cannot be converted. Overloads without a default
 * pass zero or false. Also formats tick counts as hours:minutes:seconds.
 */
using System;

namespace Torlanix.Utils
{
	public class ValueHelper
	{
		public static int GetIntValue(object oValue)
		{
			return GetIntValue( oValue, 0);
		}

		public static int GetIntValue(object oValue, int defaultValue)
		{
			try
			{
				if( oValue != null )
				{
					// Convert.ToInt32 rounds a fractional number to the nearest even integer (2.5
					// gives 2); a string such as "2.5" or an out-of-range value throws, which
					// returns the default.
					return Convert.ToInt32( oValue );
				}
				else
				{
					// Null goes through the catch, so it yields the default just like any failed
					// conversion.
					throw new Exception();			
				}
			}
			catch
			{
				return defaultValue;
			}
		}

		public static double GetDoubleValue(object oValue)
		{
			return GetDoubleValue( oValue, 0 );
		}

		public static double GetDoubleValue(object oValue, double defaultValue)
		{
			try
			{
				if( oValue != null )
				{
					return Convert.ToDouble( oValue );
				}
				else
				{
					throw new Exception();			
				}
			}
			catch
			{
				return defaultValue;
			}
		}

		public static float GetFloatValue(object oValue)
		{
			return GetFloatValue( oValue, 0);
		}

		public static float GetFloatValue(object oValue, float defaultValue)
		{

			try
			{
				if( oValue != null )
				{
					return Convert.ToSingle( oValue );
				}
				else
				{
					throw new Exception();			
				}
			}
			catch
			{
				return defaultValue;
			}
		}
		public static bool GetBoolValue(string sValue, bool bDefault)
		{
			try
			{
				// Convert.ToBoolean accepts only "true" or "false" in any case, with surrounding
				// whitespace allowed; null gives false rather than bDefault, and any other text
				// falls back to bDefault.
				return Convert.ToBoolean( sValue );
			}
			catch
			{
				return bDefault;
			}
		}
		public static bool GetBoolValue(string sValue)
		{
			return ValueHelper.GetBoolValue( sValue, false );
		}

		public static object GetEnumValue(System.Type enumType, string enumValue, bool ignoreCase, object defaultValue)
		{
			try
			{
				// Returns the boxed enum value; an unknown name, a null value or a non-enum type
				// yields defaultValue.
				return Enum.Parse( enumType, enumValue, ignoreCase );
			}
			catch
			{
				return defaultValue;
			}
		}

		public static string GetDurationString( long numTicks )
		{
			// Only the Hours component is shown, so whole days are dropped: 25 hours gives
			// 01:00:00.
			TimeSpan spnDuration = new TimeSpan( numTicks );
			string sResult="";
			sResult += spnDuration.Hours.ToString("00");
			sResult += ":"+ spnDuration.Minutes.ToString("00");
			sResult += ":"+ spnDuration.Seconds.ToString("00");
			return sResult;
			
		}
	}
}
