namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Palette Elements Data structure
    /// </summary>
    public class PaletteElement : INotifyPropertyChanged
    {
        /// <summary>
        /// Stores the IsSelected property
        /// </summary>
        private bool isSelected;
        
        /// <summary>
        /// Gets or sets the element's name
        /// </summary>
        public string ElementName { get; set; }

        /// <summary>
        /// Gets or sets the element's name for tooltip.
        /// </summary>
        /// <value>The name for tooltip.</value>
        public string ElementNameForTooltip { get; set; }

        /// <summary>
        /// Gets or sets the element's tooltip
        /// </summary>
        public string ElementTooltip { get; set; }
        
        /// <summary>
        /// Gets or sets the element's brush to draw
        /// </summary>
        public DrawingBrush ElementBrush { get; set; }

        /// <summary>
        /// Gets or sets the element's small size brush to draw
        /// </summary>
        public DrawingBrush ElementBrushSM { get; set; }
        
        /// <summary>
        /// Gets or sets the element's generic (switch, device, source ...) type
        /// </summary>
        public PaletteElementTypeEnumeration ElementType { get; set; }
        
        /// <summary>
        /// Gets or sets the element's circuit (AC,DC,Mixed) type
        /// </summary>
        public PaletteElementCircuitTypeEnumeration ElementCircuitType { get; set; }
        
        /// <summary>
        /// Gets or sets the element's tooltip width
        /// </summary>
        public double TooltipElementWidth { get; set; }

        /// <summary>
        /// Gets or sets the element's tooltip height
        /// </summary>
        public double TooltipElementHeight { get; set; }

        /// <summary>
        /// Gets or sets the Block Type
        /// </summary>
        public object BlockType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the element is implemented in kernel
        /// </summary>
        public bool IsImplementedInKernel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it's name should be shown under the element in the palette
        /// </summary>
        public bool ShowElementName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                this.isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// PropertyChanged event
        /// </summary>     
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Initializes a new instance of the PaletteElement class.
        /// </summary>
        public PaletteElement()
        {
        }
       
        /// <summary>
        /// Initializes a new instance of the PaletteElement class.
        /// </summary>
        /// <param name="Name">the Element Name</param>
        /// <param name="Type">the Element Type</param>
        /// <param name="CircuitType">the Element Circuit Types</param>
        /// <param name="Tooltip">the Element tooltip</param>
        /// <param name="Brush">the Element Image brush</param>
        /// <param name="blocktype">the element type</param>
        /// <param name="tooltipWidth">The tooltip element width</param>
        /// <param name="tooltipHeight">The tooltip element height</param>
        public PaletteElement(string Name, PaletteElementTypeEnumeration Type, PaletteElementCircuitTypeEnumeration CircuitType, string Tooltip, DrawingBrush Brush, object blocktype, int tooltipWidth, int tooltipHeight)
            : this(Name, Type, CircuitType, Tooltip, Brush, blocktype, tooltipWidth, tooltipHeight, true)
        {            
        }

        /// <summary>
        /// Initializes a new instance of the PaletteElement class.
        /// </summary>
        /// <param name="Name">the Element Name</param>
        /// <param name="Type">the Element Type</param>
        /// <param name="CircuitType">the Element Circuit Types</param>
        /// <param name="Tooltip">the Element tooltip</param>
        /// <param name="Brush">the Element Image brush</param>
        /// <param name="blocktype">the element type</param>
        /// <param name="tooltipWidth">The tooltip element width</param>
        /// <param name="tooltipHeight">The tooltip element height</param>
        /// <param name="isImplemented">True if the element is implemented, False if it should be disabled</param>
        public PaletteElement(string Name, PaletteElementTypeEnumeration Type, PaletteElementCircuitTypeEnumeration CircuitType, string Tooltip, DrawingBrush Brush, object blocktype, int tooltipWidth, int tooltipHeight, bool isImplemented)
        {
            this.ElementName = Name;
            this.ElementType = Type;
            this.ElementTooltip = Tooltip;
            this.ElementBrush = Brush;
            this.ElementCircuitType = CircuitType;
            this.BlockType = blocktype;
            this.IsImplementedInKernel = isImplemented;
            this.TooltipElementHeight = tooltipHeight;
            this.TooltipElementWidth = tooltipWidth;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Debugging Aides
        
        /// <summary>
        /// Looks up the public property with the specified name
        /// on this object. Calls to this method are removed
        /// in a Release build.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(this)[propertyName];
        }

        #endregion
    }
}
