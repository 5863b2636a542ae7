using System;
using System.Collections;
using System.Runtime.InteropServices;

using Quest.MMC.Utils;

namespace Quest.MMC
{
	public abstract class PrimarySnapinView : SnapinView
	{
		public abstract string CodeBase
		{
			get;
		}

		public abstract bool ConnectionCanceled
		{
			get;
			set;
		}

		public PrimarySnapinView()
		{
		}

		/// <summary>
		/// DoCommand raises this synchronously on the calling thread.
		/// </summary>
		public event CommandEventHandler OnCommand;

		public void DoCommand(string id, Hashtable properties)
		{
			// The arguments are built even with no subscribers. properties is passed on as given,
			// including null.
			CommandEventArguments args = new CommandEventArguments(id);
			args.Properties = properties;
			if (OnCommand != null)
				OnCommand(this, args);
		}

		/// ------------------------------------------------------------
		/// <summary>
		/// Called when regasm is run on the assembly this class is defined
		/// in.  Writes the registry entries for the primary snap-in.
		/// </summary>
		[ComRegisterFunction]
		public static void RegisterSnapIn(System.Type type)
		{
			// regasm calls this and registers the type with SnapinType.Primary.
			Common.RegisterSnapin(type, SnapinType.Primary);
		}

		/// <summary>
		/// Override to change the behavior of this function.
		/// </summary>
		public virtual object RequestSnapinForData()
		{
			// The base versions return null, meaning no data.
			return null;
		}

		/// <summary>
		/// Override to change the behavior of this function.
		/// </summary>
		public virtual object RequestSnapinForData(bool anyway)
		{
			return null;
		}

	}
}
