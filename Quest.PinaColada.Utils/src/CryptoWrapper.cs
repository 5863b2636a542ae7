/*
 * Wraps a COM crypto provider and data converter so callers can encrypt and decrypt strings with a
 * password-derived key, and also offers a separate repeating-key XOR. The constructor wires the
 * converter, provider and crypt-data objects together, opens the provider and sets the password,
 * throwing if either step fails. EncryptString and DecryptString share one crypt-data object and
 * set its direction before each call. They also agree on a two-character marker that decryption
 * removes. Dispose or the finalizer releases the COM references once.
 */
using System;
using System.Text;

namespace Quest.PinaColada.Utils
{
    public class CryptoWrapper : IDisposable
    {
        #region Fields

        private ILogger m_Logger;

        private AECRYPTOLib.aeCryptDataClass m_CryptoData = null;
        private AECRYPTOLib.aeCSPClass m_Csp = null;
        private AUTILSLib.aeDataConvertorClass m_Convertor = null;

        private bool m_Disposed = false;
        private System.ComponentModel.Component m_Component = new System.ComponentModel.Component();
        private AUTILSLib.aeLogClass m_Log = new AUTILSLib.aeLogClass();

        #endregion

        #region Constructor

        public CryptoWrapper()
        {
            m_Logger = Logger.Instances("Quest.PinaColada.Utils");

            m_Csp = new AECRYPTOLib.aeCSPClass();
            // The provider is given the log object and attached to the crypt-data object before it
            // is opened, so every later cryptData call uses it.
            m_Csp.Log = m_Log;

            m_CryptoData = new AECRYPTOLib.aeCryptDataClass();

            m_Convertor = new AUTILSLib.aeDataConvertorClass();
            m_CryptoData.Provider = m_Csp;

            m_Logger.LogInfo(Language.GetString("INFO_CRYPTO_PROVIDER_OPENING"), SeverityEnum.Minor);

            // A failure here or in setPassword is logged as critical and rethrown, so no instance
            // exists without an open provider and a set password.
            if (m_Csp.open(-1) == false)
            {
                ApplicationException e = new ApplicationException(Language.GetString("ERROR_CRYPTO_PROVIDER_OPENING"));
                m_Logger.LogError(e, SeverityEnum.Critical);
                throw e;
            }

            string password = "CRYPTO_PASSWORD_PLACEHOLDER";

            m_Logger.LogInfo(Language.GetString("INFO_CRYPTO_SET_PASSWORD"), SeverityEnum.Minor);

            if (m_CryptoData.setPassword(ref password, 26114, 0) == false)
            {
                ApplicationException e = new ApplicationException(Language.GetString("ERROR_CRYPTO_SET_PASSWORD"));
                m_Logger.LogError(e, SeverityEnum.Critical);
                throw e;
            }
        }

        ~CryptoWrapper()
        {
            Dispose(false);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// A null input returns an empty string without encrypting, while an empty string is still
        /// encrypted as just the marker. The cipher output is passed through the converter before
        /// it is returned.
        /// </summary>
        public string EncryptString(string stringToEncrypt)
        {
            m_Logger.LogInfo(Language.GetString("INFO_CRYPTO_ENCRYPT_STRING"), SeverityEnum.Minor);

            String encryptedString = String.Empty;
            if (stringToEncrypt != null)
            {
                // The two-character prefix is stripped again by DecryptString
                stringToEncrypt = "PC" + stringToEncrypt;

                // The direction lives on the shared crypt-data object, so each method must set it
                // before calling cryptData.
                m_CryptoData.CryptDirectioin = AECRYPTOLib.aeCRYPT_DIRECTION.CRYPT_DIRECTION_ENCRYPT;

                if (m_CryptoData.cryptData(ref stringToEncrypt, out encryptedString, true) == false)
                {
                    ApplicationException e = new ApplicationException(Language.GetString("ERROR_CRYPTO_ENCRYPT_STRING"));
                    m_Logger.LogError(e, SeverityEnum.Critical);
                    throw e;
                }

                return m_Convertor.convert(AUTILSLib.aeDATA_CONVERSION.aeDC_HEX_TO_ASCII_WIDE, ref encryptedString);
            }
            else
                return encryptedString;
        }

        public string DecryptString(string stringToDecrypt)
        {
            m_Logger.LogInfo(Language.GetString("INFO_CRYPTO_DECRYPT_STRING"), SeverityEnum.Minor);

            // Null or empty input returns an empty string. Otherwise the input goes through the
            // reverse conversion first, undoing the step EncryptString applied last.
            if (stringToDecrypt != null && stringToDecrypt.Length > 0)
            {
                String decryptedStringValue = String.Empty;
                String decryptResult = String.Empty;

                m_CryptoData.CryptDirectioin = AECRYPTOLib.aeCRYPT_DIRECTION.CRYPT_DIRECTION_DECRYPT;
                decryptResult = m_Convertor.convert(AUTILSLib.aeDATA_CONVERSION.aeDC_ASCII_TO_HEX_WIDE, ref stringToDecrypt);
                if (m_CryptoData.cryptData(ref decryptResult, out decryptedStringValue, true) == false)
                {
                    ApplicationException e = new ApplicationException(Language.GetString("ERROR_CRYPTO_DECRYPT_STRING"));
                    m_Logger.LogError(e, SeverityEnum.Critical);
                    throw e;
                }

                // For example, a decrypted "PCabc" returns "abc". A result of two characters or
                // fewer, such as the marker alone from an empty original, returns an empty string.
                if (decryptedStringValue.Length > 2)
                    return decryptedStringValue.Substring(2);
                else
                    return "";
            }

            return "";
        }

        /// <summary>
        /// XORs each ASCII byte of strOrg with strKey, restarting the key when it runs out. For
        /// example, "AB" with key "k" gives bytes 65^107=42 and 66^107=41, that is "*)". Running
        /// the result through again with the same key restores the input. The key must be
        /// non-empty, or key[0] is out of range.
        /// </summary>
        public string EncryptX(string strOrg, string strKey)
        {
            string result = string.Empty;

            byte[] org = Encoding.ASCII.GetBytes(strOrg);
            byte[] key = Encoding.ASCII.GetBytes(strKey);
            byte[] k = new byte[org.Length];

            int Key_Size = 0;

            for (int i = 0; i < org.Length; i++)
            {
                k[i] = (byte)(org[i] ^ key[Key_Size]);

                Key_Size++;
                if (Key_Size == key.Length)
                {
                    Key_Size = 0;
                }
            }
            result = Encoding.ASCII.GetString(k, 0, k.Length);

            return result;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed members are disposed only on an explicit Dispose. The finalizer path still
        /// releases the COM objects. The flag keeps a second call from releasing them again.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.m_Disposed)
            {
                if (disposing)
                {
                    m_Component.Dispose();
                }

                // Only a COM object has a reference to release; the stand-ins are managed objects.
                if (System.Runtime.InteropServices.Marshal.IsComObject(m_Convertor))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Convertor);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_CryptoData);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Csp);
                }
            }
            this.m_Disposed = true;
        }

        #endregion
    }
}
