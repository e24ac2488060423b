using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;


namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// The graphical representation of the action bar 
    /// </summary>
    [Serializable]
    public class SRPActionBar : SRPGroupBase, IBoundable, IPartialCloned
    {
        /// <summary>
        /// Gap in pixels between consecutive items; zero makes each item start exactly where the
        /// previous one ends.
        /// </summary>
        private const float itemOffset = 0;

        public event EventHandler<EventArgs> ActionBarItemClicked;

        private Guid componentIdentifier;

        #region private fields


        private bool vertical;


        #endregion

        #region data

        /// <summary>
        /// Keyed by insertion index, so enumeration runs in index order and Insert can find the
        /// item at index - 1 by key.
        /// </summary>
        private SortedDictionary<int, SRPActionBarItem> actionBarItems;

        #endregion

        #region constructor and destructor

        /// <summary>
        /// default constructor
        /// </summary>
        public SRPActionBar(bool vertical)
        {
            actionBarItems = new SortedDictionary<int, SRPActionBarItem>();
            this.LineHitTestPadding = 0;
            this.PinPoint = new PointF();
            this.PinPointOffset = new SizeF();
            this.vertical = vertical;
        }

        /// <summary>
        /// Constructor used for clone support
        /// </summary>
        /// <param name="source">The source action bar used to create this instance.</param>
        public SRPActionBar(SRPActionBar source)
            : base(source)
        {
            // Each cloned entry must point at the child node copied by the base clone, not at the
            // source's item, so items are looked up again by name.
            this.actionBarItems = new SortedDictionary<int, SRPActionBarItem>();
            this.LineHitTestPadding = source.LineHitTestPadding;
            this.vertical = source.vertical;
            this.componentIdentifier = source.componentIdentifier;

            foreach (KeyValuePair<int, SRPActionBarItem> kvp in source.actionBarItems)
            {
                // If no copied child carries that name, the stored value becomes null and the
                // event wiring below skips it.
                this.actionBarItems.Add(kvp.Key, this.GetChildByName(kvp.Value.Name) as SRPActionBarItem);
            }

            // The clone rewires its own handler so clicks on the copied toggle buttons raise this
            // bar's event, not the source's.
            foreach (SRPActionBarItem actionBarItem in this.actionBarItems.Values)
            {
                SRPActionBarToggleButtonItem srpActionBarToggleButtonItem = actionBarItem as SRPActionBarToggleButtonItem;
                if (srpActionBarToggleButtonItem != null)
                {
                    srpActionBarToggleButtonItem.ActionBarItemClicked += new EventHandler<EventArgs>(actionBarToggleButtonItem_ActionBarItemClicked);
                }
            }
            
        }
        #endregion

        #region Serialize / deserialize

        /// <summary>
        /// Initializes a new instance of the SRPActionBar class 
        /// that is serialized with the specified SerializationInfo and StreamingContext.
        /// </summary>
        protected SRPActionBar(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            actionBarItems = new SortedDictionary<int, SRPActionBarItem>();
        }

        /// <summary>
        /// GetObjectData is part of the ISerializable interface. It is called when the object is serialized.
        /// </summary>
        protected override void GetObjectData(
           SerializationInfo info,
          StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
      
        /// <summary>
        /// Adds an item at a unique index and places it directly after the item at index - 1. A
        /// duplicate index throws ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, SRPActionBarItem actionBarItem)
        {
            if (!this.actionBarItems.ContainsKey(index))
            {
                this.actionBarItems.Add(index, actionBarItem);
                actionBarItem.ComponentIdentifier = this.componentIdentifier;
                SRPActionBarToggleButtonItem srpActionBarToggleButtonItem = actionBarItem as SRPActionBarToggleButtonItem;
                if (srpActionBarToggleButtonItem != null)
                {
                    srpActionBarToggleButtonItem.ActionBarItemClicked += new EventHandler<EventArgs>(actionBarToggleButtonItem_ActionBarItemClicked);
                }

                PointF newPosition = new PointF(0, 0);
                if (vertical)
                {
                    // An item is laid out relative to index - 1 only; if that key was never
                    // inserted, or for index 0, it goes to the origin.
                    if (this.actionBarItems.Count > 1 && index > 0 && this.actionBarItems.ContainsKey(index - 1))
                    {
                        RectangleF previousBounds = this.actionBarItems[index - 1].BoundingRectangle;
                        // Vertical bar: same left edge as the previous item, top at its bottom
                        // plus itemOffset. Example: previous item at Y 0 with height 20 puts this
                        // one at Y 20.
                        newPosition = new PointF(previousBounds.Left, this.actionBarItems[index - 1].BoundingRectangle.Bottom + itemOffset);                   
                    }
                }
                else
                {
                    if (this.actionBarItems.Count > 1 && index > 0 && this.actionBarItems.ContainsKey(index - 1))
                    {
                        RectangleF previousBounds = this.actionBarItems[index - 1].BoundingRectangle;
                        // Horizontal bar: top aligned with the previous item, left edge at its
                        // right edge plus itemOffset.
                        newPosition = new PointF(previousBounds.Right + itemOffset, this.actionBarItems[index - 1].BoundingRectangle.Top);
                    }
                }
                
                actionBarItem.PinPointOffset = new SizeF(0, 0);
                actionBarItem.PinPoint = newPosition;
                // The pin point is set before the item is appended, so the group bounds include
                // the item at its final position.
                this.AppendChild(actionBarItem);
                // Appending a child can move the group, so its pin point and offset are reset to
                // the origin after every insert.
                PinPoint = new PointF(0, 0);
                this.PinPointOffset = new SizeF();
            }
            else
            {
                throw new ArgumentOutOfRangeException(WarningMessage.ACTIONBAR_DUPLICATE_INSERTION_INDEX);
            }
        } 

        /// <summary>
        /// Returns the first item with that action type in index order, or null when none has it.
        /// </summary>
        public SRPActionBarItem ActionBarItemFromType(SRPActionBarItemActionType actionBarItemActionType)
        {
            foreach (SRPActionBarItem actionBarItem in this.actionBarItems.Values)
            {
                if (actionBarItem.ActionBarItemActionType == actionBarItemActionType)
                {
                    return actionBarItem;
                }

            }

            return null;
        }

        /// <summary>
        /// Forwards a toggle button's click with the button as sender, so listeners can tell which
        /// item was clicked.
        /// </summary>
        void actionBarToggleButtonItem_ActionBarItemClicked(object sender, EventArgs e)
        {
            if (ActionBarItemClicked != null)
            {
                ActionBarItemClicked(sender, e);
            }            
        }

        #region ICloneable Members

        /// <summary>
        /// ICloneable object implementation.
        /// </summary>
        /// <returns>An object</returns>
        public override object Clone()
        {
            return new SRPActionBar(this);
        }

        #endregion ICloneable Members
        
        #region public properties
        /// <summary>
        /// The identifier is pushed to every current item, and Insert copies it to later ones, so
        /// all items keep the bar's value.
        /// </summary>
        public Guid ComponentIdentifier
        {
            get { return this.componentIdentifier; }
            set
            {
                this.componentIdentifier = value;
                foreach (SRPActionBarItem actionBarItem in this.actionBarItems.Values)
                {
                    actionBarItem.ComponentIdentifier = this.componentIdentifier;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the object shown.
        /// </summary>
        /// <returns>true if the object shown; otherwise, false.</returns>
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // The parent's hit region is refreshed only when visibility really changes, so a
                // hidden bar stops taking hits.
                if (this.Visible != value)
                {
                    base.Visible = value;
                    SRPGroup parent = this.Parent as SRPGroup;
                    if (parent != null)
                    {
                        parent.UpdateHitRegion();
                    }
                }
            }
        }


        /// <summary>
        /// Always false; the setter ignores its value.
        /// </summary>
        public bool InBoundingBox
        {
            get
            {
                return false;
            }
            set
            {
               
            }
        }

        

        #endregion public properties
        #region interface IPartialCloned implementation
        /// <summary>
        /// implementation of the interface IPartialCloned
        /// </summary>
        public bool IsClonedInPartialClone
        {
            get { return false; }
        }
                #endregion interface IPartialCloned implementation
    }
}
