// Stand-in for Syncfusion's Windows Forms diagram control, view, controller and tools
// (Syncfusion.Diagram.Base, paid, not served), called members only. The control is a plain Windows Forms
// control holding its model, view and controller: it hands its painting to the view (which draws nothing
// of its own) and its mouse input to the controller, which passes it to the active tool; the controller
// keeps the registered tools and the selection; tools hold their state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
    public enum BeginUpdateOptions { None }
}

namespace Syncfusion.Windows.Forms.Diagram.Resources
{
    public static class Strings
    {
        /// <summary>The display names of the tools: a tool's name is its key.</summary>
        public static class Toolnames
        {
            public static string Get(string key) { return key; }
        }
    }
}

namespace Syncfusion.Windows.Forms.Diagram
{
    /// <summary>The handle of a node's selection box that a tool works on.</summary>
    public enum BoxPosition
    {
        None, TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left, Rotation, All,
        UpperLeft, UpperRight, LowerLeft, LowerRight, MiddleLeft, MiddleRight
    }

    public enum SelectMode { Contained, Intersect }

    public enum SingleActionTools { None, MoveTool, ResizeTool }

    public class ViewOriginEventArgs : EventArgs
    {
    }

    public class ViewMagnificationEventArgs : EventArgs
    {
    }

    /// <summary>The snapping grid of a view.</summary>
    public class Grid
    {
        public Grid() { HorizontalSpacing = 10; VerticalSpacing = 10; Visible = true; }
        public float HorizontalSpacing { get; set; }
        public float VerticalSpacing { get; set; }
        public bool Visible { get; set; }
        public void Draw(Graphics gfx, RectangleF rect) { }
        /// <summary>The grid point nearest to the point, or the point itself while the grid is hidden.</summary>
        public PointF GetNearestGridPoint(PointF pt)
        {
            if (!Visible || HorizontalSpacing <= 0 || VerticalSpacing <= 0) return pt;
            return new PointF((float)Math.Round(pt.X / HorizontalSpacing) * HorizontalSpacing, (float)Math.Round(pt.Y / VerticalSpacing) * VerticalSpacing);
        }
    }

    /// <summary>A header or footer band of a printout; this stand-in prints no text in it.</summary>
    [Serializable]
    public class HeaderFooterPart
    {
        public float Height { get; set; }
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public float GetHeight(Graphics gfx, float paperWidth, float paperHeight, RectangleF rectMargin) { return Height; }
    }

    [Serializable]
    public class HeaderFooterData
    {
        public HeaderFooterData() { Header = new HeaderFooterPart(); Footer = new HeaderFooterPart(); }
        public HeaderFooterPart Header { get; private set; }
        public HeaderFooterPart Footer { get; private set; }
    }

    /// <summary>The print document of a diagram: its measure unit and header and footer; its view draws each page.</summary>
    public class DiagramPrintDocument : PrintDocument
    {
        private readonly View view;
        public DiagramPrintDocument(View view)
        {
            this.view = view;
            Model model = view.Model;
            MeasurementUnits = model != null ? model.MeasurementUnits : MeasureUnits.Pixel;
            HeaderFooterData = model != null ? model.HeaderFooterData : new HeaderFooterData();
        }
        public MeasureUnits MeasurementUnits { get; set; }
        public HeaderFooterData HeaderFooterData { get; private set; }
        protected override void OnPrintPage(PrintPageEventArgs e) { view.PrintPage(e); base.OnPrintPage(e); }
    }

    /// <summary>The page setup dialog; the stand-in shows nothing and hands on default page settings.</summary>
    public class PrintSetupDialog
    {
        public PrintSetupDialog() { PageSettings = new PageSettings(); }
        public PageSettings PageSettings { get; set; }
    }

    /// <summary>The temporary group of the nodes selected together.</summary>
    [Serializable]
    public class PseudoGroup : Group
    {
        public PseudoGroup() { }
        public PseudoGroup(PseudoGroup src) : base(src) { }
        public override object Clone() { return new PseudoGroup(this); }
    }

