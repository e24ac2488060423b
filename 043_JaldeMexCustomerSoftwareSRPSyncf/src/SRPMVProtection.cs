using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;

using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Medium-voltage protection symbol that draws in the current line colour, with one of the
    /// VisualProtectionMVTypeOf variants.
    /// </summary>
    [Serializable]
    public class SRPMVProtection : SRPComponent
    {
        private VisualProtectionMVTypeOf visualProtectionMVTypeOf;

        private Pen pen;

        private SolidBrush brush;

        /// <summary>
        /// The -10f passed to the base is a fixed value for this symbol type; the cable passes 15f
        /// in the same position.
        /// </summary>
        public SRPMVProtection(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, bool isFuse, bool hasFakeEnding, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, -10f, isInHorizontalCircuit)
        {

        }

        public SRPMVProtection(SRPMVProtection source)
            : this(source, true)
        {
            
        }

        /// <summary>
        /// When complete is false, the base decides how much is copied, but the visual type is
        /// copied in both cases.
        /// </summary>
        public SRPMVProtection(SRPMVProtection source, bool complete)
            : base(source, complete)
        {
            this.visualProtectionMVTypeOf = source.visualProtectionMVTypeOf;
        }


        protected SRPMVProtection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "SRPMVProtection.visualProtectionMVTypeOf")
                {
                    this.visualProtectionMVTypeOf = (VisualProtectionMVTypeOf)info.GetValue("SRPMVProtection.visualProtectionMVTypeOf", typeof(VisualProtectionMVTypeOf));
                }
            }
        }

        /// <summary>
        /// Only a real change clears the cached region and marks the root diagram modified, so
        /// setting the same value again causes no redraw or dirty flag.
        /// </summary>
        public void ApplyVisualType(VisualProtectionMVTypeOf visualProtectionMVTypeOf)
        {
            if (this.visualProtectionMVTypeOf != visualProtectionMVTypeOf)
            {
                this.visualProtectionMVTypeOf = visualProtectionMVTypeOf;

                // Clearing the cached region makes the next hit test or draw rebuild the outline
                // for the new variant.
                m_rgnCache = null;
                if (Root != null)
                    Root.Modified = true;
            }
        }

        protected override void AccumulateRefreshRect(ref RectangleF rcRefresh)
        {
            base.AccumulateRefreshRect(ref rcRefresh);
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SRPMVProtection.visualProtectionMVTypeOf", this.visualProtectionMVTypeOf, typeof(VisualProtectionMVTypeOf));
        }

        public override object Clone()
        {
            return new SRPMVProtection(this);
        }

        public override object PartialClone()
        {
            return new SRPMVProtection(this, false);
        }

        /// <summary>
        /// The pen and brush are made once and reused for every render. Their colour is reset each
        /// time so that a changed line style shows without creating new GDI objects.
        /// </summary>
        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);

            if (this.pen == null)
            {
                this.pen = this.LineStyle.CreatePen();
                // The width is forced to 1 whatever the line style says, so the marks stay thin at
                // any style width.
                this.pen.Width = 1f;
            }
            this.pen.Color = this.LineStyle.LineColor;

            if (this.brush == null)
            {
                this.brush = new SolidBrush(this.pen.Color);
            }
            this.brush.Color = this.pen.Color;


            switch (this.visualProtectionMVTypeOf)
            {
                case VisualProtectionMVTypeOf.handAndLevel:
                    break;
                case VisualProtectionMVTypeOf.onVoltageAbsence:
                    break;
                case VisualProtectionMVTypeOf.mechanicalLocking:
                    break;
            }
        }

        /// <summary>
        /// The cached pen and brush hold GDI handles and are released only on an explicit dispose.
        /// The fields are nulled so a later render would create them again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
