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
            // UTF-8 keeps non-ASCII characters, so a name such as "José" survives the round trip.
            // A null input throws.
            byte[] toEncodeAsBytes = Encoding.UTF8.GetBytes(toEncode);
            string returnValue = Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }

        public static string DecodeFrom64(string encodedData)
        {
            // Throws FormatException when the input is not valid Base64, for example when its
            // length is not a multiple of four.
            byte[] encodedDataAsBytes = Convert.FromBase64String(encodedData);
            string returnValue = Encoding.UTF8.GetString(encodedDataAsBytes);

            return returnValue;
        }
    }
}
