namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data naming a component and the connection point that moved on it.
    /// </summary>
    public class ComponentConnectionPointMovedEventArg : ComponentEventArg
    {
        #region Fields

        private BusinessConnectionPoint businessConnectionPoint;

        #endregion

        #region Contructors

        public ComponentConnectionPointMovedEventArg(BaseComponent baseComponent, BusinessConnectionPoint businessConnectionPoint)
            : base(baseComponent)
        {
            this.businessConnectionPoint = businessConnectionPoint;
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