    /// <summary>How many sheets a printout spreads over, or the zoom it is printed with.</summary>
    public class PrintZoom
    {
        public PrintZoom() { SheetsAcross = 1; SheetsDown = 1; PrintingZoom = 100; }
        public int SheetsAcross { get; set; }
        public int SheetsDown { get; set; }
        public bool UsePrintingZoom { get; set; }
        public float PrintingZoom { get; set; }
    }

    /// <summary>The part of the view that must be redrawn.</summary>
    public class UpdateInfo
    {
        public System.Drawing.Rectangle RefreshRect { get; private set; }
        public void UpdateRefreshRect(System.Drawing.Rectangle rect) { RefreshRect = RefreshRect.IsEmpty ? rect : System.Drawing.Rectangle.Union(RefreshRect, rect); }
    }

    /// <summary>The in-place editor of text nodes: it only records which node is being edited.</summary>
    public class TextEditor
    {
        public Node EditingNode { get; private set; }
        public bool IsEditing { get { return EditingNode != null; } }
        public void BeginEdit(Node node, bool selectAll) { EditingNode = node; }
        public void EndEdit(bool applyChanges) { EditingNode = null; }
    }

    public class FocusManager
    {
        public Node FocusedNode { get; set; }
    }

    /// <summary>What the view shows of the model: origin, magnification, page settings, grid.</summary>
    [Serializable]
    public class View : ISerializable
    {
        [NonSerialized]
        protected DiagramPrintDocument m_document;
        [NonSerialized]
        protected PrintZoom prtZoom = new PrintZoom();
        private PointF origin;
        private float magnification = 100;

        public View() { Init(); }
        protected View(SerializationInfo info, StreamingContext context) { Init(); }

        private void Init()
        {
            prtZoom = new PrintZoom();
            Grid = new Grid();
            PageSettings = new PageSettings();
            PageBorderStyle = new PageBorderStyle();
            BackgroundColor = Color.White;
        }

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) { GetObjectData(info, context); }

        private Model model;
        /// <summary>The view's print document follows its model, for the page borders and the printout.</summary>
        public Model Model { get { return model; } set { model = value; m_document = new DiagramPrintDocument(this); } }
        public DiagramController Controller { get; set; }
        public Grid Grid { get; private set; }
        public PageSettings PageSettings { get; set; }
        public PageBorderStyle PageBorderStyle { get; private set; }
        public PrintZoom PrintZoom { get { return prtZoom; } set { prtZoom = value; } }
        public Color BackgroundColor { get; set; }
        public UserHandleRenderer CustomHandleRenderer { get; set; }
        public PointF Location { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public SizeF PageSize { get { return PageSettings.PaperSize != null ? new SizeF(PageSettings.PaperSize.Width, PageSettings.PaperSize.Height) : SizeF.Empty; } }
        public bool PageSizeKnown { get { return PageSettings.PaperSize != null; } }
        public NodeCollection SelectionList { get { return Controller != null ? Controller.SelectionList : new NodeCollection(); } }
        public NodeCollection SelectionListSubstitute { get { return SelectionList; } }

        public PointF Origin
        {
            get { return origin; }
            set { origin = value; OnOriginChanged(new ViewOriginEventArgs()); }
        }

        public float Magnification
        {
            get { return magnification; }
            set { magnification = value; OnMagnificationChanged(new ViewMagnificationEventArgs()); }
        }

        public void RefreshPageSettings() { }
        public virtual void Draw(Graphics grfx, RectangleF rectClip) { if (Model != null) Model.Draw(grfx, rectClip); }
        public void ExportDiagramToGraphics(Graphics gfx, RectangleF rect) { if (Model != null) Model.Draw(gfx, rect); }
        protected virtual void DrawDocumentBackground(Graphics gfx, RectangleF rectDocument) { }
        protected virtual void DrawHandles(Graphics grfx, NodeCollection nodesSelected) { }
        protected virtual void DrawPageBorders(Graphics grfx) { }
        protected virtual void OnMagnificationChanged(ViewMagnificationEventArgs evtArgs) { }
        protected virtual void OnOriginChanged(ViewOriginEventArgs evtArgs) { }
        protected internal virtual void PrintPage(PrintPageEventArgs evtArgs) { }
        public virtual Image ExportDiagramAsImage(bool bClipModelBounds) { return null; }
    }

