namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Bundles the inputs of a property change so they can be passed to a use case as one object
    /// array.
    /// </summary>
    public class UseCaseChangePropertyLaunchParameters : KernelUseCaseLaunchParameters
    {
        private IHasElectricalProperty _ownerComponent;
        public IHasElectricalProperty OwnerComponent{
            get { return _ownerComponent; }
            set { _ownerComponent = value; }
        }

        private ElectricalProperty _electricalPropertyToModify;
        public ElectricalProperty ElectricalPropertyToModify
        {
            get { return _electricalPropertyToModify; }
            set { _electricalPropertyToModify = value; }
        }

        private object _newValueToSet;
        public object NewValueToSet
        {
            get { return _newValueToSet; }
            set { _newValueToSet = value; }
        }

        private string _newDisplayValueToSet;
        public string NewDisplayValueToSet
        {
            get { return _newDisplayValueToSet; }
            set { _newDisplayValueToSet = value; }
        }

        /// <summary>
        /// The array order is owner, property, new value, display value; a consumer reading by
        /// index depends on this order, so keep it in step with any reader.
        /// </summary>
        public override object[] ReadParametersAsObjectArray()
        {
            return new object[] { _ownerComponent, _electricalPropertyToModify, _newValueToSet, _newDisplayValueToSet };
        }
    }
}
