using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductData
{
    /// <summary>
    /// A node of a catalogue hierarchy and the parts filed under it.
    /// </summary>
    public class HierarchyNode
    {
        private readonly string code;
        private readonly ICollection<PartId> parts;

        public HierarchyNode(string code, ICollection<PartId> parts)
        {
            this.code = code;
            this.parts = parts;
        }

        public string Code
        {
            get { return code; }
        }

        internal bool Holds(PartId part)
        {
            return parts.Contains(part);
        }
    }
}
