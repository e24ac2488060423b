using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data for a visual change of a component, caused by the given electrical property.
    /// </summary>
    public class ComponentVisualChangedEventArg : ComponentEventArg
    {
        #region Declarations

        private ElectricalProperty electricalProperty;
        #endregion

        #region Constructeurs

        public ComponentVisualChangedEventArg(BaseComponent baseComponent, ElectricalProperty electricalProperty)
            :base (baseComponent)
        {
            this.electricalProperty = electricalProperty;
        }
        #endregion

        #region Properties

   

        public ElectricalProperty ElectricalProperty
        {
            get { return electricalProperty; }
        }

        #endregion
    }
}
