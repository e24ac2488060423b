namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data naming a component and the connection point removed from it.
    /// </summary>
    public class ComponentConnectionPointRemovedEventArg : ComponentEventArg
    {
        #region Fields

        private BusinessConnectionPoint businessConnectionPoint;

        #endregion

        #region Contructors

        public ComponentConnectionPointRemovedEventArg(BaseComponent baseComponent, BusinessConnectionPoint businessConnectionPoint)
            : base(baseComponent)
        {
            this.businessConnectionPoint =  businessConnectionPoint;
        }

        #endregion

        #region Properties

        public BusinessConnectionPoint BusinessConnectionPoint
        {
            get { return businessConnectionPoint; }
        }
        #endregion
    }
}
