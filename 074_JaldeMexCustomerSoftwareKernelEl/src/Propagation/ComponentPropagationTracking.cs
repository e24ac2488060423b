using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation
{
    /// <summary>
    /// The components a propagation went through, in order; ToString lists their names for the log.
    /// </summary>
    public class ComponentPropagationTracking
    {
        private PropagationTypeEnumeration propagationType;
        private List<ElectricalNetworkComponent> components = new List<ElectricalNetworkComponent>();

        public ComponentPropagationTracking(PropagationTypeEnumeration propagationType)
        {
            this.propagationType = propagationType;
        }

        /// <summary>
        /// Records a component the propagation went through.
        /// </summary>
        public void Add(ElectricalNetworkComponent component)
        {
            this.components.Add(component);
        }

        public override string ToString()
        {
            return this.propagationType + ": " + string.Join(", ", this.components.Select(component => component.Name == null ? component.Id.ToString() : component.Name.Value));
        }
    }
}