    /// <summary>The base of the diagram controller: counts the update requests it is asked to hold.</summary>
    public class Controller
    {
        private int m_nUpdateRequests;
        // The content's origin offset and the size-to-content flag, which 043's controller reads and sets by reflection.
        private SizeF m_szOriginOffset;
        private bool m_bSizeToContentUpdating;
        public bool IsUpdating { get { return m_nUpdateRequests > 0; } }
        public void BeginUpdate() { m_nUpdateRequests++; }
        public void EndUpdate() { if (m_nUpdateRequests > 0) m_nUpdateRequests--; }
    }

    /// <summary>Keeps the tools of a diagram, the active one and the selection.</summary>
    public class DiagramController : Controller
    {
        private readonly Dictionary<string, Tool> tools = new Dictionary<string, Tool>();
        private readonly NodeCollection selectionList = new NodeCollection();
        private readonly UpdateInfo updateInfo = new UpdateInfo();
        private readonly TextEditor textEditor = new TextEditor();

        public DiagramController() { }

        public Model Model { get; set; }
        public View View { get; set; }
        public View Viewer { get { return View; } }
        /// <summary>The active tool; set to none, the select tool is (as after a tool's mouse event).</summary>
        public Tool ActiveTool { get { return activeTool; } set { Continue(value); } }
        private Tool activeTool;
        public NodeCollection SelectionList { get { return selectionList; } }
        public UpdateInfo UpdateInfo { get { return updateInfo; } }
        public TextEditor TextEditor { get { return textEditor; } }
        public PointF MouseLocation { get; set; }
        public SizeF PasteOffset { get; set; }

        public void Initialize() { RegisterStandardTools(); }
        protected virtual void RegisterStandardTools() { }
        public void RegisterTool(Tool tool) { tools[tool.Name] = tool; }
        public Tool GetTool(string name) { Tool tool; return tools.TryGetValue(name, out tool) ? tool : null; }
        public Tool[] GetAllTools() { return new List<Tool>(tools.Values).ToArray(); }

        /// <summary>Makes the named tool the active one; an unknown name leaves the active tool as it is and returns false.</summary>
        public bool ActivateTool(string name)
        {
            Tool tool = GetTool(name);
            if (tool == null) return false;
            ActivateTool(tool);
            return true;
        }

        public void ActivateTool(Tool tool)
        {
            if (activeTool == tool) return;
            if (activeTool != null) activeTool.DeactivateTool();
            activeTool = tool;
            if (tool != null) tool.ActivateTool();
        }

        public NodeCollection GetAllNodesAtPoint(ICompositeNode container, PointF pt, bool bVisibleOnly) { return GetAllNodesAtPoint(container, pt); }

        /// <summary>The nodes of the container (and of their children) whose bounds hold the point.</summary>
        public NodeCollection GetAllNodesAtPoint(ICompositeNode container, PointF pt)
        {
            NodeCollection found = new NodeCollection();
            for (int i = 0; i < container.ChildCount; i++)
            {
                Node node = container.GetChild(i);
                if (node.Visible && node.ContainsPoint(pt)) found.Add(node);
                ICompositeNode composite = node as ICompositeNode;
                if (composite != null) found.AddRange(GetAllNodesAtPoint(composite, node.ConvertToNodeCoordinates(pt)));
            }
            return found;
        }

        private float Scale { get { return View != null ? View.Magnification / 100f : 1f; } }
        private PointF Origin { get { return View != null ? View.Origin : PointF.Empty; } }

