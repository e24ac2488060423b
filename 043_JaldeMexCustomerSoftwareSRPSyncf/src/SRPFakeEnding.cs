using System;
using System.Collections.ObjectModel;
using Syncfusion.Windows.Forms.Diagram;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    [Serializable]
    public class SRPFakeEnding : SRPComponent
    {
        /// <summary>
        /// linkedToIdentifier holds the identifier of the element that this ending refers to.
        /// </summary>
        private Guid linkedToIdentifier;
        public SRPFakeEnding(Guid linkedToIdentifier, System.Drawing.SizeF size, SRPComponentTypes componentType,
                           Collection<BaseNodes.AnnotationConfiguration> specificAnnotationTypes,
                           bool isRigid,
                           Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles,
                           bool hasActionBar, Collection<BaseNodes.SRPActionBarItem> actionBarItems, Collection<BaseNodes.SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, isInHorizontalCircuit)
        {
            this.linkedToIdentifier = linkedToIdentifier;
        }

        public SRPFakeEnding(SRPFakeEnding source)
            : this(source, true)
        {

        }
        /// <summary>
        /// The partial clone copies the link too, so both copies refer to the same element.
        /// </summary>
        public SRPFakeEnding(SRPFakeEnding source, bool complete)
            : base(source, complete)
        {
            linkedToIdentifier = source.linkedToIdentifier;
        }

        public override object PartialClone()
        {
            return new SRPFakeEnding(this, false);
        }
        public override object Clone()
        {
            return new SRPFakeEnding(this);
        }

        #region Serialization

        public Guid LinkedToIdentifier
        {
            get { return linkedToIdentifier; }
            set { linkedToIdentifier = value; }
        }

        /// <summary>
        /// This constructor restores the base data and linkedToIdentifier, when present.
        /// </summary>
        protected SRPFakeEnding(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "LinkedToIdentifier")
                {
                    linkedToIdentifier = (Guid)entry.Value;
                }
            }
        }

        /// <summary>
        /// The base data is written, and linkedToIdentifier is added to the serialized data
        /// here.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LinkedToIdentifier", linkedToIdentifier);
        }
        #endregion
    }
}
