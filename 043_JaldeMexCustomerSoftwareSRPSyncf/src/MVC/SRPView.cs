using System;
using System.Drawing;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    using Syncfusion.Windows.Forms.Diagram;

    using BaseNodes;
    using GUI.Controller;
    using SRPNodes;

    /// <summary>
     /// SRP View class
     /// </summary>
    [Serializable]
    public class SRPView : View
    {
        #region Fields
        // MutualSourceToLink is tell which 2 links will get mutually linked
        private GetMutualSourceToLink getMutualSourceToLink;
        /// <summary>
        /// This holds the items whose Selected flag was set on the last Draw, so the flag can be
        /// cleared on the next Draw.
        /// </summary>
        private List<ISRPDrawingChangeWhenSelected> selectedDrawingChangeWhenSelecteds = new List<ISRPDrawingChangeWhenSelected>();

        /// <summary>
        /// The 0-based index of the tile being printed. It is reset after the last tile.
        /// </summary>
        private int nCurrentPage;

        private bool headerPagePrinted;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SRPView"/> class.
        /// </summary>
        public SRPView()
        {
            this.CustomHandleRenderer = new SRPHandleRenderer();
            this.BackgroundColor = Color.White;
            this.CustomHandleRenderer.HandleColor = Color.LimeGreen;
        }
        #endregion

        #region Properties
        public GetMutualSourceToLink MutualSourceToLink
        {
            get { return this.getMutualSourceToLink; }
            set { this.getMutualSourceToLink = value; }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Draws the diagram on the View.
        /// </summary>
        /// <param name="grfx">Graphics surface to draw on.</param>
        /// <param name="rectClip">Clip rectangle.</param>
        public override void Draw(Graphics grfx, RectangleF rectClip)
        {
            grfx.Clear(this.BackgroundColor);

            // bkgnd image code ported from rev 1 - added reason : bug 65707 : background image
            // definition was not getting saved
            if (Model.BackgroundImage != null)
            {
                ImageLayout imageLayout = Model.BackgroundImageLayout;
                Image backgroundImage = Model.BackgroundImage;

                GraphicsState gstate = grfx.Save();
                ImageAttributes attributes = new ImageAttributes();
                RectangleF modelBounds = new RectangleF(this.Location.X, (float)this.Location.Y, Width, Height);
                using (SolidBrush whiteBrush = new SolidBrush(Color.White))
                    grfx.FillRectangle(whiteBrush, modelBounds);
                switch (imageLayout)
                {
                    case ImageLayout.Center:
                        RectangleF offsetRect = new RectangleF(modelBounds.X + (modelBounds.Width / 2 - backgroundImage.Width / 2),
                            modelBounds.Y + modelBounds.Height / 2 - backgroundImage.Height / 2, backgroundImage.Width, backgroundImage.Height);
                        grfx.DrawImage(backgroundImage, offsetRect);
                        break;
                    case ImageLayout.Tile:
                        attributes.SetWrapMode(WrapMode.Tile);
                        PointF pt3 = new PointF(modelBounds.X, modelBounds.Y);
                        PointF pt4 = new PointF(modelBounds.Right, modelBounds.Y);
                        PointF pt5 = new PointF(pt3.X, modelBounds.Bottom);
                        PointF[] imagePts = new PointF[3] { pt3, pt4, pt5 };
                        RectangleF RectDocument = new RectangleF(0, 0, modelBounds.Width, modelBounds.Height);
                        grfx.DrawImage(backgroundImage, imagePts, RectDocument, GraphicsUnit.Pixel, attributes);
                        break;
                    case ImageLayout.Zoom:
                        grfx.InterpolationMode = InterpolationMode.Bicubic;
                        float x = modelBounds.X;
                        float y = modelBounds.Y;
                        offsetRect = new RectangleF(x, y, modelBounds.Width, modelBounds.Height);
                        grfx.DrawImage(backgroundImage, offsetRect);
                        break;
                    case ImageLayout.Stretch:
                        x = modelBounds.X;
                        offsetRect = new RectangleF(x, modelBounds.Y + modelBounds.Height / 2 - backgroundImage.Height / 2, backgroundImage.Width,
                               backgroundImage.Height);
                        grfx.DrawImage(backgroundImage, offsetRect);
                        break;
                    case ImageLayout.Right:
                        y = modelBounds.X + (modelBounds.Width - backgroundImage.Width);
                        offsetRect = new RectangleF(y, modelBounds.Y + modelBounds.Height / 2 - backgroundImage.Height / 2, backgroundImage.Width,
                               backgroundImage.Height);
                        grfx.DrawImage(backgroundImage, offsetRect);
                        break;
                }
                grfx.Restore(gstate);
                attributes.Dispose();
            }
            
            Model.RenderingStyle.ApplySettings(grfx);
            RectangleF rectDocument = MeasureUnitsConverter.ToPixels(Model.Bounds, Model.MeasurementUnits);
            if (Model.BackgroundImage == null)
                this.DrawDocumentBackground(grfx, rectDocument);
            RectangleF rectIntersect = RectangleF.Intersect(rectDocument, grfx.ClipBounds);
            Grid.Draw(grfx, rectIntersect);
            if (PageBorderStyle.ShowBorder)
                this.DrawPageBorders(grfx);

            // Flags from the previous paint are cleared first, so only nodes selected now draw in
            // their selected style.
            foreach (ISRPDrawingChangeWhenSelected drawingChangeWhenSelected in selectedDrawingChangeWhenSelecteds)
            {
                drawingChangeWhenSelected.Selected = false;
            }
            selectedDrawingChangeWhenSelecteds.Clear();

            // Added for bug 38617
            NodeCollection nodesSelected = Model.EnableSelectionListSubstitute && SelectionList.Count > 1 ? SelectionListSubstitute : SelectionList;
            foreach (object item in nodesSelected)
            {
                ISRPDrawingChangeWhenSelected drawingChangeWhenSelected = item as ISRPDrawingChangeWhenSelected;
                if (drawingChangeWhenSelected != null)
                {
                    selectedDrawingChangeWhenSelecteds.Add(drawingChangeWhenSelected);
                    drawingChangeWhenSelected.Selected = true;
                }
            }

            #region Bus Bar: Select related circuits if all selected components are Resizeable

            // By default the handles are drawn for the same nodes as nodesSelected.
            NodeCollection busDownNodes = new NodeCollection(nodesSelected, false);
            bool isResizeableSelected = true;
            // This checks the raw SelectionList. An empty selection leaves isResizeableSelected
            // true, which clears the handle set.
            foreach (Node node in SelectionList)
            {
                SRPResizeableCircuit srpResizeableCircuit = node as SRPResizeableCircuit;
                if (srpResizeableCircuit == null || srpResizeableCircuit.ResizeableComponent.ComponentType != SRPComponentTypes.Busbar)
                {
                    isResizeableSelected = false;
                    break;
                }
            }
            
            // When only busbars are selected, handles move from the busbars to the components on
            // their switchboards. Fake endings are replaced by their parent circuit, and
            // duplicates are skipped.
            if (isResizeableSelected) // all of the selected nodes are Resizeable circuits
            {
                busDownNodes.Clear();
                foreach (Node node in SelectionList)
                {
                    SRPResizeableCircuit srpResizeableCircuit = node as SRPResizeableCircuit;
                    if (srpResizeableCircuit != null)
                    {
                        List<Guid> childGuids = SRPModel.GetSwitchboardGuidComponentList(srpResizeableCircuit.ResizeableComponent.BusinessIdentifier);
                        foreach (Guid childGuid in childGuids)
                        {
                            SRPComponent srpComponent = this.SRPModel.GetComponentFromBusinessIdentifier(childGuid);
                            if (srpComponent != null)
                            {
                                SRPFakeEnding fakeEnding = srpComponent as SRPFakeEnding;
                                if (fakeEnding != null)
                                {
                                    SRPCircuit parentCircuit = fakeEnding.Parent as SRPCircuit;
                                    if (!busDownNodes.Contains(parentCircuit))
                                        busDownNodes.Add(parentCircuit);
                                }
                                else if (!busDownNodes.Contains(srpComponent))
                                {
                                    busDownNodes.Add(srpComponent);
                                }
                            }
                        }
                    }
                }
            }

            this.DrawHandles(grfx, busDownNodes);

            #endregion

            // Links are drawn before the model, so nodes paint on top of them.
            this.DrawMutualSourceLink(grfx);

            if (Model != null) 
                 Model.Draw(grfx, rectClip);
        }

        
        /// <summary>
        /// Modified the handles color to custom color
        /// </summary>
        /// <param name="grfx">Graphics to draw on</param>
        /// <param name="nodesSelected">Selected nodes</param>
        protected override void DrawHandles(Graphics grfx, NodeCollection nodesSelected)
        {
            // render selected handles
            if ((nodesSelected != null) && (nodesSelected.Count > 0))
            {
                foreach (Node node in nodesSelected)
                {
                    if (!node.Visible)
                        continue;

                    // The parent transform is applied inside a saved state, so handles of grouped
                    // nodes follow the group's rotation and scale without affecting the next node.
                    HandleEditMode handleMode = node.EditStyle.DefaultHandleEditMode;

                    Matrix m = GetParentsTransform(node);

                    GraphicsState state = grfx.Save();
                    if (m != null)
                        grfx.MultiplyTransform(m);

                    if (this.CustomHandleRenderer != null)
                        this.CustomHandleRenderer.Render(grfx, handleMode, node);

                    grfx.Restore(state);
                    if (m != null)
                        m.Dispose();
                }
            }
        }

        private static Matrix GetParentsTransform(Node node)
        {
            // A PseudoGroup gets the identity matrix and skips the parent walk.
            if (node is PseudoGroup)
            {
                return new Matrix();
            }

            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            if (node.Parent == null)
            {
                throw new ArgumentNullException("node");
            }

            Matrix mParents = new Matrix();
            Matrix mat;
            // The walk goes up through enclosing groups, appending each one's transform, and stops
            // at the Model or at a null parent.
            for (ICompositeNode pParent = node.Parent; !(pParent is Model) && pParent != null; pParent = (pParent as Node).Parent)
            {
                mat = SRPGroupBase.GetTransformations(pParent as Node);
                if (mat != null)
                {
                    mParents.Multiply(mat, MatrixOrder.Append);
                    mat.Dispose();
                }
            }

            return mParents;
        }

        /// <summary>
        /// Draws the document background on that view.
        /// </summary>
        /// <param name="gfx">Graphics surface to draw onto.</param>
        /// <param name="rectDocument">Document
        ///  rectangle.</param>
        protected override void DrawDocumentBackground(Graphics gfx, RectangleF rectDocument)
        {
            // The hint text is drawn only when the model has no children.
            if (Model.ChildCount < 1)
            {
                FontStyle fs = new FontStyle();
                fs.Family = "arial";
                fs.Unit = MeasureUnits.Pixel;
                fs.MeasureUnit = MeasureUnits.Pixel;
                fs.Size = 12;

                // Modified for Customer Bug: #86392 
                if (gfx.PageScale > 0)
                    fs.Size = fs.Size / gfx.PageScale;

                using (Font f = fs.CreateFont())
                {
                    SizeF s = gfx.MeasureString(this.SRPModel.EmptyHelpTextNode.Text, f);

                    // The hint is centred in the visible area rather than in the document.
                    PointF point = new PointF(
                                gfx.VisibleClipBounds.X + gfx.VisibleClipBounds.Width / 2 - s.Width / 2,
                                gfx.VisibleClipBounds.Y + gfx.VisibleClipBounds.Height / 2 - s.Height / 2);

                    gfx.DrawString(this.SRPModel.EmptyHelpTextNode.Text, f, SRPRectangleRoundedTextNode.SrpTextNodeFillBrush, point);
                }
            }

        }

        protected SRPView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// starts to export the diagram as an image. This has been overwritten to export images 
        /// relative to 0,0 coordinates.
        /// </summary>
        /// <returns>returns the diagram as an image</returns>
        public override Image ExportDiagramAsImage(bool bClipModelBounds)
        {
            Image img = null;
            if (Model != null)
            {
                if (!bClipModelBounds)
                {
                    RectangleF rectOriginal = Model.GetBoundingRect();

                    // With no nodes, no bitmap is created and null is returned.
                    if (this.Model.Nodes.Count > 0)
                    {
                        // The bounds are seeded from the first node instead of the model bounds,
                        // so the export is cropped to the content and measured from its own
                        // top-left corner.
                        rectOriginal = this.Model.Nodes[0].BoundingRectangle;

                        // Measure the bounds again (but this time only on visible collection)
                        foreach (Node node in Model.Nodes)
                        {
                            RectangleF boundsToTest = node.BoundingRectangle;
                            UpdateBoundaries(boundsToTest, ref rectOriginal);
                            SRPCircuit circuit = node as SRPCircuit;
                            if (circuit != null)
                            {
                                if (circuit.MainAnnotation != null)
                                {
                                    // Annotations can extend past their owner's bounding box, so
                                    // their model-space extents are merged in to keep labels from
                                    // being cut off.
                                    PointF ptAnn = circuit.MainAnnotation.ConvertToModelCoordinates(circuit.MainAnnotation.BoundingRectangle.Location);
                                    boundsToTest = new RectangleF(ptAnn, circuit.MainAnnotation.LogicalGraphicsPathBound.Size);
                                    UpdateBoundaries(boundsToTest, ref rectOriginal);
                                }

                                foreach (SRPComponent component in circuit.SrpComponents.Values)
                                {
                                    if (component.MainAnnotation != null)
                                    {
                                        PointF ptAnn = component.MainAnnotation.ConvertToModelCoordinates(component.MainAnnotation.BoundingRectangle.Location);
                                        boundsToTest = new RectangleF(ptAnn, component.MainAnnotation.LogicalGraphicsPathBound.Size);
                                        UpdateBoundaries(boundsToTest, ref rectOriginal);
                                    }
                                }
                            }
                        }

                        // A margin of 20 units is added on every side of the content.
                        rectOriginal.Inflate(20, 20);
                        bool bErrorExporting = true;
                        float fZoom = 1;
                        // A limit applies only when both maxima are positive. The default of -1
                        // exports at full size with a zoom of 1.
                        if (maxExportDiagramAsImageWidth > 0 && maxExportDiagramAsImageHeight > 0)
                        {
                            // The axis that overflows its limit more drives the zoom. For example,
                            // bounds of 4000 by 2000 with limits of 1000 by 1000 give ratios of 4
                            // and 2, so the zoom is 0.25 and the bitmap is 1000 by 500.
                            if ((float)rectOriginal.Width / maxExportDiagramAsImageWidth > (float)rectOriginal.Height / maxExportDiagramAsImageHeight)
                                fZoom = maxExportDiagramAsImageWidth / rectOriginal.Width;
                            else
                                fZoom = maxExportDiagramAsImageHeight / rectOriginal.Height;
                        }
                        // GDI+ throws ArgumentException when a bitmap is too large to allocate.
                        // The zoom then shrinks in steps of 0.1 until allocation succeeds.
                        while (bErrorExporting && fZoom > 0)
                        {
                            // this can happen when dealing with lots of components
                            try
                            {
                                img = new Bitmap((int)(rectOriginal.Width * fZoom), (int)(rectOriginal.Height * fZoom), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                                bErrorExporting = false;
                            }
                            catch (ArgumentException)
                            {
                                fZoom -= 0.1f;
                            }
                        }
                        // If even the smallest zoom fails, a 1 by 1 bitmap is returned instead of
                        // null, so callers always receive an image.
                        if (fZoom <= 0)
                        {
                            return new Bitmap(1, 1);
                        }
                        Graphics gfx = Graphics.FromImage(img);
                        gfx.ScaleTransform(fZoom, fZoom);
                        float fOffsetModelY;
                        float fOffsetModelX;
                        ConsiderModelLocation(rectOriginal, out fOffsetModelX, out fOffsetModelY);

                        // DrawingForExport is true only around the export drawing calls, which
                        // lets the model render differently for export. It must be reset
                        // afterwards, or later screen drawing would keep the export rendering.
                        this.SRPModel.DrawingForExport = true;
                        this.Model.RenderingStyle.ApplySettings(gfx);

                        this.ExportDiagramToGraphics(gfx, rectOriginal);
                        this.DrawMutualSourceLink(gfx);
                        this.SRPModel.DrawingForExport = false;
                        gfx.Dispose();
                    }
                }
                else
                    img = base.ExportDiagramAsImage(bClipModelBounds);
            }

            return img;
        }

        private void DrawMutualSourceLink(Graphics gfx)
        {
            if (getMutualSourceToLink != null)
            {
                // Each collection entry is one group of mutual sources. The keys of the
                // SortedDictionary order the circuits, and a polyline joins them in that order.
                Collection<SortedDictionary<float, Guid>> clsSources = getMutualSourceToLink();
                PointF ptModel;
                foreach (SortedDictionary<float, Guid> lstMutualSource in clsSources)
                {
                    PointF historyPoint = PointF.Empty;
                    PointF currentPoint = PointF.Empty;
                    foreach (Guid lMutualSourceGuid in lstMutualSource.Values)
                    {
                        SRPCircuit srpCircuit =
                            this.SRPModel.GetCircuitFromBusinessIdentifier(lMutualSourceGuid);
                        if (srpCircuit != null)
                        {
                            ptModel = srpCircuit.ConvertToModelCoordinates(srpCircuit.SrpComponents[0].PinPoint);
                            // PointF.Empty is used as a "no previous point" marker. A circuit
                            // whose anchor lies exactly at (0,0) would be read as the first point
                            // again.
                            if (historyPoint == PointF.Empty)
                            {
                                // First point is bottom middle of the CB symbol
                                historyPoint =
                                    new PointF(
                                        ptModel.X
                                        + srpCircuit.SrpComponents[0].Size.Width / 2,
                                        ptModel.Y
                                        + srpCircuit.SrpComponents[0].Size.Height);
                            }
                            else
                            {
                                currentPoint = new PointF(
                                        ptModel.X
                                        + srpCircuit.SrpComponents[0].Size.Width / 2,
                                        ptModel.Y
                                        + srpCircuit.SrpComponents[0].Size.Height);

                              using (Pen linePen = srpCircuit.LineStyle.CreatePen())
                                  gfx.DrawLine(linePen, historyPoint, currentPoint);
                              historyPoint = currentPoint;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method used to act on origin changed.
        /// </summary>
        /// <param name="evtArgs">An instance of ViewOriginEventArgs containing relevant information.</param>
        protected override void OnOriginChanged(ViewOriginEventArgs evtArgs)
        {
            base.OnOriginChanged(evtArgs);

        }

        /// <summary>
        /// Method used to act on magnification changed.
        /// </summary>
        /// <param name="evtArgs">An instance of ViewMagnificationEventArgs containing relevant information.</param>
        protected override void OnMagnificationChanged(ViewMagnificationEventArgs evtArgs)
        {
            base.OnMagnificationChanged(evtArgs);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Grows rect in place to enclose boundsToTest. For example, rect (10,10,100,100) with
        /// bounds (0,20,50,50) becomes (0,10,110,100).
        /// </summary>
        private static void UpdateBoundaries(RectangleF boundsToTest, ref RectangleF rect)
        {
            if (boundsToTest.X < rect.X)
            {
                rect.Width += (rect.X - boundsToTest.X);
                rect.X = boundsToTest.X;
            }

            if (boundsToTest.Top < rect.Top)
            {
                rect.Height += (rect.Y - boundsToTest.Y);
                rect.Y = boundsToTest.Top;
            }

            if (boundsToTest.Right > rect.Right)
            {
                rect.Width = boundsToTest.Right - rect.X;
            }

            if (boundsToTest.Bottom > rect.Bottom)
            {
                rect.Height = boundsToTest.Bottom - rect.Y;
            }
        }

        private static void ConsiderModelLocation(RectangleF rectNodesBounding, out float fNegOffsetX, out float fNegOffsetY)
        {
            fNegOffsetY = 0;
            fNegOffsetX = 0;

            fNegOffsetX = -rectNodesBounding.X;

            fNegOffsetY = -rectNodesBounding.Y;
        }

        private SRPModel SRPModel
        {
            get
            {
                return this.Model as SRPModel;
            }
        }

        protected override void DrawPageBorders(Graphics grfx)
        {
            if ((this.m_document != null) && this.PageSizeKnown)
            {
                RectangleF rectPrintableBoundary = this.SRPModel.PrintableBounds;
                if (rectPrintableBoundary.Size != SizeF.Empty)
                {
                    SizeF sizePrintableContent = SizeF.Empty;
                    sizePrintableContent.Width = MeasureUnitsConverter.ToPixelX(this.SRPModel.PrintableBounds.Size.Width, this.Model.MeasurementUnits);
                    sizePrintableContent.Height = MeasureUnitsConverter.ToPixelX(this.SRPModel.PrintableBounds.Size.Height, this.Model.MeasurementUnits);

                    // FILES-00375824 : Default paper size: Incorrect page border count
                    // if the user has defined his own SchemaInformation.xml file with a different Default value for
                    // PaperSize tag, then PageSize will be wrong : we need to take the printer properties
                    // instead of the SRP File Properties
                    float fWidthPixel = MeasureUnitsConverter.FromPixelX(
                        this.PageSize.Width -
                        (base.PageSettings.Margins.Left + base.PageSettings.Margins.Right), this.Model.MeasurementUnits);

                    float fHeigthPixel = MeasureUnitsConverter.FromPixelX(
                                      this.PageSize.Height -
                                      (base.PageSettings.Margins.Top + base.PageSettings.Margins.Bottom), this.Model.MeasurementUnits);

                    // It's important to convert the size of paper to pixel value
                    fWidthPixel = MeasureUnitsConverter.ToPixelX(fWidthPixel, this.Model.MeasurementUnits);
                    fHeigthPixel = MeasureUnitsConverter.ToPixelX(fHeigthPixel, this.Model.MeasurementUnits);
                    
                    // CLI #704675: Print the schematics will cut off the 
                    // frames which parallel with X axis belong to Diagram.
                    fWidthPixel *= MeasureUnitsConverter.DpiX / 100;
                    fHeigthPixel *= MeasureUnitsConverter.DpiY / 100;

                    // Margins larger than the page make the size negative. No borders are drawn in
                    // that case.
                    if (fWidthPixel < 0 || fHeigthPixel < 0)
                        return;

                    RectangleF rectPage = new RectangleF(this.SRPModel.PrintableBounds.X, this.SRPModel.PrintableBounds.Y, fWidthPixel, fHeigthPixel);
                    GraphicsUnit gfxOldUnit = grfx.PageUnit;
                    // Page borders are drawn in pixels, and the previous PageUnit is restored
                    // after the loop.
                    grfx.PageUnit = GraphicsUnit.Pixel;
                    using (Pen borderPen = base.PageBorderStyle.CreatePen())
                    {
                        // workaround to fix the border width when zoom printing as well as when printer
                        // resolution is something else than standard 72.
                        borderPen.Width = MeasureUnitsConverter.Convert(borderPen.Width * 100, MeasureUnits.Pixel, MeasureUnits.Inch);

                        // Page rectangles tile the printable bounds row by row until NextPage
                        // returns Empty.
                        while (rectPage != RectangleF.Empty)
                        {
                            grfx.DrawRectangle(borderPen, rectPage.X, rectPage.Y, rectPage.Width, rectPage.Height);

                            NextPage(ref rectPage, this.SRPModel.PrintableBounds.X, this.SRPModel.PrintableBounds.Y,
                                sizePrintableContent.Width, sizePrintableContent.Height);

                        }
                    }

                    grfx.PageUnit = gfxOldUnit;
                }
            }
        }
        /// <summary>
        /// Determines the next page rect to be tiled.
        /// </summary>
        /// <param name="rectPage"> the rect defining the page</param>
        /// <param name="fModelX">fModelX</param>
        /// <param name="fModelY">fModelY</param>
        /// <param name="fModelWidth">fModelWidth</param>
        /// <param name="fModelHeight">fModelHeight</param>
        private static void NextPage(ref RectangleF rectPage, float fModelX, float fModelY, float fModelWidth, float fModelHeight)
        {
            if (rectPage.Right > fModelX + fModelWidth)
            {
                if (rectPage.Bottom > fModelY + fModelHeight)
                {
                    // Empty is the loop sentinel for the callers, so it is set only after the last
                    // row has also overflowed.
                    rectPage = RectangleF.Empty; // stop the loop
                    return;
                }
                else
                {
                    rectPage.X = fModelX;
                    rectPage.Y += rectPage.Height;
                }
            }
            else
            {
                rectPage.X += rectPage.Width;
            }
        }

        public Collection<Bitmap> ExportPageAsBitmaps()
        {
            var pages = new Collection<Bitmap>();

            if ((this.m_document != null) && this.PageSizeKnown)
            {
                RectangleF rectPrintableBoundary = this.SRPModel.PrintableBounds;
                if (rectPrintableBoundary.Size != SizeF.Empty)
                {
                    SizeF sizePrintableContent = SizeF.Empty;
                    sizePrintableContent.Width = MeasureUnitsConverter.ToPixelX(this.SRPModel.PrintableBounds.Size.Width, this.Model.MeasurementUnits);
                    sizePrintableContent.Height = MeasureUnitsConverter.ToPixelX(this.SRPModel.PrintableBounds.Size.Height, this.Model.MeasurementUnits);

                    // FILES-00375824 : Default paper size: Incorrect page border count
                    // if the user has defined his own SchemaInformation.xml file with a different Default value for
                    // PaperSize tag, then PageSize will be wrong : we need to take the printer properties
                    // instead of the SRP File Properties
                    float fWidthPixel = MeasureUnitsConverter.FromPixelX(
                        this.PageSize.Width -
                        (base.PageSettings.Margins.Left + base.PageSettings.Margins.Right), this.Model.MeasurementUnits);

                    float fHeigthPixel = MeasureUnitsConverter.FromPixelX(
                                      this.PageSize.Height -
                                      (base.PageSettings.Margins.Top + base.PageSettings.Margins.Bottom), this.Model.MeasurementUnits);

                    // It's important to convert the size of paper to pixel value
                    fWidthPixel = MeasureUnitsConverter.ToPixelX(fWidthPixel, this.Model.MeasurementUnits);
                    fHeigthPixel = MeasureUnitsConverter.ToPixelX(fHeigthPixel, this.Model.MeasurementUnits);
                    
                    // CLI #704675: Print the schematics will cut off the 
                    // frames which parallel with X axis belong to Diagram.
                    fWidthPixel *= MeasureUnitsConverter.DpiX / 100;
                    fHeigthPixel *= MeasureUnitsConverter.DpiY / 100;

                    // This returns null and not an empty collection when the margins exceed the
                    // page. When the page size is unknown, an empty collection is returned.
                    if (fWidthPixel < 0 || fHeigthPixel < 0)
                        return null;

                    RectangleF rectPage = new RectangleF(this.SRPModel.PrintableBounds.X, this.SRPModel.PrintableBounds.Y, fWidthPixel, fHeigthPixel);

                    while (rectPage != RectangleF.Empty)
                    {
                        // One bitmap is created per page tile, in the same order as the printed
                        // page borders. The caller owns and disposes the bitmaps.
                        var page = new Bitmap((int)rectPage.Width, (int)rectPage.Height);
                        var graphics = Graphics.FromImage(page);

                        graphics.FillRectangle(Brushes.White, new System.Drawing.Rectangle(0, 0, (int)rectPage.Width, (int)rectPage.Height));
                        graphics.PageUnit = GraphicsUnit.Pixel;
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                        var transform = new Matrix();

                        // The translation puts the tile's top-left corner at the bitmap origin.
                        transform.Translate(-rectPage.X, -rectPage.Y);
                        graphics.Transform = transform;
                        for (var i = 0; i < this.Model.ChildCount; ++i)
                        {
                            var node = this.Model.GetChild(i);
                            if (node != null)
                            {
                                var bDrawPort = node.DrawPorts;
                                node.DrawPorts = false;
                                node.Draw(graphics);
                                node.DrawPorts = bDrawPort;
                            }
                        }

                        NextPage(ref rectPage, this.SRPModel.PrintableBounds.X, this.SRPModel.PrintableBounds.Y,
                            sizePrintableContent.Width, sizePrintableContent.Height);

                        transform.Dispose();
                        graphics.Dispose();

                        pages.Add(page);
                    }
                }
            }

            return pages;
        }

        #endregion
        #region PrintingmembersRev2
        /// <summary>
        /// Define delegate to print header page
        /// </summary>
        public PrintHeaderPageDelegate PrintHeaderPage { get; set; }

        // Set 0, it does not limite the diagram width and height when export as diagram image
        private int maxExportDiagramAsImageWidth = -1;

        private int maxExportDiagramAsImageHeight = -1;

        public int MaxExportDiagramAsImageWidth
        {
            get { return maxExportDiagramAsImageWidth; }
            set { maxExportDiagramAsImageWidth = value; }
        }

        public int MaxExportDiagramAsImageHeight
        {
            get { return maxExportDiagramAsImageHeight; }
            set { maxExportDiagramAsImageHeight = value; }
        }

        /// <summary>
        /// Printing runs as a state machine across PrintPage calls: the first call after a reset
        /// prints only the header page (when a delegate is set), and later calls print tiles
        /// counted by nCurrentPage.
        /// </summary>
        protected override void PrintPage(PrintPageEventArgs evtArgs)
        {
            // headerPagePrinted stays true until the last tile has printed, so the header is
            // printed once per print job rather than before every tile.
            if (this.PrintHeaderPage != null && !headerPagePrinted)
            {
                this.PrintHeaderPage(evtArgs);
                this.headerPagePrinted = true;
                // HasMorePages is forced to true so the print controller calls back for the first
                // diagram tile, which has nCurrentPage still at 0.
                evtArgs.HasMorePages = true;
                return;
            }

            // Negative margin bounds mean the margins exceed the paper, so nothing is printed and
            // the job ends. The page counters are not reset on this path, but the header flag is.
            if (evtArgs.MarginBounds.Width < 0 || evtArgs.MarginBounds.Height < 0)
            {
                evtArgs.HasMorePages = false;
                this.headerPagePrinted = false;
                return;
            }
            Graphics gfx = evtArgs.Graphics;

            // The converter's DPI values are static and are overwritten below with the printer
            // DPI. They are saved only on the first tile, so later tiles restore the screen values
            // and not the printer values left by an earlier tile.
            if (nCurrentPage == 0)
            {
                MeasureUnitsConverter.s_fPrevDpiX = MeasureUnitsConverter.DpiX;
                MeasureUnitsConverter.s_fPrevDpiY = MeasureUnitsConverter.DpiY;
            }
            
            // These ratios map screen-DPI model pixels to printer-DPI device units. For example, a
            // 600 dpi printer against a 96 dpi screen gives 6.25.
            float fXScale = gfx.DpiX / MeasureUnitsConverter.DpiX;
            float fYScale = gfx.DpiY / MeasureUnitsConverter.DpiY;

            PointF modelLocation = this.SRPModel.PrintableBounds.Location;

            SizeF modelSize = this.SRPModel.PrintableBounds.Size;
            // The model size is converted to hundredths of an inch, the unit of MarginBounds and
            // Margins, so it can be compared directly with the paper size.
            float modelWidth = MeasureUnitsConverter.Convert(modelSize.Width, this.m_document.MeasurementUnits, MeasureUnits.Inch) * 100;
            float modelHeight = MeasureUnitsConverter.Convert(modelSize.Height, this.m_document.MeasurementUnits, MeasureUnits.Inch) * 100;
            // The printer DPI must be in effect before header and footer heights are measured on
            // the printer Graphics. It is restored to the saved screen DPI before any node is
            // drawn.
            MeasureUnitsConverter.DpiX = gfx.DpiX;
            MeasureUnitsConverter.DpiY = gfx.DpiY;
            GraphicsState gstate = gfx.Save();

            // The page margins are subtracted from MarginBounds, which already excludes them. The
            // printable width used here is therefore the paper width minus the margins twice.
            float paperWidth = evtArgs.MarginBounds.Width -
                (evtArgs.PageSettings.Margins.Left + evtArgs.PageSettings.Margins.Right);

            float paperHeight = evtArgs.MarginBounds.Height -
                (evtArgs.PageSettings.Margins.Top + evtArgs.PageSettings.Margins.Bottom);

            bool bLandscape = evtArgs.PageSettings.Landscape;

            RectangleF rectMargin = new RectangleF(evtArgs.MarginBounds.Location, evtArgs.MarginBounds.Size);
            float fHeaderHeight = this.m_document.HeaderFooterData.Header.GetHeight(gfx, paperWidth, paperHeight, rectMargin);
            float fFooterHeight = this.m_document.HeaderFooterData.Footer.GetHeight(gfx, paperWidth, paperHeight, rectMargin);
            
            // The header and footer bands are taken out of the height available for diagram
            // content on every tile.
            paperHeight -= fHeaderHeight + fFooterHeight;

            SizeF szPage = new SizeF(paperWidth, paperHeight);

            RectangleF rectModelStep = new RectangleF();

            float fScale;
            // A user print zoom wins. Otherwise the scale fits the whole model onto SheetsAcross
            // by SheetsDown sheets, and the smaller axis ratio keeps the aspect ratio.
            if (base.PrintZoom.UsePrintingZoom)
            {
                fScale = prtZoom.PrintingZoom / 100f;
            }
            else
                fScale = Math.Min((szPage.Width * prtZoom.SheetsAcross) / modelWidth, (szPage.Height * prtZoom.SheetsDown) / modelHeight);
            rectModelStep.Width = szPage.Width;
            rectModelStep.Height = szPage.Height;

            // fScaleX and fScaleY are the number of tiles the scaled model needs on each axis. A
            // fractional count is rounded up so a partly covered tile still prints. For example,
            // 2.3 across and 2.0 down give 3 by 2, which is 6 pages.
            float fScaleX = modelWidth / (rectModelStep.Width / fScale);
            float fScaleY = modelHeight / (rectModelStep.Height / fScale);

            int n = (fScaleX % 1) == 0 ? (int)fScaleX : (int)Math.Ceiling(fScaleX);
            int nMultiplier = (fScaleY % 1) == 0 ? (int)fScaleY : (int)Math.Ceiling(fScaleY);
            // The same count feeds TotalPages in the header and footer and also ends the job
            // further below.
            int nHeaderFooters = n * nMultiplier;

            // Tiles are numbered row-major. With 3 columns, nCurrentPage 4 gives row 1 and column
            // 1.
            int nMaxRow = (int)Math.Floor(nCurrentPage / (float)n);
            int nMaxCol = nCurrentPage - (nMaxRow * n);
            float fStepX = nMaxCol * (rectModelStep.Width);
            float fStepY = nMaxRow * (rectModelStep.Height);
            rectModelStep.X = fStepX;
            rectModelStep.Y = fStepY;

            // The fit scale is rebased from screen pixels to hundredths of an inch, so that
            // combined with fXScale it lands in printer device units.
            fScale = ((fScale / MeasureUnitsConverter.DpiX) * 100);

            // Header and footer page numbers are 1-based, while nCurrentPage is 0-based.
            this.Model.HeaderFooterData.Header.CurrentPage = this.Model.HeaderFooterData.Footer.CurrentPage = this.nCurrentPage + 1;
            this.Model.HeaderFooterData.Header.TotalPages = this.Model.HeaderFooterData.Footer.TotalPages = nHeaderFooters;

            // Clip to printable area
            float fMarginX = evtArgs.PageSettings.Margins.Left;
            float fMarginY = evtArgs.PageSettings.Margins.Top;
            // The clip starts below the top margin and the header, so neighbouring tiles' content
            // cannot spill into the header or footer bands.
            gfx.SetClip(new RectangleF(fMarginX, fMarginY + fHeaderHeight, szPage.Width, szPage.Height));

            Matrix m = new Matrix();
            // The translation moves the model origin to the margin corner and shifts by one tile
            // size per row and column already printed. The scale is applied after it, in prepend
            // order, so model coordinates are scaled first and then translated.
            m.Translate((-modelLocation.X * fScale * fXScale) - rectModelStep.Width * nMaxCol + fMarginX, (-modelLocation.Y * fScale * fYScale) + ((-rectModelStep.Height * nMaxRow) + fMarginY + fHeaderHeight));
            m.Scale(fScale * fXScale, fScale * fYScale);
            gfx.Transform = m;
            m.Dispose();
            // The screen DPI is restored before nodes draw, so any unit conversion they do matches
            // the on-screen layout. The transform already accounts for the printer resolution.
            MeasureUnitsConverter.DpiX = MeasureUnitsConverter.s_fPrevDpiX;
            MeasureUnitsConverter.DpiY = MeasureUnitsConverter.s_fPrevDpiY;
            for (int i = 0; i < this.Model.ChildCount; ++i)
            {
                Node node = this.Model.GetChild(i);
                if (node != null)
                {
                    // Ports are hidden for printing and each node's own setting is restored
                    // afterwards.
                    bool bDrawPort = node.DrawPorts;
                    node.DrawPorts = false;

                    // draw the node (rectangle, agent or connection) to the graphics
                    node.Draw(gfx);
                    
                    node.DrawPorts = bDrawPort;
                }
            }

            // Mutual source links are not nodes, so they are drawn separately under the same
            // transform.
            this.DrawMutualSourceLink(gfx);

            gfx.Restore(gstate);

            // After the last tile the counter and the header flag are reset, so the next print job
            // starts again with the header page.
            if (++nCurrentPage < nHeaderFooters)
                evtArgs.HasMorePages = true;
            else
            {
                evtArgs.HasMorePages = false;

                nCurrentPage = 0;
                this.headerPagePrinted = false;
            }
        }
        #endregion
    }
}
