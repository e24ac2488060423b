using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Units
{
    /// <summary>
    /// A unit of measure, known by its identifier (for a currency, its ISO code).
    /// </summary>
    public class Unit
    {
        private readonly string id;

        public Unit(string id)
        {
            if (id == null)
                throw new ArgumentNullException("id");

            this.id = id;
        }

        public string Id
        {
            get { return id; }
        }
    }
}
