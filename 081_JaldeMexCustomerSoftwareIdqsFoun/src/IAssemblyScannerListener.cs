using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Interface for the listener of events emitted by AssemblyScanner.
	/// </summary>
	public interface IAssemblyScannerListener
	{
		/// <summary>
		/// Event handler for notification of error in attribute syntax or semantics
		/// as a result of parsing of IDQS attributes.
		/// </summary>
		/// <param name="sender">The instance emitting the event.</param>
		/// <param name="e">The event data.</param>
		void AttributeErrorOccurred(object sender, AttributeErrorEventArgs e);

		/// <summary>
		/// Event handler for notification of changes in the content of a listened assembly scanner.
		/// </summary>
		/// <param name="sender">The instance emitting the event.</param>
		/// <param name="e">The event data.</param>
		void ContentChanged(object sender, EventArgs e);

		/// <summary>
		/// Event handler for notification of data format inclusion as a result of parsing
		/// of IDQS attributes.
		/// </summary>
		/// <param name="sender">The instance emitting the event.</param>
		/// <param name="e">The event data.</param>
		void DataFormatFound(object sender, DataFormatEventArgs e);

		/// <summary>
		/// Raised when the scanner finds a type-and-format association with an encoder or decoder.
		/// </summary>
		void PersistenceInfoFound(object sender, PersistenceInfoEventArgs e);

		/// <summary>
		/// Raised when the scanner finds a provider of matching fields.
		/// </summary>
		void MatchingFieldsProviderFound(object sender, MatchingFieldsProviderEventArgs e);

        /// <summary>
        /// Raised when the scanner finds a preferred format declared on a type.
        /// </summary>
        void PreferredFormatFound(object sender, PreferredFormatFoundEventArgs e);
	}
}
