using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Raised through IReportTemplateManager.CustomReportElementAdded. CA1003 is suppressed because
    /// the interface exposes this named delegate as a get/set property instead of
    /// EventHandler&lt;DocumentGeneratorEventArgs&gt;. Changing it to the generic handler would
    /// change the public signature of that property and of every subscriber.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "The use of generics is delayed")]
    public delegate void ReportElementAddedEventHandler(object sender, DocumentGeneratorEventArgs arg);

    /// <summary>
    /// Raised through IReportTemplateManager.CustomReportElementRemoved. It carries the same
    /// DocumentGeneratorEventArgs payload as the "added" delegate. CA1003 is suppressed for the
    /// same reason, so the two stay interchangeable only by signature, not by type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "The use of generics is delayed")]
    public delegate void ReportElementRemovedEventHandler(object sender, DocumentGeneratorEventArgs arg);

    /// <summary>
    /// Raised through IReportTemplateManager.CustomReportTemplateAdded. The event is a settable
    /// delegate property, not an event member, so any caller can replace or clear every subscriber
    /// by assigning it. Combine handlers with += to keep the others.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "The use of generics is delayed")]
    public delegate void ReportTemplateAddedEventHandler(object sender, DocumentGeneratorEventArgs arg);

    /// <summary>
    /// Raised through IReportTemplateManager.CustomReportTemplateRemoved. It shares
    /// DocumentGeneratorEventArgs with the element delegates, so the DocumentGeneratorEvent value
    /// in the arguments tells handlers what happened. CA1003 is suppressed for the same reason as
    /// the others.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "The use of generics is delayed")]
    public delegate void ReportTemplateRemovedEventHandler(object sender, DocumentGeneratorEventArgs arg);

    /// <summary>
    /// Raised through IReportTemplateManager.ObjectAttributeChanged. It is the only delegate here
    /// taking ObjectAttributeChangedEventArgs rather than DocumentGeneratorEventArgs. Name,
    /// annotation and document settings changes of templates and elements all go through this one
    /// delegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "The use of generics is delayed")]
    public delegate void ObjectAttributeChangedEventHandler(object sender, ObjectAttributeChangedEventArgs arg);

    /// <summary>
    /// Interface for Document Generator manager.
    /// </summary>
    public interface IReportTemplateManager
    {
        /// <summary>
        /// Gets the report elements.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <returns>Collection of IReportElement.</returns>
        ICollection GetReportElements(ElementType elementType);

        /// <summary>
        /// Gets the report element.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Report element</returns>
        IReportElement GetReportElement(string id);

        /// <summary>
        /// Gets the report templates.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <returns>Collection of IReportTemplate</returns>
        ICollection GetReportTemplates(ElementType elementType);

        /// <summary>
        /// Gets the report template.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>Report template</returns>
        IReportTemplate GetReportTemplate(string id);

        /// <summary>
        /// Adds the custom report template.
        /// </summary>
        /// <param name="documentTemplate">The document template.</param>
        void AddCustomReportTemplate(ICustomReportTemplate documentTemplate);

        /// <summary>
        /// Removes the custom report template.
        /// </summary>
        /// <param name="documentTemplate">The document template.</param>
        void RemoveCustomReportTemplate(ICustomReportTemplate documentTemplate);

        /// <summary>
        /// Adds the custom report element.
        /// </summary>
        /// <param name="element">The element.</param>
        void AddCustomReportElement(ICustomReportElement element);

        /// <summary>
        /// Removes the custom report element.
        /// </summary>
        /// <param name="element">The element.</param>
        void RemoveCustomReportElement(ICustomReportElement element);

        /// <summary>
        /// Creates the custom report template.
        /// </summary>
        /// <param name="documentTemplate">The document template.</param>
        /// <returns>Custom report template.</returns>
        ICustomReportTemplate CreateCustomReportTemplate(IReportTemplate documentTemplate);

        /// <summary>
        /// Gets or sets the folder name that contains custom report templates and report elements.
        /// </summary>
        /// <value>The custom data folder.</value>
        DirectoryInfo CustomDataFolder { get; set; }

        /// <summary>
        /// Event launched when a report template was added.
        /// </summary>
        /// <value>The custom report template added.</value>
        ReportTemplateAddedEventHandler CustomReportTemplateAdded { get; set; }

        /// <summary>
        /// Event launched when a report template was removed.
        /// </summary>
        /// <value>The custom report template removed.</value>
        ReportTemplateRemovedEventHandler CustomReportTemplateRemoved { get; set; }

        /// <summary>
        /// Event launched when a report element was added.
        /// </summary>
        /// <value>The custom report element added.</value>
        ReportElementAddedEventHandler CustomReportElementAdded { get; set; }

        /// <summary>
        /// Event launched when a report element was removed.
        /// </summary>
        /// <value>The custom report element removed.</value>
        ReportElementRemovedEventHandler CustomReportElementRemoved { get; set; }

        /// <summary>
        /// Event launched when an attribute was changed.
        /// </summary>
        /// <value>The object attribute changed.</value>
        ObjectAttributeChangedEventHandler ObjectAttributeChanged { get; set; }

        /// <summary>
        /// Changes the order of custom template.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        /// <param name="reportTemplate">The report template.</param>
        void ChangeTemplateOrder(int itemIndex, IReportTemplate reportTemplate);

        /// <summary>
        /// Loads this instance with custom template and report element objects.
        /// </summary>
        void Reload();

        /// <summary>
        /// Saves this item.
        /// </summary>
        void Save();
    }
}
