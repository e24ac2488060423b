using System;
using System.Text;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.Helpers
{
    /// <summary>
    /// Encode string in B64
    /// </summary>
    internal static class Base64Encoder
    {
        public static string EncodeTo64(string toEncode)
        {
            // ASCII turns every non-ASCII character into '?', so a name such as "José" comes back
            // as "Jos?" after decoding. A null input throws.
            byte[] toEncodeAsBytes = Encoding.ASCII.GetBytes(toEncode);
            string returnValue = Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }

        public static string DecodeFrom64(string encodedData)
        {
            // Throws FormatException when the input is not valid Base64, for example when its
            // length is not a multiple of four.
            byte[] encodedDataAsBytes = Convert.FromBase64String(encodedData);
            string returnValue = Encoding.ASCII.GetString(encodedDataAsBytes);

            return returnValue;
        }
    }
}
