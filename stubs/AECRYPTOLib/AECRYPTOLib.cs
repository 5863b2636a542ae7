// Stand-in for the AECRYPTOLib COM library (a crypto provider and a data encryptor), with the
// members the code calls. It really encrypts: RC2 (the algorithm id 0x6602 the callers pass),
// keyed from the password given to setPassword.
using System;
using System.Security.Cryptography;
using System.Text;
using AUTILSLib;

namespace AECRYPTOLib
{
	public enum aeCRYPT_DIRECTION
	{
		CRYPT_DIRECTION_ENCRYPT = 0,
		CRYPT_DIRECTION_DECRYPT = 1
	}

	public class aeCSPClass
	{
		private aeLogClass m_Log;
		private bool m_Opened;

		public virtual aeLogClass Log
		{
			get { return m_Log; }
			set { m_Log = value; }
		}

		internal bool Opened
		{
			get { return m_Opened; }
		}

		/// <summary>
		/// Opens the provider; -1 asks for the default one, the only one there is.
		/// </summary>
		public virtual bool open(int Provider)
		{
			m_Opened = true;
			return true;
		}

		internal void LogError(string source, Exception e)
		{
			if (m_Log != null)
			{
				m_Log.LogError("AECRYPTOLib", source, 2, e.HResult, e.Message);
			}
		}
	}

	public class aeCryptDataClass
	{
		private const int CALG_RC2 = 0x6602;

		private aeCSPClass m_Provider;
		private aeCRYPT_DIRECTION m_Direction;
		private byte[] m_Key;

		public virtual aeCSPClass Provider
		{
			get { return m_Provider; }
			set { m_Provider = value; }
		}

		public virtual aeCRYPT_DIRECTION CryptDirectioin
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		/// <summary>
		/// Derives the key from the password; fails without an open provider or for another
		/// algorithm than RC2.
		/// </summary>
		public virtual bool setPassword(ref string Password, int AlgId, int Flags)
		{
			if (m_Provider == null || !m_Provider.Opened || AlgId != CALG_RC2 || Password == null)
			{
				return false;
			}
			using (SHA256 sha = SHA256.Create())
			{
				m_Key = sha.ComputeHash(Encoding.Unicode.GetBytes(Password));
			}
			return true;
		}

		/// <summary>
		/// Encrypts the text, or decrypts back to it, in the direction set. With bHex the encrypted
		/// side is hex digits, otherwise one character per byte.
		/// </summary>
		public virtual bool cryptData(ref string InData, out string OutData, bool bHex)
		{
			OutData = null;
			if (m_Key == null || InData == null)
			{
				return false;
			}
			try
			{
				using (RC2 rc2 = RC2.Create())
				{
					rc2.KeySize = 128;
					byte[] key = new byte[16];
					byte[] iv = new byte[8];
					Array.Copy(m_Key, 0, key, 0, 16);
					Array.Copy(m_Key, 16, iv, 0, 8);
					if (m_Direction == aeCRYPT_DIRECTION.CRYPT_DIRECTION_ENCRYPT)
					{
						byte[] plain = Encoding.Unicode.GetBytes(InData);
						byte[] cipher = rc2.CreateEncryptor(key, iv).TransformFinalBlock(plain, 0, plain.Length);
						OutData = bHex ? ToHex(cipher) : Encoding.GetEncoding(28591).GetString(cipher);
					}
					else
					{
						byte[] cipher = bHex ? FromHex(InData) : Encoding.GetEncoding(28591).GetBytes(InData);
						byte[] plain = rc2.CreateDecryptor(key, iv).TransformFinalBlock(cipher, 0, cipher.Length);
						OutData = Encoding.Unicode.GetString(plain);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				m_Provider.LogError("cryptData", e);
				return false;
			}
		}

		private static string ToHex(byte[] data)
		{
			StringBuilder hex = new StringBuilder(data.Length * 2);
			foreach (byte b in data)
			{
				hex.Append(b.ToString("X2"));
			}
			return hex.ToString();
		}

		private static byte[] FromHex(string hex)
		{
			byte[] data = new byte[hex.Length / 2];
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			}
			return data;
		}
	}
}
