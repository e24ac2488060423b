namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;

    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// SRP specific Node.
    /// </summary>
    [System.Serializable]
    public class SRPNotificationImageSwitcherItem : SRPNotificationBarItem, IToolTipOwner
    {
        /// <summary>
        /// The fixed size of the notification bar items.
        /// </summary>
        private static SizeF defaultSize = new SizeF(13f, 13f);

        /// <summary>
        /// The icon states for the notification bar item.
        /// </summary>
        private Dictionary<string, BitmapNode> iconStates;

        /// <summary>
        /// Warning on/off stored icon states for the notification bar item.
        /// </summary>
        private Dictionary<string, bool> tempiconStates;

        /// <summary>
        /// The tooltip states for the notification bar item.
        /// </summary>
        private Dictionary<string, string> toolTipStates;

        /// <summary>
        /// The current tooltip state for the notification bar item.
        /// </summary>
        private string toolTipText;

        /// <summary>
        /// The dictionary is held by reference, so edits to it change the tooltips that
        /// ShowStateNode looks up later.
        /// </summary>
        public Dictionary<string, string> ToolTipStates
        {
            get { return this.toolTipStates; }
            set { this.toolTipStates = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPNotificationImageSwitcherItem"/> class.
        /// </summary>
        /// <param name="iconStates">The icon states.</param>
        /// <param name="notificationBarItemType">Type of the notification bar item action.</param>
        /// <param name="toolTipStates">The tooltip states.</param>
        public SRPNotificationImageSwitcherItem(Dictionary<string, Bitmap> iconStates, SRPNotificationBarItemType notificationBarItemType, Dictionary<string, string> toolTipStates)
            : base(notificationBarItemType)
        {
            // Guard.
            this.toolTipStates = new Dictionary<string, string>();
            // A null toolTipStates throws here; the entries are copied so later changes to the
            // caller's dictionary do not affect this item.
            foreach (KeyValuePair<string, string> keypair in toolTipStates)
            {
                this.toolTipStates.Add(keypair.Key, keypair.Value);
            }

            // Function code.
            this.iconStates = new Dictionary<string, BitmapNode>();
            BitmapNode bitmapNode;
            // Each key becomes both the dictionary key and the child node name, so duplicate keys
            // are impossible and the copy constructor can find each child again by name.
            foreach (KeyValuePair<string, Bitmap> keypair in iconStates)
            {
                bitmapNode = new BitmapNode(keypair.Value);

                bitmapNode.LineStyle.LineColor = Color.Transparent;
                bitmapNode.LineStyle.LineWidth = 0;

                // This Visible = false is overridden by the unconditional assignment further down,
                // because every icon starts hidden.
                if (keypair.Key == "Automatic" || keypair.Key == "Ok" || keypair.Key == "Selectif")
                {
                    bitmapNode.Visible = false;
                }

                bitmapNode.Name = keypair.Key;
                bitmapNode.Size = defaultSize;

                /* Pin point and pin point offset should be set to (0, 0)
                 * in order to make the node fit precisely to his parent. */
                bitmapNode.PinPointOffset = new SizeF(0f, 0f);
                bitmapNode.PinPoint = new PointF(0f, 0f);

                this.iconStates.Add(bitmapNode.Name, bitmapNode);
                // The node must be appended before the copy constructor can find it with
                // GetChildByName; a clone relies on the base copy having cloned these children
                // under the same names.
                this.AppendChild(bitmapNode);
                // All icons start hidden, so no state shows and ToolTipText stays null until
                // ShowStateNode is called.
                bitmapNode.Visible = false;
            }

            // The size of the notification bar items must be fixed and their pin points must stay static.
            base.Size = defaultSize;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPNotificationImageSwitcherItem"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming Context.</param>
        protected SRPNotificationImageSwitcherItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.iconStates = new Dictionary<string, BitmapNode>();
            this.toolTipStates = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPNotificationImageSwitcherItem"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public SRPNotificationImageSwitcherItem(SRPNotificationImageSwitcherItem source) : base(source)
        {
            this.iconStates = new Dictionary<string, BitmapNode>();
            foreach (KeyValuePair<string, BitmapNode> keypair in source.iconStates)
            {
                // The entries point at the cloned children rather than the source's nodes. If no
                // child has that name, the value is null and ShowStateNode would throw on it.
                this.iconStates.Add(keypair.Key, this.GetChildByName(keypair.Key) as BitmapNode);
            }

            this.toolTipStates = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> keypair in source.toolTipStates)
            {
                this.toolTipStates.Add(keypair.Key, keypair.Value);
            }
        }

        /// <summary>
        /// Called when serializing.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The icon, tooltip and warning dictionaries are not serialized, so an item built by
            // the serialization constructor starts with empty icon and tooltip dictionaries.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Shows one state node.
        /// </summary>
        /// <param name="key">The key.</param>
        public void ShowStateNode(string key)
        {
            foreach (BitmapNode bitmapNode in this.iconStates.Values)
            {
                bitmapNode.Visible = false;
            }

            // The keys Automatic, Ok and Selectif, and unknown keys, leave every icon hidden and
            // clear the tooltip text. A known key that is missing from toolTipStates
            // throws KeyNotFoundException.
            this.toolTipText = null;
            if (key != "Automatic" && key != "Ok" && key != "Selectif" && this.iconStates.ContainsKey(key))
            {
                this.iconStates[key].Visible = true;
                this.toolTipText = this.toolTipStates[key];
            }
        }

        /// <summary>
        /// Hides state node warning.
        /// </summary>
        public void HideStateNodeWarning()
        {
            // Guard code.
            if (this.tempiconStates == null)
            {
                // The dictionary is reused, so each call replaces the saved snapshot; calling this
                // twice in a row saves the all-hidden state.
                this.tempiconStates = new Dictionary<string, bool>();
            }
            else
            {
                this.tempiconStates.Clear();
            }

            // When the switch opens the warning is displayed and we store the states for the warning icons.
            foreach (KeyValuePair<string, BitmapNode> keypair in this.iconStates)
            {
                // The snapshot must be taken before the icons are hidden, otherwise
                // ShowStateNodeWarning would restore everything as hidden.
                this.tempiconStates.Add(keypair.Key, keypair.Value.Visible);
            }

            // When interrupt is opened, the notification icon types are all hidden
            // to hide subtipe differences of the burnt out switch.
            if (this.iconStates != null)
            {
                foreach (BitmapNode bitmapNode in this.iconStates.Values)
                {
                    bitmapNode.Visible = false;
                }
            }
        }

        /// <summary>
        /// Shows the state node warning.
        /// </summary>
        public void ShowStateNodeWarning()
        {
            // After an interrupt warning disappears the former notification icons are shown.
            if (this.iconStates != null)
            {
                foreach (KeyValuePair<string, BitmapNode> keypair in this.iconStates)
                {
                    // This depends on HideStateNodeWarning having run first; otherwise
                    // tempiconStates is null, or a key is missing, and the lookup throws.
                    keypair.Value.Visible = this.tempiconStates[keypair.Key];
                }
            }
        }

        /// <summary>
        /// Gets the current tooltip state for the notification bar item.
        /// </summary>
        /// <value>The tool tip text.</value>
        public string ToolTipText
        {
            get { return this.toolTipText; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SRPNotificationImageSwitcherItem" /> should show ToolTip.
        /// </summary>
        /// <value><c>true</c> if show tool tip; otherwise, <c>false</c>.</value>
        public bool ShowToolTip
        {
            get { return !string.IsNullOrEmpty(this.toolTipText); }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The SRPNotificationImageSwitcherItem clone.</returns>
        public override object Clone()
        {
            return new SRPNotificationImageSwitcherItem(this);
        }
    }
}