        public PointF ConvertToModelCoordinates(PointF ptClient) { return new PointF(ptClient.X / Scale + Origin.X, ptClient.Y / Scale + Origin.Y); }
        public SizeF ConvertToModelCoordinates(SizeF sz) { return new SizeF(sz.Width / Scale, sz.Height / Scale); }
        public RectangleF ConvertToModelCoordinates(RectangleF rect) { return new RectangleF(ConvertToModelCoordinates(rect.Location), ConvertToModelCoordinates(rect.Size)); }
        public PointF ConvertFromModelToClientCoordinates(PointF ptModel) { return new PointF((ptModel.X - Origin.X) * Scale, (ptModel.Y - Origin.Y) * Scale); }
        public SizeF ConvertFromModelToClientCoordinates(SizeF sz) { return new SizeF(sz.Width * Scale, sz.Height * Scale); }
        public RectangleF ConvertFromModelToClientCoordinates(RectangleF rect) { return new RectangleF(ConvertFromModelToClientCoordinates(rect.Location), ConvertFromModelToClientCoordinates(rect.Size)); }

        public virtual void OnDoubleClick(EventArgs evtArgs) { }

        /// <summary>
        /// Hands the mouse event to the active tool; the tool it returns becomes the active one, and when it
        /// returns none the select tool does.
        /// </summary>
        public virtual void OnMouseDown(MouseEventArgs evtArgs) { MouseLocation = ConvertToModelCoordinates(evtArgs.Location); if (activeTool != null) Continue(activeTool.ProcessMouseDown(evtArgs)); }
        public virtual void OnMouseMove(MouseEventArgs evtArgs) { MouseLocation = ConvertToModelCoordinates(evtArgs.Location); if (activeTool != null) Continue(activeTool.ProcessMouseMove(evtArgs)); }
        public virtual void OnMouseUp(MouseEventArgs evtArgs) { MouseLocation = ConvertToModelCoordinates(evtArgs.Location); if (activeTool != null) Continue(activeTool.ProcessMouseUp(evtArgs)); }
        private void Continue(Tool next) { if (next != null) ActivateTool(next); else if (!ActivateTool("SelectTool")) ActivateTool((Tool)null); }
        public virtual void OnKeyDown(KeyEventArgs evtArgs) { }
        public virtual void Copy() { }
    }

    /// <summary>A mouse tool of the controller, with its name, cursors and working rectangle.</summary>
    public abstract class Tool
    {
        protected Tool m_toolPreceding;
        private PointF startPoint;

        protected Tool(DiagramController controller) : this(controller, null) { }
        protected Tool(DiagramController controller, string name) { Controller = controller; Name = name ?? GetType().Name; }

        public string Name { get; protected set; }
        public DiagramController Controller { get; private set; }
        public bool InAction { get; set; }
        public Cursor ToolCursor { get; set; }
        public Cursor ActionCursor { get; set; }
        public Cursor CurrentCursor { get; set; }
        public System.Drawing.Rectangle WorkRect { get; set; }
        public System.Drawing.Rectangle WorkRectPrev { get; set; }
        public PointF CurrentPoint { get; set; }
        public SingleActionTools ToolToActivate { get; set; }

        /// <summary>Whether the tool's preview is to be drawn.</summary>
        public bool CanRender { get; set; }

        /// <summary>Gives a preview node the look of a preview: a dashed outline.</summary>
        protected void AlterStyle(Node node) { node.LineStyle.DashStyle = DashStyle.Dash; }

        /// <summary>A picture of the hosted control, for the preview while it is resized.</summary>
        protected Image MakeControlNodeSnapshot(ControlNode node)
        {
            Control control = node.Control;
            if (control == null || control.Width <= 0 || control.Height <= 0) return null;
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new System.Drawing.Rectangle(System.Drawing.Point.Empty, control.Size));
            return bmp;
        }

