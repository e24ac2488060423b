namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// One pending transfer of a kept value onto a destination property, with its paste operation.
    /// </summary>
    internal class DestinationToSourceInformation
    {
        public DestinationToSourceInformation(ElectricalProperty destinationElectricalProperty, ElectricalPropertyCopy sourceElectricalProperty, PastedPropertyOperations pastedPropertyOperation)
        {
            this.DestinationElectricalProperty = destinationElectricalProperty;
            this.SourceElectricalProperty = sourceElectricalProperty;
            this.PastedPropertyOperation = pastedPropertyOperation;
        }

        public ElectricalProperty DestinationElectricalProperty { get; private set; }

        public ElectricalPropertyCopy SourceElectricalProperty { get; private set; }

        public PastedPropertyOperations PastedPropertyOperation { get; private set; }
    }
}
