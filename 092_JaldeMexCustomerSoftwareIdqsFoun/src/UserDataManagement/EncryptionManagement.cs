namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// File encryption / decryption and SHA1 file hashing.
	/// </summary>
	public static class EncryptionManagement
	{
		#region encryption keys
		// encryption hard keys (placeholder values)
		private static byte[] encryptionKey = new byte[] {
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00
			};

		private static byte[] encryptionIV = new byte[] {
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00,
				0x00
			};
		#endregion

		#region public methods

		/// <summary>
		/// Encrypts the file.
		/// </summary>
		/// <param name="sourceFilePath">The source file path.</param>
		/// <param name="destinationFilePath">The destination file path.</param>
		/// <returns>returns true if succeed otherwise false.</returns>
		public static bool EncryptFile(string sourceFilePath, string destinationFilePath)
		{
			if (!File.Exists(sourceFilePath))
			{
				throw new FileNotFoundException(string.Format(
					CultureInfo.InvariantCulture, "File to encrypt {0} not found", sourceFilePath));
			}
			
			RijndaelManaged provider = new RijndaelManaged();
			using (FileStream fileStreamEncrypt = new FileStream(destinationFilePath, FileMode.Create))
			using (CryptoStream cryptoStreamEncrypt = new CryptoStream(fileStreamEncrypt, provider.CreateEncryptor(encryptionKey, encryptionIV), CryptoStreamMode.Write))
			using (BinaryWriter binaryWriterContent = new BinaryWriter(cryptoStreamEncrypt))
			using (FileStream fileStreamDecrypted = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read))
			using (BinaryReader binaryReaderDecryptedContent = new BinaryReader(fileStreamDecrypted))
			{
				byte[] buffer = new byte[8192];
				int numRead;
				while ((numRead = binaryReaderDecryptedContent.Read(buffer, 0, buffer.Length)) > 0)
				{
					binaryWriterContent.Write(buffer, 0, numRead);
				}
			}

			return true;
		}

		/// <summary>
		/// Decrypts the file.
		/// </summary>
		/// <param name="sourceFilePath">The source file path.</param>
		/// <param name="destinationFilePath">The destination file path.</param>
		/// <returns>returns true if succeed otherwise false.</returns>
		public static bool DecryptFile(string sourceFilePath, string destinationFilePath)
		{
			if (!File.Exists(sourceFilePath))
			{
				throw new FileNotFoundException(string.Format(
					CultureInfo.InvariantCulture,  "File to decrypt {0} not found", sourceFilePath));
			}
			
			RijndaelManaged provider = new RijndaelManaged();
			using (FileStream fileStreamEncrypted = new FileStream(sourceFilePath, FileMode.Open))
			using (CryptoStream cryptoStreamDecrypt = new CryptoStream(fileStreamEncrypted, provider.CreateDecryptor(encryptionKey, encryptionIV), CryptoStreamMode.Read))
			using (BinaryReader binaryReaderDecryptedContent = new BinaryReader(cryptoStreamDecrypt))
			using (FileStream fileStreamDecrypted = new FileStream(destinationFilePath, FileMode.Create))
			using (BinaryWriter binaryWriterDecryptedContent = new BinaryWriter(fileStreamDecrypted))
			{
				byte[] buffer = new byte[8192];
				int numRead;
				while ((numRead = binaryReaderDecryptedContent.Read(buffer, 0, buffer.Length)) > 0)
				{
					binaryWriterDecryptedContent.Write(buffer, 0, numRead);
				}
			}

			return true;
		}

		/// <summary>
		/// Check the integrity using SHA1.
		/// </summary>
		/// <param name="filePath"> The file path. </param>
		/// <returns>
		/// returns null when the path or file not exist, or file path empty, throw exception
		/// other wise returns string the SHA1
		/// </returns>
		public static string ComputeHashCode(string filePath)
		{
			if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
			{
				return null;
			}
			
			SHA1 sha1 = SHA1.Create();
			byte[] buffer = null;
			FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			
			// Get the sha1 value
			buffer = sha1.ComputeHash(fileStream);
			fileStream.Close();
			if (buffer == null)
			{
				throw new UserDataException();
			}

			// Convert the byte array to string
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < buffer.Length; i++)
			{
				stringBuilder.Append(buffer[i].ToString("X2",  CultureInfo.InvariantCulture));
			}

			return stringBuilder.ToString();
		}
		#endregion
	}
}
