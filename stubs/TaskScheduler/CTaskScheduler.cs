// Stand-in for the Windows Task Scheduler 1.0 service (mstask.dll): the coclass CTaskScheduler that
// TaskSchedulerEngine creates, with its work-item enumerator. Compiled as source into
// TaskSchedulerEngine, whose COM interfaces are internal. Each task is kept as a file
// Tasks/<MACHINE>/<name>.job in the folder of TaskSchedulerEngine.dll (bin/), so that a task saved
// through one scheduler object is found through the next, in this process or another.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace TaskSchedulerEngine.Internal
{
	/// <summary>
	/// The task scheduler of one machine: the local one until SetTargetComputer names another.
	/// </summary>
	internal class CTaskScheduler : ITaskScheduler
	{
		internal static readonly string s_sRoot = Path.Combine( Path.GetDirectoryName(
			new Uri( typeof(CTaskScheduler).Assembly.CodeBase ).LocalPath ), "Tasks" );

		private string m_sHost = Environment.MachineName;

		public void SetTargetComputer( string pwszComputer )
		{
			// "\\name" and a bare name both name the machine; none means this one.
			string sHost = ( pwszComputer == null ) ? "" : pwszComputer.TrimStart( '\\' );
			m_sHost = ( sHost.Length == 0 ) ? Environment.MachineName : sHost;
		}

		public void Enum( out IEnumWorkItems ppEnumWorkItems )
		{
			ppEnumWorkItems = new CEnumWorkItems( Directory.GetFiles( Folder, "*.job" ) );
		}

		public void Activate( string pwszName, Guid riid, out object ppUnk )
		{
			string sFile = JobFile( pwszName );
			ppUnk = new CTask( sFile, JobData.Read( sFile ) );
		}

		public void Delete( string pwszName )
		{
			string sFile = JobFile( pwszName );

			lock( CTask.s_running )
			{
				// Throws for a task with no job file.
				JobData.Read( sFile );
				File.Delete( sFile );
			}
		}

		public void NewWorkItem( string pwszTaskName, Guid rclsid, Guid riid, out object ppUnk )
		{
			string sFile = JobFile( pwszTaskName );

			if( File.Exists( sFile ) )
			{
				throw new COMException( "The task already exists.", unchecked( (int)0x80070050 ) );
			}

			// Nothing is written until the work item is saved.
			ppUnk = new CTask( sFile, new JobData() );
		}

		public void GetTargetComputer( out string ppwszComputer ) { throw new NotImplementedException(); }
		public void AddWorkItem( string pwszTaskName, IScheduledWorkItem pWorkItem ) { throw new NotImplementedException(); }
		public void IsOfType( string pwszName, Guid riid ) { throw new NotImplementedException(); }

		private string Folder
		{
			get
			{
				// Machine names are not case-sensitive.
				string sFolder = Path.Combine( s_sRoot, m_sHost.ToUpperInvariant() );
				Directory.CreateDirectory( sFolder );
				return sFolder;
			}
		}

		private string JobFile( string sName )
		{
			if( !sName.EndsWith( ".job", StringComparison.OrdinalIgnoreCase ) )
			{
				sName += ".job";
			}

			return Path.Combine( Folder, sName );
		}
	}

	/// <summary>
	/// Lists the task files of a machine as found when the enumerator was made, "name.job" each.
	/// </summary>
	internal class CEnumWorkItems : IEnumWorkItems
	{
		internal CEnumWorkItems( string[] rgFiles )
		{
			Array.Sort( rgFiles, StringComparer.OrdinalIgnoreCase );
			m_rgFiles = rgFiles;
		}

		public void Next( uint celt, out IntPtr rgpwszNames, out uint pceltFetched )
		{
			// At most celt names: an array of strings, both allocated for the caller to free.
			pceltFetched = (uint)Math.Min( celt, m_rgFiles.Length - m_nNext );
			rgpwszNames = ( pceltFetched == 0 ) ? IntPtr.Zero : Marshal.AllocCoTaskMem( (int)pceltFetched * IntPtr.Size );

			for( int i = 0; i < pceltFetched; ++i )
			{
				IntPtr pName = Marshal.StringToCoTaskMemUni( Path.GetFileName( m_rgFiles[m_nNext++] ) );
				Marshal.WriteIntPtr( rgpwszNames, i * IntPtr.Size, pName );
			}
		}

		public void Reset()
		{
			m_nNext = 0;
		}

		public void Skip( uint celt ) { throw new NotImplementedException(); }
		public void Clone( out IEnumWorkItems ppEnumWorkItems ) { throw new NotImplementedException(); }

		private string[] m_rgFiles;
		private int m_nNext;
	}

	/// <summary>
	/// What the service keeps of one task, as its job file holds it.
	/// </summary>
	[Serializable]
	internal class JobData
	{
		public string ApplicationName = "", Parameters = "", WorkingDirectory = "", Comment = "", Creator = "";
		// null until an account is set; "" is the SYSTEM account.
		public string Account, Password;
		public uint MaxRunTime = 3 * 24 * 60 * 60 * 1000, Priority = 0x20, Flags, ExitCode;
		public byte[] Data;
		public ushort IdleMinutes, DeadlineMinutes;
		public DateTime LastRun;
		// TASK_TRIGGER structs, in order, as their bytes.
		public ArrayList Triggers = new ArrayList();

		internal static JobData Read( string sFile )
		{
			if( !File.Exists( sFile ) )
			{
				throw new COMException( "The task does not exist.", unchecked( (int)0x80070002 ) );
			}

			using( FileStream stream = File.OpenRead( sFile ) )
			{
				return (JobData)new BinaryFormatter().Deserialize( stream );
			}
		}

		internal void Write( string sFile )
		{
			using( FileStream stream = File.Create( sFile ) )
			{
				new BinaryFormatter().Serialize( stream, this );
			}
		}
	}
}
