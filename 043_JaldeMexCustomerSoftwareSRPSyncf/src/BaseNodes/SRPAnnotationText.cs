using System;
using System.Drawing;
using System.Text;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>Represents an annotation text of SRPAnnotation</summary>
    [Serializable]
    public class SRPAnnotationText
    {
        public const float TextHeight = 10;

        public const float FontSize = 9;

        public const Syncfusion.Windows.Forms.Diagram.MeasureUnits FontMeasureUnits = Syncfusion.Windows.Forms.Diagram.MeasureUnits.Point;

        public const Syncfusion.Windows.Forms.Diagram.MeasureUnits FontUnit = Syncfusion.Windows.Forms.Diagram.MeasureUnits.Point;

        public const float LabelTextWidth = 32;

        public const float ValueTextWidth = 80;

        public const float TextMargin = 1;

        public const float AnnotationCurveRadius = 2;

        private bool globalVisiblility = true;

        private bool visible;

        /// <summary>
        /// This starts true so that the first GetAnnotationTextLine call builds the cached line.
        /// </summary>
        private bool textHasChanged = true;

        /// <summary>
        /// The parent must not be null, because setters that change the text or visibility mark it
        /// as changed.
        /// </summary>
        private SRPAnnotation parent;

        private SyncfusionAnnotationDisplayMode displayMode;

        private string textAnnotationLabel;

        private string textAnnotationValue;

        private bool hasLabel;

        private string cachedAnnotationTextLine;

        /// <summary>Constructor</summary>
        /// <param name="parent">Parent SRPAnnotation</param>
        /// <param name="hasLabel">Has an associated label</param>
        /// <param name="displayMode">Display mode of the annotation</param>
        public SRPAnnotationText(SRPAnnotation parent, bool hasLabel, SyncfusionAnnotationDisplayMode displayMode)
        {
            this.parent = parent;
            this.hasLabel = hasLabel;
            this.displayMode = displayMode;
        }

        /// <summary>Display mode</summary>
        public SyncfusionAnnotationDisplayMode DisplayMode
        {
            get { return displayMode; }
        }

        /// <summary>Global visibility</summary>
        public bool GlobalVisiblility
        {
            // A change here marks both this text and the parent as changed, so both get redrawn.
            get { return globalVisiblility; }
            set
            {
                if (globalVisiblility != value)
                {
                    globalVisiblility = value;
                    textHasChanged = true;
                    parent.TextHasChanged = true;
                }
            }
        }

        public bool TextHasChanged
        {
            get { return textHasChanged; }
        }

        /// <summary>Has an associated label</summary>
        public bool HasLabel
        {
            get { return hasLabel; }
        }

        /// <summary>Visibility</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                // Only the parent is marked, because visibility does not change the text line
                // itself.
                if (visible != value)
                {
                    visible = value;
                    parent.TextHasChanged = true;
                }
            }
        }

        /// <summary>Sets the label</summary>
        /// <param name="label">Label of the text</param>
        public void SetLabel(string label)
        {
            // The label is ignored when the text has no label. Changing the label marks the text
            // and the parent as changed, so the cached line is rebuilt.
            if (HasLabel && textAnnotationLabel != label)
            {
                textAnnotationLabel = label;
                textHasChanged = true;
                parent.TextHasChanged = true;
            }
        }

        /// <summary>Sets the value</summary>
        /// <param name="value">Value of the text</param>
        public void SetValue(string value)
        {
            // An unchanged value returns early, so no redraw is triggered.
            if (textAnnotationValue == value)
            {
                return;
            }

            textAnnotationValue = value;
            textHasChanged = true;
            parent.TextHasChanged = true;
        }

        /// <summary>Sets the display mode</summary>
        /// <param name="displayMode">Display mode of the text</param>
        public void SetDisplayMode(SyncfusionAnnotationDisplayMode displayMode)
        {
            // The display mode does not mark anything as changed.
            if (this.displayMode != displayMode)
            {
                this.displayMode = displayMode;
            }
        }

        /// <summary>The text shown as tool tip over the line: the whole line.</summary>
        public string ToolTip
        {
            get { return GetAnnotationTextLine(); }
        }

        /// <summary>
        /// This returns the label followed directly by the value, with no separator, and rebuilds
        /// only after a change. Null parts append as empty, so both null gives "".
        /// </summary>
        internal string GetAnnotationTextLine()
        {
            if (textHasChanged)
            {
                StringBuilder sb = new StringBuilder();
                if (HasLabel)
                {
                    sb.Append(textAnnotationLabel);
                }

                sb.Append(textAnnotationValue);
                textHasChanged = false;
                cachedAnnotationTextLine = sb.ToString();
            }

            return cachedAnnotationTextLine;
        }
    }
}
