using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Move event data plus the new size, so a resize can carry a position change too.
    /// </summary>
    public class ComponentResizedEventArg : ComponentMovedEventArg
    {
        #region Fields

        private Size newSize;

        #endregion

        #region Contructors

        public ComponentResizedEventArg(BaseComponent baseComponent, Point newPosition, Point oldPosition, Size newSize)
            : base(baseComponent, newPosition, oldPosition)
        {
            this.newSize = newSize;
        }

        #endregion

        #region Properties

        public Size NewSize
        {
            get { return newSize; }
        }
        #endregion
    }
}
