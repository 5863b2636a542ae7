using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Quest.MMC
{
	/// <summary>
	/// A forward-only Stream over the console's stream, for reading and writing the snap-in's
	/// saved state.
	/// </summary>
	public class ComIStream : Stream
	{
		private UCOMIStream m_stream;

		public ComIStream(UCOMIStream stream)
		{
			m_stream = stream;
		}

		public override bool CanRead
		{
			get { return true; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The console's stream writes the count of bytes read through a pointer to native memory.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			byte[] data = offset == 0 ? buffer : new byte[count];
			IntPtr pcbRead = Marshal.AllocCoTaskMem(4);
			try
			{
				Marshal.WriteInt32(pcbRead, 0);
				m_stream.Read(data, count, pcbRead);
				int read = Marshal.ReadInt32(pcbRead);
				if (data != buffer)
				{
					Array.Copy(data, 0, buffer, offset, read);
				}
				return read;
			}
			finally
			{
				Marshal.FreeCoTaskMem(pcbRead);
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			byte[] data = buffer;
			if (offset != 0)
			{
				data = new byte[count];
				Array.Copy(buffer, offset, data, 0, count);
			}
			m_stream.Write(data, count, IntPtr.Zero);
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
