using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using Syncfusion.Windows.Forms.Diagram; 

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    /// <summary>
    /// Carries a batch of connection requests between symbol points, plus one overall connection
    /// type for the whole batch.
    /// </summary>
    public class AskConnectionEventArgs : EventArgs
    {
        private ConnectionTypeForAskConnectionStatus connectionType;
        /// <summary>
        /// Created with the args, so AskConnections is never null; callers may add items either
        /// through AddItem or directly on the exposed collection.
        /// </summary>
        private Collection<AskConnectionItem> askConnections = new Collection<AskConnectionItem>();
        public AskConnectionEventArgs()
        {
           

        }

        public void AddItem(AskConnectionItem askConnectionItem)
        {
            askConnections.Add(askConnectionItem);
        }


        public ConnectionTypeForAskConnectionStatus ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        public Collection<AskConnectionItem> AskConnections
        {
            get {return this.askConnections; }
        }

        /// <summary>
        /// One line per item, in insertion order; an empty batch gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (AskConnectionItem item in askConnections)
            {
                sb.Append(item.ToString());
                sb.AppendLine();
            }
            return sb.ToString();
        }

    }


    /// <summary>
    /// One requested link between a point on a source block and a point on a target block,
    /// identified by Guids; the endpoints are fixed at construction, while status and message are
    /// filled in afterwards.
    /// </summary>
    public class AskConnectionItem
    {
        private Guid blockFromIdentifier;
        private Guid pointFromIdentifier;
        private ConnectionPointType pointFromType;

        private Guid blockToIdentifier;
        private Guid pointToIdentifier;
        private ConnectionPointType pointToType;

        private ConnectionTypeForAskConnectionStatus askConnectionItemStatus;
        /// <summary>
        /// Stays null until a handler sets it.
        /// </summary>
        private String nokMessage;

        public AskConnectionItem(Guid blockFromIdentifier, Guid pointFromIdentifier, ConnectionPointType pointFromType,
                                  Guid blockToIdentifier, Guid pointToIdentifier, ConnectionPointType pointToType)
        {
            this.blockFromIdentifier = blockFromIdentifier;
            this.blockToIdentifier = blockToIdentifier;
            this.pointFromType = pointFromType;
            this.pointToType = pointToType;
            this.pointFromIdentifier = pointFromIdentifier;
            this.pointToIdentifier = pointToIdentifier;

        }

        public Guid BlockFromIdentifier
        {
            get { return blockFromIdentifier; }
        }

        public Guid PointFromIdentifier
        {
            get { return pointFromIdentifier; }
        }

        public ConnectionPointType PointFromType
        {
            get { return pointFromType; }
        }

        public Guid BlockToIdentifier
        {
            get { return blockToIdentifier;  }
        }


        public Guid PointToIdentifier
        {
            get { return pointToIdentifier; }
        }

        public ConnectionPointType PointToType
        {
            get { return pointToType; }
        }
      

        public ConnectionTypeForAskConnectionStatus AskConnectionItemStatus
        {
            get { return askConnectionItemStatus; }
            set { askConnectionItemStatus = value; }
        }

        public String NokMessage
        {
            get { return nokMessage; }
            set { nokMessage = value; }
        }

        public override string ToString()
        {
            // Lists the target point before the source point, and leaves out the block identifiers
            // and the status.
            return pointToIdentifier.ToString() + " -> " + pointFromIdentifier.ToString();
        }
    }
}