        /// <summary>The offset from the node's pin point to the client point, in model units.</summary>
        protected SizeF GetPointOffset(PointF ptClient, Node node)
        {
            PointF ptModel = Controller.ConvertToModelCoordinates(ptClient);
            PointF pin = node.Parent is Node ? ((Node)node.Parent).ConvertToModelCoordinates(node.PinPoint) : node.PinPoint;
            return new SizeF(ptModel.X - pin.X, ptModel.Y - pin.Y);
        }

        /// <summary>The client point moved so that point less offset lies on the grid (the point itself while the grid is hidden).</summary>
        protected PointF SmartSnap(PointF ptClient, SizeF szOffset)
        {
            if (Controller.View == null || !Controller.View.Grid.Visible) return ptClient;
            PointF ptModel = Controller.ConvertToModelCoordinates(ptClient);
            PointF snapped = Controller.View.Grid.GetNearestGridPoint(new PointF(ptModel.X - szOffset.Width, ptModel.Y - szOffset.Height));
            return Controller.ConvertFromModelToClientCoordinates(new PointF(snapped.X + szOffset.Width, snapped.Y + szOffset.Height));
        }

        /// <summary>Whether the node, placed by the matrix, stays inside the model while the model constrains its nodes.</summary>
        protected bool CheckBoundaryConstraints(Node node, Matrix mtx)
        {
            Model model = Controller.Model;
            if (node == null || model == null || !model.BoundaryConstraintsEnabled) return true;
            RectangleF bounds = Geometry.AppendMatrix(node.BoundingRectangle, mtx);
            return model.Bounds.Contains(bounds);
        }

        /// <summary>Shows whether the action is allowed.</summary>
        protected void UpdateCursor(bool allowed) { CurrentCursor = allowed ? ActionCursor : Cursors.No; }

        protected PointF GetStartPoint(bool inModel) { return inModel && Controller != null ? Controller.ConvertToModelCoordinates(startPoint) : startPoint; }

