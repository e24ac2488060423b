using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class is a container object for all parameters about Document generator event.
    /// </summary>
    public class DocumentGeneratorEventArgs : EventArgs
    {
        #region Fields
        private object aReportTemplate;
        private object aReportElement;
        private DocumentGeneratorEvent documentGeneratorEvent;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentGeneratorEventArgs"/> class.
        /// </summary>
        /// <param name="reportTemplate">Report template object to Generate doc (method DocumentGenerator.GenerateDoc).</param>
        /// <param name="reportElement">Element existing in the Report Template (For Images for example).</param>
        /// <param name="eventType">Information about event (Report Template number nor Report element, event purpose).</param>
        public DocumentGeneratorEventArgs(object reportTemplate, object reportElement, DocumentGeneratorEvent eventType)
        {
            aReportTemplate = reportTemplate;
            aReportElement = reportElement;
            documentGeneratorEvent = eventType;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the report template.
        /// </summary>
        /// <value>The report template.</value>
        public virtual object ReportTemplate
        {
            get { return aReportTemplate; }
            set { aReportTemplate = value; }
        }

        /// <summary>
        /// Gets or sets the report element.
        /// </summary>
        /// <value>The report element.</value>
        public virtual object ReportElement
        {
            get { return aReportElement; }
            set { aReportElement = value; }
        }

        /// <summary>
        /// Gets or sets the document generator event.
        /// </summary>
        /// <value>The document generator event.</value>
        public virtual DocumentGeneratorEvent DocumentGeneratorEvent
        {
            get { return documentGeneratorEvent; }
            set { documentGeneratorEvent = value; }
        }

        #endregion
    }
}
