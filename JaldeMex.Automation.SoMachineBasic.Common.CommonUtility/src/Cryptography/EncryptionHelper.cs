// Stand-in: the format and key of the encrypted authorization files are not part of this code base and
// are not rebuilt here, so this helper refuses every file: the licence check it serves stays in force.
using System.Security.Cryptography;
using System.Xml.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.Cryptography
{
    public static class EncryptionHelper
    {
        /// <summary>
        /// Decrypts an authorization file into its XML. Always throws: no file can be decrypted here.
        /// </summary>
        public static XDocument LoadXmlFromCryptedFile(string filePath)
        {
            throw new CryptographicException("Cannot decrypt " + filePath + ": the authorization file format is not available.");
        }
    }
}
