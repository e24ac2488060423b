using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSProduct
{
    /// <summary>
    /// A configured product: its seed and its root component.
    /// </summary>
    public class Product
    {
        private readonly ProductSeed seed;
        private readonly ProductComponent content;

        public Product(ProductSeed seed, ProductComponent content)
        {
            if (seed == null)
                throw new ArgumentNullException("seed");
            if (content == null)
                throw new ArgumentNullException("content");

            this.seed = seed;
            this.content = content;
        }

        public ProductSeed Seed
        {
            get { return seed; }
        }

        public ProductComponent Content
        {
            get { return content; }
        }
    }
}
