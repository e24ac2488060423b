/*
 * Builds a diagram group that shows several typed annotation lines as text inside one rounded
 * rectangle child node named "AnnotationText". AnnotationConfiguration values are turned into
 * SRPAnnotationText entries keyed by annotation type. Per-type visibility and the group-wide
 * display mode decide which entries are visible. Any visibility change raises a text-changed flag,
 * and UpdateAnnotation then rebuilds the joined text and pushes it into the child node. Bounds,
 * hit-test regions and the logical path all come from that child node, and the pin point is kept
 * at the upper-left corner with a zero pin offset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Immutable settings for one annotation line; every value is fixed by a constructor and
    /// exposed only through getters.
    /// </summary>
    public class AnnotationConfiguration
    {
        #region Fields
        bool hasLabel;
        bool isCentered;
        float longValueWidth;
        SyncfusionDiagramAnnotationType annotationType;
        SyncfusionAnnotationDisplayMode displayMode;
        Color backgroundColor;
        #endregion

        #region Constructor
        /// <summary>
        /// Shortest form: uses a width of -1, no centering and a transparent background.
        /// </summary>
        public AnnotationConfiguration(bool hasLabel,SyncfusionDiagramAnnotationType annotationType, SyncfusionAnnotationDisplayMode displayMode)
            :
            this(hasLabel, -1, annotationType, displayMode, false, Color.Transparent)
        {
        }    
        public AnnotationConfiguration(bool hasLabel, float longValueWidth, SyncfusionDiagramAnnotationType annotationType, SyncfusionAnnotationDisplayMode displayMode, bool isCentered)
            :
            this(hasLabel, longValueWidth, annotationType, displayMode, isCentered, Color.Transparent)
        {
        }
        /// <summary>
        /// Every other constructor chains here. SRPAnnotation's constructor reads only HasLabel,
        /// AnnotationType and DisplayMode from a configuration.
        /// </summary>
        public AnnotationConfiguration(bool hasLabel, float longValueWidth, SyncfusionDiagramAnnotationType annotationType, SyncfusionAnnotationDisplayMode displayMode, bool isCentered, Color backgroundColor)
        {
            this.hasLabel = hasLabel;
            this.isCentered = isCentered;
            this.longValueWidth = longValueWidth;
            this.annotationType = annotationType;
            this.displayMode = displayMode;
            this.backgroundColor = backgroundColor;
        }
        #endregion
        #region Properties
        public Color BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }
        }
        public bool HasLabel
        {
            get 
            {
                return hasLabel;
            }
        }
        public bool IsCentered
        {
            get
            {
                return isCentered;
            }
        }
        public float LongValueWidth
        {
            get
            {
                return longValueWidth;
            }
        }
        public SyncfusionDiagramAnnotationType AnnotationType
        {
            get { return annotationType; }
        }
        public SyncfusionAnnotationDisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
        }
        #endregion
    }

    /// <summary>
    /// Colors used for annotation graphics
    /// </summary>
    static class SRPAnnotationColors
    {
        /// <summary>
        /// Shared color values for annotation drawing, kept as static fields of an internal static
        /// class.
        /// </summary>
        internal static Color designBackGroundColor = Color.White;
        internal static Color annotationBackgroundBorderColor = Color.FromArgb(230, 230, 230);
    }

    /// <summary>
    /// Event data that carries a single SRPAnnotationText, set once in the constructor.
    /// </summary>
    public class AnnotationSpecificValueEventArgs : EventArgs
    {

        public SRPAnnotationText AnnotationText
        { get; private set; }

        public AnnotationSpecificValueEventArgs(SRPAnnotationText annotationText)
        {
            this.AnnotationText = annotationText;
        }
    }
    /// <summary>
    /// The graphical representation of an annotation zone
    /// </summary>
    [Serializable]
    public class SRPAnnotation : SRPGroupBase, IBoundable, IDoubleClickThrough, IClickThrough, ISetInternalVisibility
                                        , IPartialCloned
    {
        #region Parameters
        /// <summary>
        /// Vertical gap in pixels above each text line and below the last one, used in the
        /// constructor's height formula.
        /// </summary>
        private const float lineVMargin = 1;
        private const float lineHMargin = 1;
        #endregion Parameters

        #region events
        /// <summary>
        /// Raised by OnMouseEnter with this group as sender.
        /// </summary>
        public event EventHandler<EventArgs> MouseEnter;
        #endregion

        #region fields
        private SRPRectangleRoundedTextNode annotationSrpRectangleRoundedTextNode;
        /// <summary>
        /// One text entry per annotation type; the key comes from
        /// AnnotationConfiguration.AnnotationType.
        /// </summary>
        private Dictionary<SyncfusionDiagramAnnotationType, SRPAnnotationText> annotations;
        private bool hasLabel;
        private SyncfusionAnnotationDisplayMode displayMode;
        /// <summary>
        /// Holds the last text built by AnnotationText; it is only rebuilt while textHasChanged is
        /// true.
        /// </summary>
        private string cachedText;
        #endregion

        #region constructor and destructor

        public SRPAnnotation(Collection<AnnotationConfiguration> annotationConfigurations, bool hasLabel) :
            this(annotationConfigurations, hasLabel, -1)
        {
        }
        /// <summary>
        /// The box width starts at 82, or 115 when hasLabel is true. Any positive customLineWidth
        /// replaces it with customLineWidth + 2, e.g. 100 gives 102 whatever hasLabel is. The child
        /// rectangle adds another 2 to the width. Its height is 11 per configuration plus 1, so
        /// three configurations give 34. A repeated AnnotationType makes Dictionary.Add throw.
        /// </summary>
        public SRPAnnotation(Collection<AnnotationConfiguration> annotationConfigurations, bool hasLabel, float customLineWidth)
        {
            this.textHasChanged = true;
            this.hasLabel = hasLabel;
            float customedWidth = 82;
            if (hasLabel)
            {
                customedWidth += 33;
            }

            if (customLineWidth > 0)
            {
                customedWidth = customLineWidth + 2;
            }
            float lineHeight = 10;
            this.EnableCentralPort = false;
            this.annotations = new Dictionary<SyncfusionDiagramAnnotationType, SRPAnnotationText>();
            SRPAnnotationText annotationText;
            foreach (AnnotationConfiguration annotationConfiguration in annotationConfigurations)
            {
                annotationText = new SRPAnnotationText(this, annotationConfiguration.HasLabel, annotationConfiguration.DisplayMode);
                this.annotations.Add(annotationConfiguration.AnnotationType, annotationText);
            }
            // The annotations dictionary must be filled before AnnotationText is read here. The
            // getter builds the initial text from those entries and clears textHasChanged.
            this.annotationSrpRectangleRoundedTextNode = new SRPRectangleRoundedTextNode(this.AnnotationText,
                new RectangleF(0, 0, (customedWidth + 2), (lineVMargin + lineHeight) * annotationConfigurations.Count + lineVMargin));
            this.annotationSrpRectangleRoundedTextNode.Name = "AnnotationText";
            this.AppendChild(this.annotationSrpRectangleRoundedTextNode);
            this.EditStyle.AllowSelect = true;
            // Zero pin point and pin offset match UpdateBoundsInfo, which keeps the pin at the
            // upper-left corner with no offset.
            this.PinPoint = new PointF();
            this.PinPointOffset = new SizeF();
        }
        /// <summary>
        /// Field initializer, so every constructor, including the copy and deserialization ones,
        /// starts with the text marked as changed. The next AnnotationText read then rebuilds
        /// cachedText.
        /// </summary>
        private bool textHasChanged = true;

        #endregion constructor and destructor

        #region Serialize / De serialize Methods

        /// <summary>
        /// Initializes a new instance of the SRPAnnotation class 
        /// that is serialized with the specified SerializationInfo and StreamingContext.
        /// </summary>
        protected SRPAnnotation(SerializationInfo info,StreamingContext context) :
            base(info,context)
        {
            // Entry names must match the keys written in GetObjectData; unknown names are ignored.
            // cachedText is not stored and is rebuilt on first read.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "SRPAnnotation.annotationSrpRectangleRoundedTextNode": this.annotationSrpRectangleRoundedTextNode = (SRPRectangleRoundedTextNode)entry.Value; break;
                    case "SRPAnnotation.annotations": this.annotations = (Dictionary<SyncfusionDiagramAnnotationType, SRPAnnotationText>)entry.Value; break;
                    case "SRPAnnotation.hasLabel": this.hasLabel = (bool)entry.Value; break;
                    case "SRPAnnotation.displayMode": this.displayMode = (SyncfusionAnnotationDisplayMode)entry.Value; break;
                }
            }
        }
        #endregion Serialize / De serialize Methods

        #region Copy Constructor
        /// <summary>
        /// The base copy brings along the children, and the "AnnotationText" child is then found by
        /// name. Annotation entries are recreated with only HasLabel and DisplayMode, owned by the
        /// new group, so their visibility starts as SRPAnnotationText's constructor sets it.
        /// </summary>
        public SRPAnnotation(SRPAnnotation source):
            base(source)
        {
            this.hasLabel = source.hasLabel;
            this.displayMode = source.displayMode;
            this.annotationSrpRectangleRoundedTextNode = this.GetChildByName("AnnotationText") as SRPRectangleRoundedTextNode;
            this.annotations = new Dictionary<SyncfusionDiagramAnnotationType, SRPAnnotationText>();
            SRPAnnotationText srp;
            foreach(KeyValuePair<SyncfusionDiagramAnnotationType, SRPAnnotationText> annotationText in source.annotations)
            {
                srp = new SRPAnnotationText(this, annotationText.Value.HasLabel, annotationText.Value.DisplayMode);
                this.annotations.Add(annotationText.Key, srp);
            }
        }
        #endregion Copy Constructor
        
        #region public methods
        /// <summary>
        /// Get the annotation area bounding rectangle
        /// </summary>
        public RectangleF AnnotationBoudingRectangle
        {
            get
            {
                return annotationSrpRectangleRoundedTextNode.RectanglePathBounds;
            }
        }

        
        #region ISetInternalVisibility interface
        /// <summary>
        /// The base update lock flag is raised only for the duration of the Visible assignment and
        /// lowered straight after it.
        /// </summary>
        public void SetInternalVisibility(bool visible)
        {
            this.m_bLockUpdate = true;
            this.Visible = visible;
            m_bLockUpdate = false;
        }
        #endregion

        #region Update Helper Region for hit test
        /// <summary>
        /// Builds the single hit-test region from the pin point and the child rectangle's size. For
        /// any nonzero rotation angle, width and height are swapped, e.g. 117×34 becomes 34×117.
        /// </summary>
        protected override void UpdateHelperRegion()
        {
            RectangleF r = new RectangleF(this.PinPoint, this.annotationSrpRectangleRoundedTextNode.RectanglePathBounds.Size);
            if (this.RotationAngle != 0)
            {

                PointF p = this.PinPoint;
                r = new RectangleF(p.X, this.PinPoint.Y, this.annotationSrpRectangleRoundedTextNode.RectanglePathBounds.Height, this.annotationSrpRectangleRoundedTextNode.RectanglePathBounds.Width);

            }
            this.m_rgnCache = new Region[] { new Region(r) };
        }
        #endregion

        #region IClickThrough Members

        /// <summary>
        /// Always lets clicks continue past this node.
        /// </summary>
        public ClickThroughState CurrentState
        {
            get { return ClickThroughState.Continue; }
        }

        #endregion

        /// <summary>
        /// Returns null for a type that was not configured, rather than throwing.
        /// </summary>
        public SRPAnnotationText AnnotationFromType(SyncfusionDiagramAnnotationType annotationType)
        {
            if (this.annotations.ContainsKey(annotationType))
            {
                return this.annotations[annotationType];
            }
            else return null;
        }
        /// <summary>
        /// Falls back to the base bounds only while the child node is not set.
        /// </summary>
        protected override RectangleF GetPathBounds()
        {
            if (this.annotationSrpRectangleRoundedTextNode != null)
            {
                return this.annotationSrpRectangleRoundedTextNode.RectanglePathBounds;
            }
            return base.GetPathBounds();
        }
        /// <summary>
        /// Joins the visible entries whose line is not null or empty, each followed by a line
        /// break. When nothing qualifies the result is an empty string. The build clears
        /// textHasChanged, so later reads return cachedText until a layout or visibility change
        /// sets the flag again.
        /// </summary>
        public string AnnotationText
        {
            get
            {
                if (textHasChanged)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (SRPAnnotationText annotationText in this.annotations.Values)
                    {
                        if (annotationText.Visible)
                        {
                            string text = annotationText.GetAnnotationTextLine();
                            if (!string.IsNullOrEmpty(text))
                            {
                                sb.AppendLine(text);
                            }
                        }
                    }
                    textHasChanged = false;
                    this.cachedText = sb.ToString();
                }
                return cachedText;
            }
        }

        /// <summary>
        /// Types that were not configured are ignored. GlobalVisiblility records the requested
        /// state, and the layout pass then applies it to this one entry only.
        /// </summary>
        public void ShowHideAnnotationType(SyncfusionDiagramAnnotationType annotationType, bool visible)
        {
            if (this.annotations.ContainsKey(annotationType))
            {
                SRPAnnotationText annotation = AnnotationFromType(annotationType);
                annotation.GlobalVisiblility = visible;
                updateAnnotationLayout(annotation);
            }
        }
        /// <summary>
        /// A null argument re-evaluates every entry; otherwise only the matching entry is checked.
        /// An entry stays hidden whenever its DisplayMode shares no bit with the group's
        /// displayMode. Otherwise its Visible follows GlobalVisiblility. The flag is set through
        /// the field, not the TextHasChanged property, so cached hit regions are not released here.
        /// </summary>
        private void updateAnnotationLayout(SRPAnnotationText theAnnotationToShowHide)
        {
            foreach(SRPAnnotationText theAnnotation in this.annotations.Values)
            {
                if(theAnnotationToShowHide==null || theAnnotationToShowHide == theAnnotation)
                {
                    if ((theAnnotation.DisplayMode & displayMode) == 0)
                    {
                        //Should not be visible
                        if (theAnnotation.Visible)
                        {
                            theAnnotation.Visible = false;
                            textHasChanged = true;
                        }
                    }
                    else
                    {
                        if (theAnnotation.Visible != theAnnotation.GlobalVisiblility)
                        {
                            theAnnotation.Visible = theAnnotation.GlobalVisiblility;
                            textHasChanged = true;
                        }
                    }
                }
            }
        }
        #region public properties
        public SyncfusionAnnotationDisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
            // Only an actual change of value re-runs the layout for all entries.
            set
            {
                if (displayMode != value)
                {
                    displayMode = value;
                    updateAnnotationLayout(null);
                    
                }
            }
        }
        #endregion public properties
        #endregion public methods

        #region overridden protected methods

        #region Serialize / deserialize
        /// <summary>
        /// GetObjectData is part of the ISerializable interface. It is called when the object is serialized.
        /// </summary>
        protected override void GetObjectData(
           SerializationInfo info,
          StreamingContext context)
        {
            // Base data is written first, and the keys used here are the ones the deserialization
            // constructor switches on.
            base.GetObjectData(info, context);
            info.AddValue("SRPAnnotation.annotationSrpRectangleRoundedTextNode", this.annotationSrpRectangleRoundedTextNode);
            info.AddValue("SRPAnnotation.annotations", this.annotations);
            info.AddValue("SRPAnnotation.hasLabel", this.hasLabel);
            info.AddValue("SRPAnnotation.displayMode", this.displayMode);
        }

        #endregion
        #endregion overridden protected methods
        
        /// <summary>
        /// Raises MouseEnter only when there is at least one handler.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (this.MouseEnter != null)
            {
                this.MouseEnter(this,e);
            }
        }
        #region ICloneable override implementation
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so annotation entries are rebuilt rather
            // than shared with the source.
            return new SRPAnnotation(this);
        }
        #endregion ICloneable override implementation
        #region IClickThrough Members

        public ClickThroughState MouseClickOccured()
        {
            return ClickThroughState.Continue;
        }
        #endregion

        #region IBoundable Members

        /// <summary>
        /// Always reports false; values assigned to it are discarded.
        /// </summary>
        public bool InBoundingBox
        {
            get
            {
                return false;
            }
            set
            {
             
            }
        }

        #endregion

        #region IDoubleClickThrough Members

        /// <summary>
        /// Returns true only while the group is hidden.
        /// </summary>
        public bool RaiseMouseDoubleClick()
        {
            return this.Visible ? false : true;
        }

        #endregion

        protected override void DoSizeRelatedActions(System.Drawing.SizeF szOldSize, System.Drawing.SizeF szNewSize)
        {
            base.DoSizeRelatedActions(szOldSize, szOldSize);
        }
        protected override void DoPinOffsetRelatedActions(SizeF szOldPinOffset, SizeF szNewPinOffset)
        {
            base.DoPinOffsetRelatedActions(szOldPinOffset, szOldPinOffset);
        }
        #region public properties

        /// <summary>
        /// Return the bounding rectangle of the logical graphics path.
        /// </summary>
        public RectangleF LogicalGraphicsPathBound
        {
            // Disposes the combined path it obtains from LogicalGraphicsPath and returns only its
            // bounds.
            get { using (System.Drawing.Drawing2D.GraphicsPath path = this.LogicalGraphicsPath) { return path.GetBounds(); } }
        }

        /// <summary>
        /// Return the logical graphics path.
        /// </summary>
        protected override System.Drawing.Drawing2D.GraphicsPath LogicalGraphicsPath
        {
            // Combines the paths of visible children, leaving out the one named "Background" and
            // any with empty bounds. Each child's path has its transformation applied before it is
            // added to one winding-mode path. Each child path is disposed once it has been added
            // or replaced, and the finally block releases whatever is still held. The returned
            // path is new and the caller must dispose it.
            get
            {
                System.Drawing.Drawing2D.GraphicsPath graphicsPath = null;
                System.Drawing.Drawing2D.Matrix matrix = null;
                System.Drawing.Drawing2D.GraphicsPath annotationPath = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);

                try
                {
                    foreach (Node childNode in this.Nodes)
                    {
                        if (childNode.Visible)
                        {
                            if (childNode.Name != "Background")
                            {
                                if (graphicsPath != null)
                                {
                                    graphicsPath.Dispose();
                                    graphicsPath = null;
                                }
                                graphicsPath = SRPGroupBase.GetGraphicsPath(childNode);
                                if (!graphicsPath.GetBounds().Size.IsEmpty)
                                {
                                    // A matrix is disposed before it is replaced; the last one is
                                    // disposed before the return.
                                    if (matrix != null)
                                    {
                                        matrix.Dispose();
                                        matrix = null;
                                    }
                                    matrix = SRPGroupBase.GetTransformations(childNode);
                                    if (matrix != null)
                                    {
                                        graphicsPath.Transform(matrix);
                                    }
                                    annotationPath.AddPath(graphicsPath, false);
                                }
                            }
                        }
                    }
                    if (matrix != null)
                    {
                        matrix.Dispose();
                        matrix = null;
                    }
                    return annotationPath;
                }
                finally
                {
                    if (matrix != null)
                    {
                        matrix.Dispose();
                        matrix = null;
                    }
                    if (graphicsPath != null)
                    {
                        graphicsPath.Dispose();
                        graphicsPath = null;
                    }
                }
            }
        }

        #endregion public properties

        #region IReferenceProvider Members

        /// <summary>
        /// Intentionally has no references to update; the override does nothing.
        /// </summary>
        public override void UpdateReferences(IServiceReferenceProvider provider)
        {
           
        }
        #endregion
        
        #region screw up stuff
        /// <summary>
        /// Moves the given bounds by the current upper-left point, then rotates and flips that
        /// corner about the existing pin point when an angle or flip is set. The size is taken from
        /// the child rectangle rather than from rcBounds. The transformed corner becomes the new
        /// pin point and the pin offset is set to zero.
        /// </summary>
        protected override void UpdateBoundsInfo(RectangleF rcBounds)
        {
            float angle = this.RotationAngle;
            PointF ptUpperLeft = this.GetUpperLeftPoint(MeasureUnits.Pixel);
            PointF ptPinPoint = this.BoundsInfo.GetPinPoint(MeasureUnits.Pixel);

            rcBounds.Offset(ptUpperLeft);

            SizeF szPinOffset = new SizeF(0, 0);
            // Readjust the points
            PointF ptUpperLeftNew = new PointF(rcBounds.X + szPinOffset.Width, rcBounds.Y + szPinOffset.Height);
            PointF[] aptPoints = new PointF[] { ptUpperLeftNew };

            if (angle != 0 || FlipX || FlipY)
            {
                using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix())
                {
                    matrix.RotateAt(angle, ptPinPoint, System.Drawing.Drawing2D.MatrixOrder.Append);
                    this.AppendFlipTransforms(matrix, ptPinPoint, this.FlipX, this.FlipY);
                    matrix.TransformPoints(aptPoints);
                }
            }
            ptUpperLeftNew = aptPoints[0];

            this.BoundsInfo.SetSize(this.annotationSrpRectangleRoundedTextNode.RectanglePathBounds.Size, MeasureUnits.Pixel);
            this.BoundsInfo.SetPinOffset(szPinOffset, MeasureUnits.Pixel);
            this.BoundsInfo.SetPinPoint(ptUpperLeftNew, MeasureUnits.Pixel);
        }

        #region interface IPartialCloned implementation
        /// <summary>
        /// implementation of the interface IPartialCloned
        /// </summary>
        public bool IsClonedInPartialClone
        {
            // Always false.
            get { return false; }
        }
        #endregion interface IPartialCloned implementation

        public bool TextHasChanged
        {
            get
            {
                return textHasChanged;
            }
            // Setting the flag to true also disposes and drops the cached hit-test regions.
            // Setting it to false leaves them in place.
            set
            {
                textHasChanged = value;
                if (textHasChanged && this.m_rgnCache != null)
                {
                    foreach (Region region in this.m_rgnCache)
                    {
                        region.Dispose();
                    }
                    this.m_rgnCache = null;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the flag is set. Reading AnnotationText both rebuilds the text and
        /// clears the flag, and the child then recomputes its bounds for the new text.
        /// </summary>
        public void UpdateAnnotation()
        {
            if (this.textHasChanged)
            {
                annotationSrpRectangleRoundedTextNode.Text = this.AnnotationText;
                annotationSrpRectangleRoundedTextNode.UpdateBounds();
            }
        }
        #endregion
    }
}