        public virtual Tool Abort() { InAction = false; return m_toolPreceding; }
        public virtual void ActivateTool() { }
        public virtual void DeactivateTool() { InAction = false; }
        public virtual void Draw(Graphics gfx) { }
        protected virtual void OnOriginChanged(ViewOriginEventArgs evtArgs) { }
        public virtual Tool ProcessMouseDown(MouseEventArgs evtArgs) { startPoint = evtArgs.Location; CurrentPoint = evtArgs.Location; InAction = true; return this; }
        public virtual Tool ProcessMouseMove(MouseEventArgs evtArgs) { CurrentPoint = evtArgs.Location; return this; }
        public virtual Tool ProcessMouseUp(MouseEventArgs evtArgs) { CurrentPoint = evtArgs.Location; InAction = false; return this; }
    }

    public class SelectTool : Tool
    {
        public SelectTool(DiagramController controller) : base(controller, "SelectTool") { }
        public SelectMode SelectMode { get; set; }
        protected NodeCollection GetSelectionList() { return Controller.SelectionList; }
        /// <summary>The rectangle dragged from the start point to the current point.</summary>
        protected RectangleF GetFrameRectangle(bool inModel)
        {
            PointF a = GetStartPoint(false), b = CurrentPoint;
            RectangleF rect = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            if (inModel) rect = new RectangleF(Controller.ConvertToModelCoordinates(rect.Location), new SizeF(rect.Width * 100f / Controller.View.Magnification, rect.Height * 100f / Controller.View.Magnification));
            return rect;
        }
        /// <summary>The point given in model coordinates, in the node's own coordinates.</summary>
        protected PointF GetLocalPoint(Node node, PointF ptModel) { return node != null ? node.ConvertToNodeCoordinates(ptModel) : ptModel; }
        protected virtual Tool PerformMove(MouseEventArgs evtArgs) { return null; }
        protected virtual Tool PerformResize(MouseEventArgs evtArgs) { return null; }
        /// <summary>
        /// A press on a selected node's resize handle hands on to the resize tool, one on a node to the move tool
        /// (the tools the derived select tool makes); elsewhere the select tool frames a selection.
        /// </summary>
        public override Tool ProcessMouseDown(MouseEventArgs evtArgs)
        {
            Tool next = base.ProcessMouseDown(evtArgs);
            if (CanActivateResizeTool(Controller.MouseLocation)) return PerformResize(evtArgs) ?? next;
            return CanActivateMoveTool(Controller.MouseLocation) ? PerformMove(evtArgs) ?? next : next;
        }
        protected virtual bool CanActivateControlPointMoveTools(PointF ptCurrent) { return false; }
        protected virtual bool CanActivateEndPointMoveTools(PointF ptCurrent) { return false; }
        protected virtual bool CanActivateLineSegmentTool(PathNode nodeHit, PointF ptLocation) { return false; }
        protected virtual bool CanActivateMoveTool(PointF ptMouseLocation) { return false; }
        protected virtual bool CanActivatePinMoveTool(PointF ptCurrent) { return false; }
        protected virtual bool CanActivateResizeTool(PointF ptCurrent) { return false; }
        protected virtual bool CanActivateRotateTool(PointF ptCurrent) { return false; }
        protected virtual bool CanActivateSegmentRelatingTools(PointF ptCurrent) { return false; }
        protected virtual bool CanActivateVertexDeleteCommand(PathNode nodeHit) { return false; }
        protected virtual bool CanActivateVertexInsertCommand(PathNode nodeHit, PointF ptTesting) { return false; }
        protected virtual bool CanActivateVertexMoveTool(PathNode nodeHit) { return false; }
        protected virtual bool CanActivateVertexRelatingTools(PointF ptCurrent) { return false; }
    }

    public class ZoomTool : Tool
    {
        public ZoomTool(DiagramController controller) : base(controller, "ZoomTool") { ZoomIncrement = 25; }
        /// <summary>What a click adds to the view's magnification, in % (negative to zoom out).</summary>
        public int ZoomIncrement { get; set; }

        /// <summary>A click zooms by the increment around the clicked point; the view never reaches zero.</summary>
        public override Tool ProcessMouseUp(MouseEventArgs evtArgs)
        {
            View view = Controller.View;
            if (InAction && view != null && view.Magnification + ZoomIncrement > 0)
            {
                PointF ptModel = Controller.ConvertToModelCoordinates(evtArgs.Location);
                view.Magnification += ZoomIncrement;
                view.Origin = new PointF(ptModel.X - evtArgs.X * 100f / view.Magnification, ptModel.Y - evtArgs.Y * 100f / view.Magnification);
            }
            return base.ProcessMouseUp(evtArgs);
        }
        public void ForceRefreshCursor() { CurrentCursor = ToolCursor; }
    }

    public class PanTool : Tool
    {
        public PanTool(DiagramController controller) : base(controller, "PanTool") { }

        /// <summary>A drag moves the view's origin so that the point taken stays under the mouse.</summary>
        public override Tool ProcessMouseMove(MouseEventArgs evtArgs)
        {
            View view = Controller.View;
            if (InAction && view != null)
            {
                view.Origin = new PointF(view.Origin.X - (evtArgs.X - CurrentPoint.X) * 100f / view.Magnification, view.Origin.Y - (evtArgs.Y - CurrentPoint.Y) * 100f / view.Magnification);
            }
            return base.ProcessMouseMove(evtArgs);
        }
    }

    public class UserHandleRenderer
    {
        protected Color m_handleColor = Color.White;
        protected Color m_handleDisabledColor = Color.Gray;
        protected Color m_handleOutlineColor = Color.Black;
        public UserHandleRenderer() { }
        public Color HandleColor { get { return m_handleColor; } set { m_handleColor = value; } }
        public virtual void Render(Graphics gfx, HandleEditMode mode, Node node) { }
        public virtual void DrawEndPoint(Graphics gfx, EndPoint endPoint, PointF ptPosition) { }
        public virtual void DrawEndPoints(Graphics gfx, Node endPointContainer) { }
        public virtual void DrawRotationHandle(Graphics gfx, Node node) { }
        public virtual void DrawSelectionHandles(Graphics gfx, Node node) { }
        public virtual void DrawSelectionHandles(Graphics gfx, Node node, RectangleF rcBoundary, Matrix mtxTransform, bool bWithoutRotation) { }
        public virtual void DrawSelectionHandles(Graphics gfx, Node node, bool bWithoutRotation) { }
        public virtual void DrawVertexHandles(Graphics gfx, PathNode node) { }
        public virtual void OutlineBoundingRectangle(Graphics gfx, Node node) { }
    }
}

