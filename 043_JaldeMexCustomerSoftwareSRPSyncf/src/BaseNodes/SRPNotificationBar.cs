using System;
using System.Collections.Generic;
using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable()]
    public class SRPNotificationBar : SRPGroupBase, IBoundable, IPartialCloned
    {
        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="vertical"></param>
        public SRPNotificationBar(bool vertical) : base()
        {
            // Remove Useless pinpoint rectangle
            PinPoint = new PointF();
            PinPointOffset = new SizeF();
            this.vertical = vertical;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        public SRPNotificationBar(SRPNotificationBar source)
            : base(source)
        {
            this.vertical = source.vertical;
            this.componentIdentifier = source.componentIdentifier;
            // The base copy has already cloned the children, so items are mapped to the clones by
            // name; item names must be unique within the bar or the wrong clone is mapped.
            foreach (KeyValuePair<int, SRPNotificationBarItem> kvp in source.notificationBarItems)
            {
                notificationBarItems.Add(kvp.Key, (SRPNotificationBarItem)this.GetChildByName(kvp.Value.Name));
            }
        }



        #endregion

        #region Variables

        /// <summary>
        /// Gap in pixels between items and before the first one.
        /// </summary>
        private const float itemOffset = 2F;

        private Guid componentIdentifier;

        private bool vertical = false;

        /// <summary>
        /// Sorted by slot index; Insert places a new item from the item at index - 1 only, so gaps
        /// in the indices reset the layout to the origin.
        /// </summary>
        private SortedDictionary<int, SRPNotificationBarItem> notificationBarItems = new SortedDictionary<int, SRPNotificationBarItem>();

        #endregion

        #region Serializable

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationBar"/>
        /// class with serialized data
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>
        /// that holds the serialized object data</param>
        /// <param name="context">The <see cref="StreamingContext"/>
        /// that indicates the source and destination for a given
        /// serialized stream</param>
        protected SRPNotificationBar(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "SRPNotificationBar.vertical": this.vertical = (bool)entry.Value; break;
                    case "SRPNotificationBar.componentIdentifier": this.componentIdentifier = (Guid)entry.Value; break;
                    case "SRPNotificationBar.notificationBarItems": this.notificationBarItems = (SortedDictionary<int, SRPNotificationBarItem>)entry.Value; break;
                }
            }
        }

        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface and returns the data needed
        /// to serialize the Node
        /// </summary>
        /// <param name="info">Contains the information required to serialize the Node</param>
        /// <param name="context">A <see cref="StreamingContext"/> containing the source and 
        /// destination of the serialized stream associated with the Node</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SRPNotificationBar.vertical", this.vertical);
            info.AddValue("SRPNotificationBar.componentIdentifier", this.componentIdentifier);
            info.AddValue("SRPNotificationBar.notificationBarItems", this.notificationBarItems);
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="notificationBarItem"></param>
        public void Insert(int index, SRPNotificationBarItem notificationBarItem)
        {
            // A slot already taken throws ArgumentOutOfRangeException instead of replacing the
            // item.
            if (!notificationBarItems.ContainsKey(index))
            {
                notificationBarItems.Add(index, notificationBarItem);
                // The item takes the bar's current identifier; a later change to
                // ComponentIdentifier is passed on to all items.
                notificationBarItem.ComponentIdentifier = componentIdentifier;
                // Default spot for the first item, or for any item whose slot index - 1 is empty:
                // (2, 2).
                PointF pinPoint = new PointF(itemOffset, itemOffset);

                if (vertical)
                {
                    // Vertical: placed under the previous slot, with a 2-pixel gap; an item 16
                    // high at y=2 puts the next at y=20. When slot index - 1 is empty the default
                    // spot is kept.
                    if (notificationBarItems.Count > 1 && index > 0 && notificationBarItems.ContainsKey(index - 1))
                    {
                        RectangleF p = notificationBarItems[index - 1].BoundingRectangle;
                        pinPoint = new PointF(p.Left, notificationBarItems[index - 1].BoundingRectangle.Bottom + itemOffset);
                    }
                }
                else
                {
                    // Horizontal: placed to the right of the previous slot, aligned to its top; an
                    // item 16 wide at x=2 puts the next at x=20.
                    if (notificationBarItems.Count > 1 && index > 0 && notificationBarItems.ContainsKey(index - 1))
                    {
                        RectangleF p = notificationBarItems[index - 1].BoundingRectangle;
                        pinPoint = new PointF(p.Right + itemOffset, notificationBarItems[index - 1].BoundingRectangle.Top);
                    }
                }

                // The offset is cleared before the pin point is set so the pin point is the item's
                // top-left corner.
                notificationBarItem.PinPointOffset = new SizeF();
                notificationBarItem.PinPoint = pinPoint;

                AppendChild( notificationBarItem );

                // Remove Useless pinpoint rectangle
                this.PinPoint = new PointF();
                this.PinPointOffset = new SizeF();
            }
            else
            {
                throw new ArgumentOutOfRangeException("index");
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="notificationBarItemActionType"></param>
        /// <returns></returns>
        public SRPNotificationBarItem ActionBarItemFromType(SRPNotificationBarItemType notificationBarItemActionType)
        {
            // Items are scanned in slot order, so the lowest-slot item of the type is returned;
            // null when there is none.
            foreach (SRPNotificationBarItem item in notificationBarItems.Values)
            {
                if (item.NotificationBarItemType == notificationBarItemActionType)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new SRPNotificationBar(this);
        }

        /// <summary>
        /// 
        /// </summary>
        public Guid ComponentIdentifier
        {
            get
            {
                return componentIdentifier;
            }
            set
            {
                componentIdentifier = value;
                foreach (SRPNotificationBarItem item in notificationBarItems.Values)
                {
                    item.ComponentIdentifier = componentIdentifier;
                }
            }
        }

        #region IBoundable Members
        /// <summary>
        /// 
        /// </summary>
        public bool InBoundingBox
        {
            // Always false, so enclosing groups leave the bar out of their bounds; the setter
            // ignores any value.
            get
            {
                return false;
            }
            set
            {
                // Nothing to do
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="szOldSize"></param>
        /// <param name="szNewSize"></param>
        protected override void DoSizeRelatedActions(SizeF szOldSize, SizeF szNewSize)
        {
            // The old size is passed as both old and new, so the base does not scale children when
            // the bar is resized.
            base.DoSizeRelatedActions(szOldSize, szOldSize);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="szOldPinOffset"></param>
        /// <param name="szNewPinOffset"></param>
        protected override void DoPinOffsetRelatedActions(SizeF szOldPinOffset, SizeF szNewPinOffset)
        {
            // The old offset is passed twice so a pin offset change does not move the items.
            base.DoPinOffsetRelatedActions(szOldPinOffset, szOldPinOffset);
        }
        #endregion

        #endregion

        #region IPartialCloned Members
        /// <summary>
        /// 
        /// </summary>
        public bool IsClonedInPartialClone
        {
            get
            {
                // Always false for this bar.
                return false;
            }
        }
        #endregion
    }
}
