namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    ///<summary>
    /// This enumerator defineds that describe the type of change performed on a componentAnnotation from within the mapping
    /// ("GlobalPropertyChanged" can be caused by a properties change or by a solution change).
    /// </summary>
    public enum ComponentAnnotationChangedType
    {
        /// <summary>
        /// ComponentAnnotation is impacted by a value change
        /// </summary>
        ValueChanged,
        /// <summary>
        /// ComponentAnnotation is impacted by a visiblity change
        /// </summary>
        VisibilityChanged,
        /// <summary>
        /// ComponentAnnotation is impacted by a warning level change
        /// </summary>
        WarningStateChanged,
        /// <summary>
        /// ComponentAnnotation is impacted by a display mode change
        /// </summary>
        DisplayModeChanged
    }
}
