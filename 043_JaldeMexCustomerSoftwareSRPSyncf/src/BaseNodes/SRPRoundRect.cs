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
   public class SRPRoundRect : RoundRect
   {
      #region Private Member Variables

      /// <summary>
      /// Defines the Pen(Border) used to draw a SRPRoundRect.
      /// </summary>
      private Pen pen;

      /// <summary>
      /// Defines the Brush(Color) used to draw a SRPRoundRect.
      /// </summary>
      private Brush brush;
      #endregion
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="SRPRoundRect"/> class.
      /// </summary>
      ///
      /// <param name="srpRoundRectTypes">Type of round rectangle.</param>
      /// <param name="x">X coordinate of the rectangle.</param>
      /// <param name="y">Y coordinate of the rectangle.</param>
      /// <param name="width">Width of the rectangle.</param>
      /// <param name="height">Height of the rectangle.</param>
      /// <param name="radius">Corner curve radius.</param>
      /// <param name="measureUnits">Specifies the unit of measurement.</param>
      [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
      [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
      public SRPRoundRect(SRPRoundRectTypes srpRoundRectTypes, float x, float y, float width, float height, float radius, MeasureUnits measureUnits)
         : base(x, y, width, height, radius, measureUnits)
      {
         // Stores the corner radius passed in, so the rounded outline uses it for this instance.
         m_fCurveRadius = radius;
         // The type decides the name, the fill and line styles, and the pen and brush used for
         // painting; both types cannot be selected and have no central port.
         switch (srpRoundRectTypes)
         {
            case SRPRoundRectTypes.AnnotationBackground:
            {
               // Only the annotation background gets a name; the text-line variant keeps whatever
               // name the base gives it.
               Name = "annotationBackground";
               // The styles are set as well as the pen and brush, so style checks such as the
               // border width test use values that match what is painted.
               SRPStyleCreator.SetFillStyle(this, SRPStyleCreator.AnnotationBackgroundFillStyle);
               SRPStyleCreator.SetLineStyle(this, SRPStyleCreator.AnnotationBackgroundLineStyle);
               EditStyle.AllowSelect = false;
               EnableCentralPort = false;
               // The pen and brush are shared objects from the style creator and are not created
               // here, so this shape never disposes them.
               pen = SRPStyleCreator.SrpAnnotationBackgroundBorderPen;
               brush = SRPStyleCreator.SrpAnnotationBackGroundBrush;
               break;
            }

            case SRPRoundRectTypes.TextLineAnnotationBackground:
            {
               SRPStyleCreator.SetFillStyle(this, SRPStyleCreator.TextLineAnnotationBackgroundFillStyle);
               SRPStyleCreator.SetLineStyle(this, SRPStyleCreator.TextLineAnnotationBackgroundLineStyle);
               EditStyle.AllowSelect = false;
               EnableCentralPort = false;
               pen = SRPStyleCreator.SrpTextLineAnnotationBackgroundBorderPen;
               brush = SRPStyleCreator.SrpTextLineAnnotationBackGroundBrush;
               break;
            }
         }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="SRPRoundRect"/> class.
      /// </summary>
      ///
      /// <param name="src">SRPRoundRect to be cloned.</param>
      public SRPRoundRect(SRPRoundRect src)
         : base(src)
      {
         // A copy reuses the source's shared pen and brush, so it paints exactly like the
         // original.
         pen = src.pen;
         brush = src.brush;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="SRPRoundRect"/> class.
      /// </summary>
      ///
      /// <param name="info">SerializationInfo object.</param>
      /// <param name="context">StreamingContext object.</param>
      /// <remarks>This constructor is required for deserialization from binary stream (while reading the BlockLibrary file in designtime).</remarks>
      protected SRPRoundRect(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
         // The pen and brush are not saved, so they are taken again from the shared objects of
         // the style creator, chosen by the restored name.
         if (Name == "annotationBackground")
         {
            pen = SRPStyleCreator.SrpAnnotationBackgroundBorderPen;
            brush = SRPStyleCreator.SrpAnnotationBackGroundBrush;
         }
         else
         {
            pen = SRPStyleCreator.SrpTextLineAnnotationBackgroundBorderPen;
            brush = SRPStyleCreator.SrpTextLineAnnotationBackGroundBrush;
         }
      }
      #endregion
      #region Overridings

      /// <summary>
      /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the SRPRoundRect.
      /// </summary>
      ///
      /// <param name="info">A System.Runtime.Serialization.SerializationInfo object containing information.</param>
      /// <param name="context">A System.Runtime.Serialization.StreamingContext object containing information.</param>
      /// <remarks>This method is called during serialization to binary stream (while saving to BlockLibrary file).</remarks>
      protected override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // Only the base shape state is written; the pen and brush fields are not part of the
         // saved data.
         base.GetObjectData(info, context);
      }

      /// <summary>
      /// Overridden Clone method for creating new SRPRoundRect object.
      /// </summary>
      ///
      /// <returns>Returns object type new SRPRoundRect.</returns>
      public override object Clone()
      {
         // Copying goes through the copy constructor so the pen and brush are carried over to the
         // new shape.
         return new SRPRoundRect(this);
      }

      /// <summary>
      /// Draws the border of a SRPRoundRect using the specified System.Drawing.Graphics.
      /// </summary>
      ///
      /// <param name="gfx">Graphics object.</param>
      protected override void DrawBorder(Graphics gfx)
      {
         // only paint border if border has some size
         if (LineStyle.LineWidth > 0.0f)
         {
            // Paint rounded corners, too
            gfx.DrawPath(pen, GraphicsPath);
         }
      }

      /// <summary>
      /// Draws the interior of a SRPRoundRect using the specified System.Drawing.Graphics.
      /// </summary>
      /// <param name="gfx">Graphics object.</param>
      protected override void DrawInterior(Graphics gfx)
      {
         using (GraphicsPath gp = GraphicsPath)
         {
            // The interior is always filled with the stored brush, whatever fill style the shape
            // currently has.
            gfx.FillPath(brush, gp);
         }
      }
      #endregion
   }
}
