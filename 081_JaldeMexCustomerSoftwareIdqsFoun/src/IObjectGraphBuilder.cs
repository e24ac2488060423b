using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Rebuilds objects from serialized data, exposing the roots it produced.
	/// </summary>
	public interface IObjectGraphBuilder
    {
		/// <summary>
		/// The context in which this instance works.
		/// </summary>
		IPersistenceContext Context { get; }

		/// <summary>
		/// The ordered collection of root objects.
		/// </summary>
		IList<object> Roots { get; }

        /// <summary>
        /// Executes the construction of objects that were stored in a serialized format.
        /// </summary>
        /// <returns>The ordered collection of the objects constructed by this call.</returns>
        /// <remarks>
        /// If the object builder has been constructed using a persistent data graph, the
        /// roots are ordered by decreasing dependency count. For instance, the root with the
        /// maximum number of objects depending on it is the first root in the <see cref="Roots"/>
        /// property object.
        /// </remarks>
        IList<object> Build();
    }
}
