using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SecurityAuditor
{
	public class FileSignatureContainer //class to contain a list a dictionary of file signatures
	{
		private Dictionary<String, String> signatureDict { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public FileSignatureContainer()
		{
			this.signatureDict = new Dictionary<string, string>();
			
		}
		/// <summary>
		/// Add a pair of signature to a country culture or country cultures
		/// </summary>
		/// <param name="countryCode">Format should be like "en-US" , multiple culture format should be seperated by ","</param>
		/// <param name="signature">The hex signature should be seperated by a space ex.00 11 22 33</param>
		public void Add( String countryCode,String signature )
		{
			String[] countryCodes=countryCode.Split(',');
			
			//support the case where multiple country codes is for one signature ex.de-DE,en-UD
			foreach( String key in countryCodes)
			{
				 String currentKey=key.Trim();
				//the signature for one country 
				if(!signatureDict.ContainsKey(currentKey))
				{
					signatureDict.Add(currentKey,"");
				}
				signatureDict[currentKey] = signature;
			}
		}

		/// <summary>
		/// Check if there is a signature for the specified country
		/// </summary>
		/// <param name="countryCode"></param>
		/// <returns></returns>
		public bool HasSignature( String countryCode )
		{
			return this.signatureDict.ContainsKey( countryCode );
		}

		/// <summary>
		/// Return a signature
		/// </summary>
		/// <param name="countryCode"></param>
		/// <returns></returns>
		public String GetSignature( String countryCode )
		{
			if ( this.signatureDict.ContainsKey( countryCode ) )
			{
				return this.signatureDict[countryCode];
			}
			else
			{
				throw new Exception( "No signature found for " + countryCode );
			}
		}
	}

	public class PDFSecurityChecker
	{
		private const int MIN_SIGNATURE_MATCH_LENGTH = 16;//min token match length: all tokens of a signature but its last

		private FileSignatureContainer signatureContainer { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFSecurityChecker()
		{
			//Note the signature below doesn't contain the whole file content

			signatureContainer = new FileSignatureContainer();

			signatureContainer.Add( "bg-BG,cs-CZ", "25 50 44 46 2D 31 2E 35 0D 0A 25 B5 B5 B5 B5 0D 0A" );

			signatureContainer.Add( "br-FR,ca-ES,de-DE, nl-NL", "25 50 44 46 2D 31 2E 35 0D 25 E2 E3 CF D3 0D 0A 35" );

			signatureContainer.Add( "fr-FR,tr-TR", "25 50 44 46 2D 31 2E 35 0D 25 E2 E3 CF D3 0D 0A 36" );

			signatureContainer.Add( "en-US,en-GB,id-ID,pt-PT,es-ES,fr-CA", "25 50 44 46 2D 31 2E 36 0D 25 E2 E3 CF D3 0D 0A 35" );
		}

		/// <summary>
		/// Check if the PDF file is secure.
		/// </summary>
		/// <param name="countryCode"></param>
		/// <param name="filePath"></param>
		/// <returns></returns>
		///
		public bool IsHelpFileSecured( string countryCode, string filePath )
		{
			//Convert a signature to a list of int = ["00","11","22","33"] to [0x00,0x11,0x22,0x33]
			//The number style is chaged from "AF" to 0xAF
			List<int> ConvertSignature( String signature )
			{
				List<int> sigList = new List<int>();
				foreach ( String item in signature.Split( ' ' ) )
				{
					int intValue = int.Parse( item, System.Globalization.NumberStyles.HexNumber ); //AF will be converted to 0xAF or 175 in its decimal form
					sigList.Add( intValue );
				}
				return sigList;
			}
			//compare if a file signature matches a predefined signature converted from a country culture
			//note arr := [0x00,0x11,0x22,0x33]
			bool CheckSignatureMatch( List<int> sigArr, byte[] buffer, int length )
			{
				for ( int i = 0; i < length; ++i )
				{
					int signatureNum = sigArr.ElementAt( i );
					byte fileNum = buffer[i];
					if ( signatureNum != fileNum )
					{
						return false;
					}
				}
				return true;
			}

			if ( !File.Exists( filePath ) ) //if file doesn't exist, return false
			{
				return false;
			}
			if ( this.signatureContainer.HasSignature( countryCode ) ) //if a signature exists for the country code
			{
				if ( countryCode == "en-US" ) //temp fix for the problem that en-US doesn't exist
				{
					countryCode = "en-GB";
				}
				var signature = this.signatureContainer.GetSignature( countryCode ); //get the signature for the country

				var arr = ConvertSignature( signature );
				var bufferSize = arr.Count() + 1; //determine the buffersize according to the length of the signature

				using ( Stream ss = File.OpenRead( filePath ) )
				{
					var sig = new byte[bufferSize];
					if ( ss.Read( sig, 0, sig.Length ) > 0 ) //read file lenght with the span of buffersize
					{
						//check if the length of the signature is bigger than the signature array in the container
						if ( sig == null || sig.Length < arr.Count )
						{
							return false;
						}
						var results = CheckSignatureMatch( arr, sig, arr.Count() );

						//if the length of the signature is bigger than the predefined signature, let's do a minor match
						if ( !results && arr.Count > MIN_SIGNATURE_MATCH_LENGTH )
						{
							results = CheckSignatureMatch( arr, sig, MIN_SIGNATURE_MATCH_LENGTH );
						}

						return results;
					}
				}
			}

			return false;
		}
	}
}
