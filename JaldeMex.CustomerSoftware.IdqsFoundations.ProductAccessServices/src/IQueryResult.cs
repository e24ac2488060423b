namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices
{
    /// <summary>
    /// The result of a query on the offer, whose items are built on demand.
    /// </summary>
    public interface IQueryResult
    {
        /// <summary>The number of items found.</summary>
        int Total { get; }

        /// <summary>Builds every item found.</summary>
        void BuildAll();

        /// <summary>Returns a built item.</summary>
        object this[int index] { get; }
    }
}
