namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// SRP specific Node.
    /// </summary>
    [Serializable]
    public class SRPNotificationBarItem : SRPGroupBase, IClickThrough
    {
        /// <summary>
        /// The notification bar item type.
        /// </summary>
        private SRPNotificationBarItemType notificationBarItemType;

        /// <summary>
        /// The ComponentIdentifier of the notification bar item.
        /// </summary>
        private Guid componentIdentifier;

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPNotificationBarItem"/> class.
        /// </summary>
        /// <param name="notificationBarItemActionType">Type of the notification bar item action.</param>
        public SRPNotificationBarItem(SRPNotificationBarItemType notificationBarItemActionType)
        {
            this.notificationBarItemType = notificationBarItemActionType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPNotificationBarItem"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming Context.</param>
        protected SRPNotificationBarItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "SRPNotificationBarItemType")
                {
                    this.notificationBarItemType = (SRPNotificationBarItemType)info.GetValue(entry.Name, typeof(SRPNotificationBarItemType));
                }
                else if (entry.Name == "SRPNotificationBarItemComponentIdentifier")
                {
                    this.componentIdentifier = (Guid)info.GetValue(entry.Name, typeof(Guid));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPNotificationBarItem"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public SRPNotificationBarItem(SRPNotificationBarItem source) : base(source) 
        { 
            this.notificationBarItemType = source.notificationBarItemType;
            this.componentIdentifier = source.componentIdentifier;
        }

        /// <summary>
        /// Called when serializing.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base state is written along with the notification bar item type and component
            // identifier.
            base.GetObjectData(info, context);
            info.AddValue("SRPNotificationBarItemType", this.notificationBarItemType, typeof(SRPNotificationBarItemType));
            info.AddValue("SRPNotificationBarItemComponentIdentifier", this.componentIdentifier, typeof(Guid));
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The SRPNotificationBarItem clone.</returns>
        public override object Clone()
        {
            return new SRPNotificationBarItem(this);
        }

        /// <summary>
        /// Gets the type of the notification bar item action.
        /// </summary>
        public SRPNotificationBarItemType NotificationBarItemType
        {
            get
            {
                return this.notificationBarItemType;
            }
        }

        /// <summary>
        /// Gets or sets the component identifier.
        /// </summary>
        /// <value>The component identifier.</value>
        public Guid ComponentIdentifier
        {
            get { return this.componentIdentifier; }
            set { this.componentIdentifier = value; }
        }

        #region IClickThrough Members

        /// <summary>
        /// From IClickThrough.
        /// </summary>
        public virtual ClickThroughState MouseClickOccured()
        {
            return ClickThroughState.Continue;
        }

        /// <summary>
        /// From IClickThrough.
        /// </summary>
        public virtual ClickThroughState CurrentState
        {
            // This is always Continue here, matching what MouseClickOccured returns.
            get { return ClickThroughState.Continue; }
        }

        #endregion
    }
}