namespace Syncfusion.Windows.Forms.Diagram.Controls
{
    /// <summary>The diagram control: a plain control that creates and holds its model, view and controller.</summary>
    public class Diagram : Control
    {
        private Model model;
        private View view;
        private DiagramController controller;
        public Diagram()
        {
            FocusManager = new FocusManager();
            DefaultContextMenuEnabled = true;
            ScrollGranularity = 1;
        }

        public Model Model
        {
            get { if (model == null) Model = CreateModel(); return model; }
            set { model = value; if (view != null) view.Model = value; if (controller != null) controller.Model = value; }
        }

        public View View
        {
            get
            {
                if (view == null) { view = CreateView(); view.Model = Model; view.Controller = Controller; Controller.View = view; }
                return view;
            }
        }

        public DiagramController Controller
        {
            get
            {
                if (controller == null) { controller = CreateController(); controller.Model = Model; controller.View = view; controller.Initialize(); }
                return controller;
            }
        }

        public FocusManager FocusManager { get; private set; }
        public object LayoutManager { get; set; }
        public bool DefaultContextMenuEnabled { get; set; }
        public float ScrollGranularity { get; set; }
        public bool SmartSizeBox { get; set; }
        public new bool HScroll { get; set; }
        public new bool VScroll { get; set; }

        public virtual Model CreateModel() { return new Model(); }
        public virtual View CreateView() { return new View(); }
        public virtual DiagramController CreateController() { return new DiagramController(); }

        public bool ActivateTool(string name) { return Controller.ActivateTool(name); }
        public void BeginUpdate() { BeginUpdate(Syncfusion.Windows.Forms.BeginUpdateOptions.None); }
        public void BeginUpdate(Syncfusion.Windows.Forms.BeginUpdateOptions options) { Controller.BeginUpdate(); Model.BeginUpdate(); }
        public void EndUpdate() { EndUpdate(false); }
        /// <summary>Ends an update; with refresh the control is redrawn once the last update ends.</summary>
        public void EndUpdate(bool refresh) { Model.EndUpdate(); Controller.EndUpdate(); if (refresh && !Controller.IsUpdating) Invalidate(); }
        public void UpdateView() { Invalidate(); }
        public PrintDocument CreatePrintDocument() { return new DiagramPrintDocument(View); }
        public Image ExportDiagramAsImage(bool bClipModelBounds) { return View.ExportDiagramAsImage(bClipModelBounds); }
        /// <summary>
        /// The control hands its painting to the view, through the view's origin and magnification as the
        /// controller converts the mouse, and its mouse input to the controller; a release repaints.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.ScaleTransform(View.Magnification / 100f, View.Magnification / 100f);
            e.Graphics.TranslateTransform(-View.Origin.X, -View.Origin.Y);
            View.Draw(e.Graphics, Controller.ConvertToModelCoordinates(e.ClipRectangle));
        }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Controller.OnMouseDown(e); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); Controller.OnMouseMove(e); if (Controller.ActiveTool is PanTool && Controller.ActiveTool.InAction) Invalidate(); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Controller.OnMouseUp(e); Invalidate(); }
        protected virtual void OnHScrollBarValueChanged(object sender, EventArgs e) { }
        protected virtual void OnVScrollBarValueChanged(object sender, EventArgs e) { }
    }
}
