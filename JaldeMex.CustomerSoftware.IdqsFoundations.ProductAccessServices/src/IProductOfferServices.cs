using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSProduct;
using JaldeMex.CustomerSoftware.IdqsFoundations.ProductData;
using JaldeMex.CustomerSoftware.IdqsFoundations.Units;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices
{
    /// <summary>
    /// The product offer (catalogue) of the application: its parts, products and hierarchies, and the
    /// currency of its prices. The application hands it in through its execution context.
    /// </summary>
    public interface IProductOfferServices
    {
        /// <summary>The currency of the offer's prices.</summary>
        Currency Currency { get; }

        /// <summary>Returns the part, or null when the offer has no such revision.</summary>
        Part GetPart(PartId id);

        /// <summary>Returns the list data of a part, or null when the offer has no such part.</summary>
        PartData GetPartData(PartId id);

        /// <summary>Returns the parts whose code compares with the given one, as a result built on demand.</summary>
        IQueryResult GetPartsByCode(string code, StringOperator comparison, QueryOptions options, ProductOfferFilters filters);

        /// <summary>Returns the configured product of a reference, or null when there is none.</summary>
        Product GetProduct(string reference);

        /// <summary>The codes of the offer's hierarchies.</summary>
        IEnumerable<string> GetAllHierarchyCodes();

        /// <summary>Returns the hierarchy of a code.</summary>
        Hierarchy GetHierarchy(string code);
    }
}
