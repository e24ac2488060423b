using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductData
{
    /// <summary>
    /// The catalogue data of a part that a list shows: its identifier and picture (none when null).
    /// </summary>
    public class PartData
    {
        private readonly PartId id;
        private readonly IExternalResource picture;

        public PartData(PartId id, IExternalResource picture)
        {
            this.id = id;
            this.picture = picture;
        }

        public PartId Id
        {
            get { return id; }
        }

        public IExternalResource Picture
        {
            get { return picture; }
        }
    }
}
