using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using System.Windows.Forms;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// The graphical representation of the action bat item ie the generic item that can let the user
    /// interact with the diagram
    /// </summary>
    [Serializable]
    public class SRPActionBarItem : SRPGroupBase, IClickThrough
    {
        /// <summary>
        /// Set only by the constructors; there is no setter.
        /// </summary>
        private SRPActionBarItemActionType actionBarItemActionType;
        private Guid componentIdentifier;
             
        #region constructor and destructor

        /// <summary>
        /// default constructor
        /// </summary>
        public SRPActionBarItem(SRPActionBarItemActionType actionBarItemActionType)
        {
            this.actionBarItemActionType = actionBarItemActionType;           
            this.LineHitTestPadding = 0;
        }

        protected SRPActionBarItem(SerializationInfo info ,StreamingContext context):base(info,context)
        {
            
        }

        /// <summary>
        /// Constructor used for clone support
        /// </summary>
        /// <param name="source">The source action bar item used to create this instance.</param>
         public SRPActionBarItem(SRPActionBarItem source) :
            base(source)
        {         
            this.actionBarItemActionType = source.actionBarItemActionType;
            this.componentIdentifier = source.componentIdentifier;
            this.LineHitTestPadding = source.LineHitTestPadding;
        }
        #endregion
        #region Serialize / de serialize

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

        #region ICloneable Members

        /// <summary>
        /// ICloneable object implementation.
        /// </summary>
        /// <returns>An object</returns>
        public override object Clone()
        {
            return new SRPActionBarItem(this);
        }
        #endregion
        #region public properties
        public SRPActionBarItemActionType ActionBarItemActionType
        {
            get { return this.actionBarItemActionType; }

        }

        public Guid ComponentIdentifier
        {
            get { return this.componentIdentifier; }
            set { this.componentIdentifier = value; }

        } 
        #endregion public properties

        #region IClickThrough Members

        /// <summary>
        /// Base items do not react to clicks and let the click pass on; subclasses override this
        /// and CurrentState.
        /// </summary>
        virtual public ClickThroughState MouseClickOccured()
        {
            return ClickThroughState.Continue;           
        }

        virtual public ClickThroughState CurrentState
        {
            get { return ClickThroughState.Continue; }
        }

        /// <summary>
        /// The explicit interface members forward to the virtual ones, so overrides apply when
        /// called through IClickThrough.
        /// </summary>
        ClickThroughState IClickThrough.MouseClickOccured()
        {
            return MouseClickOccured();
        }

        ClickThroughState IClickThrough.CurrentState
        {
            get { return CurrentState; }
        }

        #endregion
    }
}
