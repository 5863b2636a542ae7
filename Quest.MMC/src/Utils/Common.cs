using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Quest.MMC.External;

namespace Quest.MMC.Utils
{
	/// <summary>
	/// The console's result codes and cookie tests, and the registration of a snap-in in the keys
	/// the console reads (HKLM\Software\Microsoft\MMC).
	/// </summary>
	public sealed class Common
	{
		public const int S_OK = Constants.S_OK;
		public const int S_FALSE = Constants.S_FALSE;
		public const int DV_E_FORMATETC = Constants.DV_E_FORMATETC;
		public const int MMC_MULTI_SELECT_COOKIE = Constants.MMC_MULTI_SELECT_COOKIE;

		/// <summary>
		/// The node type of the primary snap-in's root; the namespace extensions register under it.
		/// </summary>
		public const string nodeTypeGuid = "025cd56a-c08d-408b-939a-03db87d1c65c";

		private const string MmcKey = @"Software\Microsoft\MMC";

		private Common()
		{
		}

		public static int LOWORD(int value)
		{
			return value & 0xFFFF;
		}

		public static int HIWORD(int value)
		{
			return (value >> 16) & 0xFFFF;
		}

		public static bool FAILED(int hr)
		{
			return hr < 0;
		}

		public static bool IS_SPECIAL_COOKIE(int cookie)
		{
			return cookie >= Constants.SPECIAL_COOKIE_MIN && cookie <= Constants.SPECIAL_COOKIE_MAX;
		}

		/// <summary>
		/// Compared as 64-bit: a real object pointer may lie outside the int range.
		/// </summary>
		public static bool IS_SPECIAL_DATAOBJECT(IntPtr dataObject)
		{
			long value = dataObject.ToInt64();
			return value >= Constants.SPECIAL_DOBJ_MIN && value <= Constants.SPECIAL_DOBJ_MAX;
		}

		public static void RegisterSnapin(Type type)
		{
			RegisterSnapin(type, KindOf(type));
		}

		public static void UnregisterSnapin(Type type)
		{
			UnregisterSnapin(type, KindOf(type));
		}

		/// <summary>
		/// Writes SnapIns\{clsid} with NameString (the SnapinRegistration text) and About (the class
		/// whose AboutRegistration names this snap-in). A primary also gets StandAlone and its root's
		/// node type; an extension is listed under NodeTypes\{nodeTypeGuid}\Extensions\NameSpace.
		/// </summary>
		public static void RegisterSnapin(Type type, SnapinType kind)
		{
			string clsid = ClsidOf(type);
			string name = NameOf(type);
			using (RegistryKey snapin = Registry.LocalMachine.CreateSubKey(MmcKey + @"\SnapIns\" + clsid))
			{
				snapin.SetValue("NameString", name);
				string about = AboutOf(type);
				if (about != null)
				{
					snapin.SetValue("About", about);
				}
				if (kind == SnapinType.Primary)
				{
					snapin.CreateSubKey("StandAlone").Close();
					snapin.CreateSubKey(@"NodeTypes\" + NodeType).Close();
				}
			}
			if (kind == SnapinType.Primary)
			{
				using (RegistryKey nodeType = Registry.LocalMachine.CreateSubKey(MmcKey + @"\NodeTypes\" + NodeType))
				{
					nodeType.SetValue("", name);
				}
			}
			else if (kind == SnapinType.Extension)
			{
				using (RegistryKey nameSpace = Registry.LocalMachine.CreateSubKey(MmcKey + @"\NodeTypes\" + NodeType + @"\Extensions\NameSpace"))
				{
					nameSpace.SetValue(clsid, name);
				}
			}
		}

		public static void UnregisterSnapin(Type type, SnapinType kind)
		{
			string clsid = ClsidOf(type);
			Registry.LocalMachine.DeleteSubKeyTree(MmcKey + @"\SnapIns\" + clsid, false);
			if (kind == SnapinType.Extension)
			{
				using (RegistryKey nameSpace = Registry.LocalMachine.OpenSubKey(MmcKey + @"\NodeTypes\" + NodeType + @"\Extensions\NameSpace", true))
				{
					if (nameSpace != null)
					{
						nameSpace.DeleteValue(clsid, false);
					}
				}
			}
		}

		private static string NodeType
		{
			get { return new Guid(nodeTypeGuid).ToString("B"); }
		}

		private static SnapinType KindOf(Type type)
		{
			return typeof(PrimarySnapinView).IsAssignableFrom(type) ? SnapinType.Primary : SnapinType.Extension;
		}

		private static string ClsidOf(Type type)
		{
			return type.GUID.ToString("B");
		}

		private static string NameOf(Type type)
		{
			object[] attrs = type.GetCustomAttributes(typeof(SnapinRegistrationAttribute), true);
			return attrs.Length > 0 ? ((SnapinRegistrationAttribute)attrs[0]).Name : type.FullName;
		}

		/// <summary>
		/// The About class is looked for in the snap-in's own assembly.
		/// </summary>
		private static string AboutOf(Type type)
		{
			foreach (Type candidate in type.Assembly.GetTypes())
			{
				object[] attrs = candidate.GetCustomAttributes(typeof(AboutRegistrationAttribute), false);
				if (attrs.Length > 0 && new Guid(((AboutRegistrationAttribute)attrs[0]).SnapinClsid) == type.GUID)
				{
					return candidate.GUID.ToString("B");
				}
			}
			return null;
		}
	}
}
