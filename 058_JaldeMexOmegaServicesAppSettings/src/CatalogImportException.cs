/*
 * Defines an exception for catalog import failures that can carry an error code alongside its
 * message or inner exception.
 */
namespace JaldeMex.Omega.Services.AppSettings.CatalogImport
{
    using System;

    [Serializable]
    public class CatalogImportException : Exception
    {
        public CatalogImportErrorCode Code { get; set; }

        public CatalogImportException()
        {
        }

        public CatalogImportException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Only this constructor assigns Code; the other constructors leave it at its default
        /// value.
        /// </summary>
        public CatalogImportException(string message, CatalogImportErrorCode code)
            : base(message)
        {
            this.Code = code;
        }

        public CatalogImportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
