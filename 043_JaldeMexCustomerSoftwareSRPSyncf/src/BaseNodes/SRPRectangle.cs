namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
   using System;
   using System.Diagnostics.CodeAnalysis;
   using System.Drawing;
   using System.Drawing.Drawing2D;
   using System.Runtime.Serialization;

   using Syncfusion.Windows.Forms.Diagram;

   /// <summary>
   /// Defines the standard shapes used in the Safety Requirement Planer (SRP)
   /// </summary>
   [Serializable]
   public class SRPRectangle : Syncfusion.Windows.Forms.Diagram.Rectangle
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="SRPRectangle"/> class.
      /// </summary>
      ///
      /// <param name="x">X coordinate of the rectangle.</param>
      /// <param name="y">Y coordinate of the rectangle.</param>
      /// <param name="width">Width of the rectangle.</param>
      /// <param name="height">Height of the rectangle.</param>
      [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
      [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
      public SRPRectangle(float x, float y, float width, float height)
         : base(x, y, width, height)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="SRPRectangle"/> class.
      /// </summary>
      ///
      /// <param name="src">SRPRectangle to be cloned.</param>
      public SRPRectangle(SRPRectangle src)
         : base(src)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="SRPRectangle"/> class.
      /// </summary>
      ///
      /// <param name="info">SerializationInfo object.</param>
      /// <param name="context">StreamingContext object.</param>
      /// <remarks>This constructor is required for deserialization from binary stream (while reading the BlockLibrary file in designtime).</remarks>
      protected SRPRectangle(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      }

      /// <summary>
      /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the SRPRectangle.
      /// </summary>
      ///
      /// <param name="info">A System.Runtime.Serialization.SerializationInfo object containing information.</param>
      /// <param name="context">A System.Runtime.Serialization.StreamingContext object containing information.</param>
      /// <remarks>This method is called during serialization to binary stream (while saving to BlockLibrary file).</remarks>
      protected override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // Adds no fields of its own; all saved state comes from the base shape, which keeps block
         // library files readable by the deserialization constructor.
         base.GetObjectData(info, context);
      }

      /// <summary>
      /// Overridden Clone method for creating new SRPRectangle object.
      /// </summary>
      ///
      /// <returns>Returns object type new SRPRectangle.</returns>
      public override object Clone()
      {
         // Copying goes through the copy constructor, so the copy keeps this subclass type and its
         // styles instead of becoming a base rectangle.
         return new SRPRectangle(this);
      }

      /// <summary>
      /// Draws the border of a SRPRectangle using the specified System.Drawing.Graphics.
      /// </summary>
      ///
      /// <param name="gfx">Graphics object.</param>
      protected override void DrawBorder(Graphics gfx)
      {
         // A zero or negative line width means no border at all, so no pen is created and nothing
         // is drawn.
         if (this.LineStyle.LineWidth > 0)
         {
            // The pen comes from the current line style on every paint and is disposed right after
            // use, so style changes show on the next redraw.
            using (Pen pen = this.LineStyle.CreatePen())
            {
               // Drawing the shape's own path keeps the border on exactly the outline that the
               // interior fills.
               gfx.DrawPath(pen, this.GraphicsPath);
            }
         }
      }

      /// <summary>
      /// Draws the interior of a SRPRectangle using the specified System.Drawing.Graphics.
      /// </summary>
      /// <param name="gfx">Graphics object.</param>
      protected override void DrawInterior(Graphics gfx)
      {
         using (GraphicsPath gp = GraphicsPath)
         {
            // The brush is sized to the path bounds, so gradient or pattern fills line up with
            // this shape rather than the whole canvas.
            RectangleF bounds = gp.GetBounds();

            // A transparent solid fill is skipped, but a hatch fill is still painted because its
            // pattern stays visible even when the colour is transparent.
            if (FillStyle.Color != Color.Transparent || FillStyle.Type == FillStyleType.Hatch)
            {
               using (Brush brush = FillStyle.CreateBrush(gfx, bounds))
               {
                  // The fill uses the same path as the border, so no gap or overlap appears
                  // between them.
                  gfx.FillPath(brush, gp);
               }
            }
         }
      }
   }
}
