namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

    /// <summary>
    /// The copy of an electrical component: its kept properties, its id and, for a cable, a copy
    /// of its method of installation.
    /// </summary>
    public class ElectricalComponentCopy : ElectricalPropertyOwnerCopy
    {
        public ElectricalComponentCopy(ElectricalComponent electricalComponent)
            : base(electricalComponent)
        {
            this.ElectricalComponentCopyGuid = electricalComponent.Id;
            Cable cable = electricalComponent as Cable;
            if (cable != null && cable.MethodOfInstallation != null)
            {
                this.CableMethodOfInstallation = cable.MethodOfInstallation.CreateCopy();
            }
        }

        public Guid ElectricalComponentCopyGuid { get; private set; }

        public CableMethodOfInstallation CableMethodOfInstallation { get; private set; }
    }
}
