using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices
{
    /// <summary>
    /// An item of an offer as the application lists it; its content is the <c>PartId</c> of a part or
    /// the <c>ProductSeed</c> of a configured product.
    /// </summary>
    public interface IOfferItem
    {
        IGlobalObject<string> Name { get; }

        IGlobalObject<string> LongName { get; }

        string Reference { get; }

        /// <summary>The item's picture, or null when it has none.</summary>
        IExternalResource Picture { get; }

        object Content { get; }
    }
}
