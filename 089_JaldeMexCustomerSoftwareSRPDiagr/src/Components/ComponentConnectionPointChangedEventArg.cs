namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data for a connection point being replaced on a component, giving the previous and the
    /// new point.
    /// </summary>
    public class ComponentConnectionPointChangedEventArg : ComponentEventArg
    {
        #region Fields

        private BusinessConnectionPoint oldBusinessConnectionPoint;
        private BusinessConnectionPoint newBusinessConnectionPoint;

        #endregion

        #region Contructors

        public ComponentConnectionPointChangedEventArg(BaseComponent baseComponent, BusinessConnectionPoint oldBusinessConnectionPoint, BusinessConnectionPoint newBusinessConnectionPoint)
            : base(baseComponent)
        {
            this.oldBusinessConnectionPoint = oldBusinessConnectionPoint;
            this.newBusinessConnectionPoint = newBusinessConnectionPoint;
        }

        #endregion

        #region Properties

        public BusinessConnectionPoint OldBusinessConnectionPoint
        {
            get { return oldBusinessConnectionPoint; }
        }

        public BusinessConnectionPoint NewBusinessConnectionPoint
        {
            get { return newBusinessConnectionPoint; }
        }
        #endregion
    }
}
