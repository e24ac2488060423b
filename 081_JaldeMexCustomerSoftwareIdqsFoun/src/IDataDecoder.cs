using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// The representation of a data decoder that is capable of decoding a single
    /// data item into a (possibly initialized) instance.
    /// </summary>
    public interface IDataDecoder
    {
        /// <summary>
        /// The collection of indicators applicable to the decoding process.
        /// </summary>
        DecoderFlags Flags { get; }

        /// <summary>
        /// Returns the kind of assemblies that have jurisdiction in this object's
        /// allocation from serialized data.
        /// </summary>
        /// <param name="context">
        /// The context in which the allocation takes place.
        /// </param>
        /// <returns>
        /// </returns>
        DecoderConstraints GetAllocateConstraints(IPersistenceContext context);

        /// <summary>
        /// Returns the kind of assemblies that have jurisdiction in this object's
        /// initialization from serialized data.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        DecoderConstraints GetInitConstraints(IPersistenceContext context);

        /// <summary>
        /// Creates the destination instance before Init fills it; the tag carries decoder state
        /// into Init and Fixup.
        /// </summary>
        object Allocate(IPersistentObject source, IPersistenceContext context, out object tag);

        /// <summary>
        /// Decodes a given source into a previously created destination instance.
        /// </summary>
        /// <param name="source">The serialized data source.</param>
        /// <param name="destination">The destination object</param>
        /// <param name="context">An optional context in which registration of
        /// post-initialization outside referencers will take place.</param>
        /// <remarks>
        /// The destination object may be only partially initialized, and mainly only
        /// with object references.
        /// </remarks>
        bool Init(IPersistentObject source, object destination, IPersistenceContext context, ref object tag);

        /// <summary>
        /// Final pass after Init, with the same tag, once referenced objects are available.
        /// </summary>
        void Fixup(object instance, IPersistenceContext context, ref object tag);
    }
}
