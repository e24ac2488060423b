/*
 * Encrypts and decrypts text with TripleDES, with Base64 text on the outside, and also makes
 * random ids, SHA-256 hashes and plain ASCII Base64 strings. Encrypt and Decrypt each build a new
 * provider through InitializeSymmetricCryptoProvider, use it for one transform, then clear it.
 * Both use the same key, mode and padding, so text from Encrypt round-trips through Decrypt.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Properties;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SecurityAuditor
{
	public sealed class CryptographyManager
	{
		#region variable
		private TripleDESCryptoServiceProvider tripleDES;
		private string privteKey = "PLACEHOLDER-KEY!";
		#endregion

		#region constructor

		public CryptographyManager()
		{
		}

		#endregion

		#region method

		/// <summary>
		/// Private key for triple des encryption/decryption
		/// </summary>
		private string PrivateKey
		{
			get
			{
				return this.privteKey;
			}
		}

		/// <summary>
		/// Decrypts input text to plain text
		/// </summary>
		/// <param name="inputText"></param>
		/// <returns></returns>
		public string Decrypt( string inputText )
		{
			var byteBuff = Convert.FromBase64String( inputText );
			tripleDES = InitializeSymmetricCryptoProvider();
			// Throws if the Base64 is malformed or if the last block's padding is invalid, for
			// example when the text was encrypted with another key.
			var decrypted = tripleDES.CreateDecryptor().TransformFinalBlock( byteBuff, 0, byteBuff.Length );
			tripleDES.Clear();
			return Encoding.UTF8.GetString( decrypted );
		}

		/// <summary>
		/// Encrypts input text to cipher text
		/// </summary>
		/// <param name="inputText"></param>
		/// <returns></returns>
		public string Encrypt( string inputText )
		{
			var byteBuff = Encoding.UTF8.GetBytes( inputText );
			tripleDES = InitializeSymmetricCryptoProvider();

			// PKCS7 always adds padding: a 5-byte input becomes one 8-byte block (12 Base64
			// characters), and an 8-byte input becomes two blocks.
			var encrypted = tripleDES.CreateEncryptor().TransformFinalBlock( byteBuff, 0, byteBuff.Length );
			tripleDES.Clear();
			return Convert.ToBase64String( encrypted, 0, encrypted.Length );
		}

		/// <summary>
		/// Initialize triple des service provider
		/// </summary>
		/// <returns></returns>
		private TripleDESCryptoServiceProvider InitializeSymmetricCryptoProvider()
		{
			tripleDES = new TripleDESCryptoServiceProvider();
			// TripleDES accepts only 16- or 24-byte keys, so the UTF-8 byte count of PrivateKey
			// must be one of these or this setter throws.
			tripleDES.Key = Encoding.UTF8.GetBytes( PrivateKey );
			tripleDES.Mode = CipherMode.ECB;
			tripleDES.Padding = PaddingMode.PKCS7;

			return tripleDES;
		}

		public string GetUniqueId()
		{
			var bytes = new byte[32];
			RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();

			rngCsp.GetBytes( bytes );

			// 32 bytes give 44 Base64 characters ending in one '='; swapping '+' and '/' and
			// dropping the '=' leaves a 43-character id that is safe in URLs.
			string stringBytes = Convert.ToBase64String( bytes ).Replace( '+', '-' ).Replace( '/', '_' ).Replace( "=", "" );
			return stringBytes;
		}

		public string GetHashCode( string uniqueId )
		{
			var sha256 = new SHA256Managed();
			sha256.ComputeHash( Encoding.UTF8.GetBytes( uniqueId ) );

			// Trimmed the same way as GetUniqueId, so the 32-byte digest also comes out as 43
			// characters.
			var stringHash = Convert.ToBase64String( sha256.Hash ).Replace( '+', '-' ).Replace( '/', '_' ).Replace( "=", "" );

			return stringHash;
		}

		public string EncodeToBase64( string toEncode )
		{
			// ASCII turns non-ASCII characters into '?', so DecodeFromBase64 gives back the
			// original only for pure ASCII text.
			byte[] toEncodeAsBytes = System.Text.ASCIIEncoding.ASCII.GetBytes( toEncode );
			string returnValue = System.Convert.ToBase64String( toEncodeAsBytes );
			return returnValue;
		}

		public string DecodeFromBase64( string toDecode )
		{
			byte[] toDecodeAsBytes = System.Convert.FromBase64String( toDecode );
			string returnValue = System.Text.ASCIIEncoding.ASCII.GetString( toDecodeAsBytes );
			return returnValue;
		} 
		#endregion
	}
}
