namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// The values of one electrical property, kept when its owner is copied or switched, so that
    /// they can be written back on another owner.
    /// </summary>
    public class ElectricalPropertyCopy
    {
        /// <summary>
        /// Keeps the key, value, displayed value, lock state, input mode and applicability of the
        /// given property.
        /// </summary>
        /// <param name="electricalProperty">The property to keep.</param>
        public ElectricalPropertyCopy(ElectricalProperty electricalProperty)
        {
            this.PropertyKey = electricalProperty.Key;
            this.PropertyValue = electricalProperty.ReadValue();
            this.PropertyDisplayedValue = electricalProperty.DisplayedValue;
            this.IsLocked = electricalProperty.IsLocked;
            this.InputMode = electricalProperty.InputMode;
            this.IsApplicable = electricalProperty.IsApplicable;
        }

        public string PropertyKey { get; private set; }

        public object PropertyValue { get; private set; }

        public string PropertyDisplayedValue { get; private set; }

        public bool IsLocked { get; private set; }

        public InputMode InputMode { get; private set; }

        public bool IsApplicable { get; private set; }
    }
}
