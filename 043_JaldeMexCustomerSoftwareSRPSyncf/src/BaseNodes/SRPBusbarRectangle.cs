using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using System.Diagnostics.CodeAnalysis;
using Rectangle = Syncfusion.Windows.Forms.Diagram.Rectangle;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>Rectangle used in graphical representation of an equipment</summary>
    [Serializable]
    public class SRPBusbarRectangle : Rectangle
    {
        /// <summary>Initializes a new instance of the SRPBusbarRectangle class</summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="width">Width of the rectangle</param>
        /// <param name="height">Height of the rectangle</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        public SRPBusbarRectangle(float x, float y, float width, float height)
            : base(x, y, width, height)
        {
            PinPointOffset = new SizeF(0, 0);
            PinPoint = new PointF(0, 0);
            FillStyle.Color = Color.Black;
            // Only the width can be resized, so the busbar keeps its fixed thickness.
            EditStyle.AllowChangeHeight = false;
            EditStyle.AllowChangeWidth = true;
            // The central port is disabled, so connections only attach through explicitly added
            // ports.
            EnableCentralPort = false;
        }

        /// <summary>Initializes a new instance of the SRPBusbarRectangle class</summary>
        /// <param name="source">Archetype of the new instance</param>
        public SRPBusbarRectangle(SRPBusbarRectangle source)
            : base(source)
        {
        }


        protected SRPBusbarRectangle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>Trigger the GetValues function and passes the data to be serialized</summary>
        /// <param name="info">Represents the object to be serialized values</param>
        /// <param name="context">contains the streaming context</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }


        /// <summary>Clone</summary>
        /// <returns>Colned object</returns>
        public override object Clone()
        {
            return new SRPBusbarRectangle(this);
        }
    }
}
