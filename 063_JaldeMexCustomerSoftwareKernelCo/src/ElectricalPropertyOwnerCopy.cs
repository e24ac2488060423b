namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// The kept electrical properties of one owner (component, result, switchboard ...) and the
    /// owner's type, base of the copy model.
    /// </summary>
    public class ElectricalPropertyOwnerCopy : IHasElectricalPropertyToKeep
    {
        private readonly Dictionary<string, ElectricalPropertyCopy> electricalPropertyToKeep;

        private readonly Type dotNetType;

        /// <summary>
        /// Keeps the properties of the owner that carry the PastedProperty attribute.
        /// </summary>
        /// <param name="owner">The owner to copy.</param>
        public ElectricalPropertyOwnerCopy(IHasElectricalProperty owner)
        {
            this.electricalPropertyToKeep = KernelFunctionalBlockStorage.GetElectricalPropertyCopies(owner);
            this.dotNetType = owner.GetType();
        }

        public Dictionary<string, ElectricalPropertyCopy> ElectricalPropertyToKeep
        {
            get { return this.electricalPropertyToKeep; }
        }

        public Type DotNetType
        {
            get { return this.dotNetType; }
        }
    }
}
