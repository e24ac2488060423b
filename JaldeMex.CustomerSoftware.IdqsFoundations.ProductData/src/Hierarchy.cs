using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductData
{
    /// <summary>
    /// A catalogue hierarchy (a way of filing the parts), known by its code.
    /// </summary>
    public class Hierarchy
    {
        private readonly string code;
        private readonly IEnumerable<HierarchyNode> nodes;

        public Hierarchy(string code, IEnumerable<HierarchyNode> nodes)
        {
            this.code = code;
            this.nodes = nodes;
        }

        public string Code
        {
            get { return code; }
        }

        /// <summary>
        /// Returns the nodes the part is filed under, in the hierarchy's order.
        /// </summary>
        public IList<HierarchyNode> GetNodesFromPart(PartId part)
        {
            return nodes.Where(node => node.Holds(part)).ToList();
        }
    }
}
