namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data naming a component and the connection point added to it.
    /// </summary>
    public class ComponentConnectionPointAddedEventArg : ComponentEventArg
    {
        #region Fields

        private BusinessConnectionPoint businessConnectionPoint;

        #endregion

        #region Contructors

        public ComponentConnectionPointAddedEventArg(BaseComponent baseComponent, BusinessConnectionPoint businessConnectionPoint)
            : base(baseComponent)
        {
            this.businessConnectionPoint = businessConnectionPoint;
        }

        #endregion

        #region Properties

        public  BusinessConnectionPoint BusinessConnectionPoint
        {
            get { return businessConnectionPoint; }
        }

        #endregion
    }
}
