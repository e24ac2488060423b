using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Event data for a component move: its location before and after, and whether the move may
    /// raise user messages (true unless the mover says otherwise).
    /// </summary>
    public class ComponentMovedEventArg : ComponentEventArg
    {
        #region Fields

        private Point newPosition;
        private Point oldPosition;
        private bool signalMessages;

        #endregion

        #region Contructors

        public ComponentMovedEventArg(BaseComponent baseComponent, Point newPosition, Point oldPosition)
            : this(baseComponent, newPosition, oldPosition, true)
        {
        }

        public ComponentMovedEventArg(BaseComponent baseComponent, Point newPosition, Point oldPosition, bool signalMessages)
            : base(baseComponent)
        {
            this.newPosition = newPosition;
            this.oldPosition = oldPosition;
            this.signalMessages = signalMessages;
        }

        #endregion

        #region Properties

        public Point NewPosition
        {
            get { return newPosition; }
        }

        public Point OldPosition
        {
            get { return oldPosition; }
        }

        public bool SignalMessages
        {
            get { return signalMessages; }
        }

        #endregion
    }
}
