/*
 * Encrypts and decrypts strings with Rijndael, using its default CBC mode and PKCS7 padding. The
 * key and IV are derived once in the static constructor from two built-in constants through
 * Rfc2898DeriveBytes. Encrypt returns Base64 of the ciphertext of the UTF-16 bytes, and Decrypt
 * reverses those steps with the same key and IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DataSpot.Data.Util
{
	/// <summary>
	/// Provides a simple encrypt/decrypt function to users of encrypted connectionstrings.
	/// </summary>
	internal static class EncryptionUtil
	{
		private const ulong KEY1 = 8668919334616721459;
		private const ulong KEY2 = 5071700;

		/// <summary>
		/// The key
		/// </summary>
        private static readonly byte[] key;
	    private static readonly byte[] iv;

        private static readonly Rfc2898DeriveBytes keyGenerator;

        /// <summary>
        /// Initializes the <see cref="EncryptionUtil"/> class.
        /// </summary>
		static EncryptionUtil()
		{
			// The salt is the 8 bytes of KEY1 followed by the first 3 bytes of KEY2, in machine
			// byte order; the i < 11 check drops the rest of KEY2.
			byte[] keyBytes = new byte[11]; //11 bytes (88 bits) of salt.
			int i = 0;
			foreach(byte b in BitConverter.GetBytes(KEY1))
			{
				keyBytes[i++] = b;
			}
			foreach(byte b in BitConverter.GetBytes(KEY2))
			{
				if(i < 11) 
				{
					keyBytes[i++] = b;
				}
			}

			// The same bytes serve as the password, read as ASCII, and as the salt.
			keyGenerator = new Rfc2898DeriveBytes(Encoding.ASCII.GetString(keyBytes), keyBytes);

		    // Consecutive GetBytes calls continue the derived stream, so the 16-byte IV follows
		    // the 32-byte key rather than repeating it.
		    key = keyGenerator.GetBytes(32);
		    iv = keyGenerator.GetBytes(16);
		}

        public static string Encrypt(string inputText)
		{
			var rijndaelCipher = new RijndaelManaged { Key = key, IV = iv };
			
			byte[] plainText = Encoding.Unicode.GetBytes(inputText);
			using (var encryptor = rijndaelCipher.CreateEncryptor())
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
					{
						cryptoStream.Write(plainText, 0, plainText.Length);
						// FlushFinalBlock writes the padded last block before the buffer is read.
						cryptoStream.FlushFinalBlock();
						return Convert.ToBase64String(memoryStream.ToArray());
					}
				}
			}
		}

		public static string Decrypt(string inputText)
		{
			RijndaelManaged rijndaelCipher = new RijndaelManaged();
			byte[] encryptedData = Convert.FromBase64String(inputText);
			using (ICryptoTransform decryptor = rijndaelCipher.CreateDecryptor(key, iv))
			{
				using (MemoryStream memoryStream = new MemoryStream(encryptedData))
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream,
									decryptor, CryptoStreamMode.Read))
					{
						// The ciphertext is at least as long as the plaintext, so its length is
						// enough for the buffer, and only decryptedCount bytes are decoded.
						byte[] plainText = new byte[encryptedData.Length];
						int decryptedCount = cryptoStream.Read(plainText, 0, plainText.Length);
						return Encoding.Unicode.GetString(plainText, 0, decryptedCount);
					}
				}
			}
		}
    }
}
