namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Type of Document generator event.
    /// </summary>
    public enum DocumentGeneratorEvent
    {
        /// <summary>
        /// Adding a report element.
        /// </summary>
        AddReportElement,
        /// <summary>
        /// Adding a report template.
        /// </summary>
        AddReportTemplate,
        /// <summary>
        /// Removing a report element.
        /// </summary>
        RemoveReportElement,
        /// <summary>
        /// Removing a report template.
        /// </summary>
        RemoveReportTemplate,
        /// <summary>
        /// Report template name changed.
        /// </summary>
        ReportTemplateNameChanged,
        /// <summary>
        /// Report template document settings changed.
        /// </summary>
        ReportTemplateDocumentSettingsChanged,
        /// <summary>
        /// Report element name changed.
        /// </summary>
        ReportElementNameChanged,
        /// <summary>
        /// Report element annotation changed.
        /// </summary>
        ReportElementAnnotationChanged,
        /// <summary>
        /// Report element document settings changed.
        /// </summary>
        ReportElementDocumentSettingsChanged
    }
}
