using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// The graphical representation of a TeggleButton
    /// </summary>
    [Serializable]
    public class SRPActionBarToggleButtonItem : SRPActionBarItem, ISRPActionBarItemSelectable, IToolTipOwner
    {
        #region Members
        /// <summary>
        /// Child node names; the clone constructor uses them to find the copied bitmaps, so they
        /// must stay stable.
        /// </summary>
        private const string unpressedBitmapName = "unpressedBitmap";
        private const string depressedBitmapName = "depressedBitmap";

        public event EventHandler<EventArgs> ActionBarItemClicked;

        #region Private Members
        Syncfusion.Windows.Forms.Diagram.BitmapNode unpressedBitmap;
        Syncfusion.Windows.Forms.Diagram.BitmapNode depressedBitmap;

        #endregion

        #region Tooltips
        private Dictionary<string, string> toolTipStates;
        private string toolTipText;

        #endregion Tooltips
        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// default constructor
        /// </summary>
        public SRPActionBarToggleButtonItem(
            Bitmap unpressedBitmap,
            Bitmap depressedBitmap,
            SRPActionBarItemActionType actionBarItemActionType,
            SizeF pictureSize,
            Dictionary<string,string> toolTipStates)
            : base(actionBarItemActionType)
        {           
            // Copies the tooltip dictionary so later changes to the caller's dictionary have no
            // effect. Passing null throws here.
            this.toolTipStates = new Dictionary<string,string>();
            foreach (KeyValuePair<string, string> states in toolTipStates)
            {
                this.toolTipStates.Add(states.Key, states.Value);
            }
            this.unpressedBitmap = new BitmapNode(unpressedBitmap);
            this.unpressedBitmap.LineStyle.LineWidth = 0;
            this.unpressedBitmap.LineStyle.LineColor = Color.Transparent;
            this.unpressedBitmap.Name = unpressedBitmapName;
            this.unpressedBitmap.Size = pictureSize;
            this.unpressedBitmap.PinPointOffset = new SizeF(0, 0);
            this.unpressedBitmap.PinPoint = new PointF(0, 0);
            this.depressedBitmap = new BitmapNode(depressedBitmap);
            this.depressedBitmap.LineStyle.LineWidth = 0;
            this.depressedBitmap.LineStyle.LineColor = Color.Transparent;
            this.depressedBitmap.Name = depressedBitmapName;
            this.depressedBitmap.Size = pictureSize;
            this.depressedBitmap.PinPointOffset = new SizeF(0, 0);
            this.depressedBitmap.PinPoint = new PointF(0, 0);
            // Both bitmaps share the same origin and size and sit on top of each other; only one
            // is visible at a time.
            this.AppendChild(this.unpressedBitmap);
            this.AppendChild(this.depressedBitmap);
            // Starts unpressed. Selected reads depressedBitmap.Visible, so this line sets the
            // initial state.
            this.depressedBitmap.Visible = false;
            initTooltips();
        }
        /// <summary>
        /// The dictionary must hold "Selected" and "Unselected" keys, or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private void initTooltips()
        {
            if (Selected && toolTipStates != null)
            {
               toolTipText = toolTipStates["Selected"];
            }
            else if (toolTipStates != null)
            {
               toolTipText = toolTipStates["Unselected"];
            }
        }

        protected SRPActionBarToggleButtonItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// The bitmaps are found again among the children once the whole graph is deserialized.
        /// </summary>
        protected override void OnDeserialized()
        {
            base.OnDeserialized();
            this.unpressedBitmap = this.GetChildByName(unpressedBitmapName) as BitmapNode;
            this.depressedBitmap = this.GetChildByName(depressedBitmapName) as BitmapNode;
        }

        /// <summary>
        /// Constructor used for clone support
        /// </summary>
        /// <param name="source">The source toggle button used to create this instance.</param>
        public SRPActionBarToggleButtonItem(SRPActionBarToggleButtonItem source) :
            base(source)
        {          
            if (source.toolTipStates != null)
            {
                this.toolTipStates = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> states in source.toolTipStates)
                {
                    toolTipStates.Add(states.Key, states.Value);
                }
            }
            // The bitmaps come from children copied by the base clone, matched by name, so the
            // clone does not share nodes with the source.
            this.unpressedBitmap = this.GetChildByName(unpressedBitmapName) as BitmapNode;
            this.depressedBitmap = this.GetChildByName(depressedBitmapName) as BitmapNode; 
            initTooltips();
        }
        #endregion

        #region Serialize / de serialize

        /// <summary>
        /// Get the data for serialisation
        /// </summary>
        protected override void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            base.GetObjectData(info, context);

        }

        #endregion

        public BitmapNode UnpressedBitmap
        {
            get { return this.unpressedBitmap; }
        }
        public BitmapNode DepressedBitmap
        {
            get { return this.depressedBitmap; }
        }

        #region ICloneable override

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new SRPActionBarToggleButtonItem(this);
        }

        #endregion

        #region IClickThrough interface

        override public ClickThroughState CurrentState
        {
            get { return ClickThroughState.Clickable; }
        }


        /// <summary>
        /// Raises the click event before returning Changed, so handlers run before the caller acts
        /// on the state change.
        /// </summary>
        override public ClickThroughState MouseClickOccured()
        {
            base.MouseClickOccured();
            if (ActionBarItemClicked != null)
            {
                ActionBarItemClicked(this, new EventArgs());
            }

            return ClickThroughState.Changed;
        }
        #endregion
        #region Public Properties

        public bool Selected
        {
            get
            {
                return this.depressedBitmap.Visible;
            }
            set
            {
                // Updates are locked while both bitmaps are switched, so the in-between state with
                // both or neither shown is not acted on.
                this.m_bLockUpdate = true;
                if (value)
                {
                    this.unpressedBitmap.Visible = false;
                    this.depressedBitmap.Visible = true;
                }
                else
                {
                    this.depressedBitmap.Visible = false;
                    this.unpressedBitmap.Visible = true;
                }
                this.m_bLockUpdate = false;
                // The tooltip follows the new state using the same keys as initTooltips.
                if (value && toolTipStates != null)
                {
                    this.toolTipText = toolTipStates["Selected"];
                }
                else if (toolTipStates != null)
                {
                    this.toolTipText = toolTipStates["Unselected"];
                }
            }
        }
        /// <summary>
        /// Get the tootip text
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return toolTipText;
            }
        }        
        /// <summary>
        /// Show a toolTip or not
        /// </summary>
        public bool ShowToolTip
        {
            // An empty or missing tooltip text means no tooltip is shown.
            get { return !string.IsNullOrEmpty(toolTipText); }
        }

        #endregion
    }
}
