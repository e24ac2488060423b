using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Implementataion of a ReportItem.
    /// </summary>
    public class TemplateItem : ITemplateItem
    {
        #region Attributes
        private IReportElement reportElement;
        private CultureInfo culture;
        private IReportTemplate reportTemplate;
        private DocumentSettings documentSetting;
        #endregion


        #region Constructors

        /// <summary>
        /// Set all properties for the current ReportItem.
        /// </summary>
        /// <param name="reportElement">The report element to add.</param>
        /// <param name="reportTemplate">The report where to add the element.</param>
        public TemplateItem(IReportElement reportElement, IReportTemplate reportTemplate)
        {
            if (reportElement == null)

                throw new ArgumentNullException("reportElement");



            if (reportTemplate == null)

                throw new ArgumentNullException("reportTemplate");



            this.reportElement = reportElement;
            this.reportTemplate = reportTemplate;
            // Settings on the template take precedence; the element's own settings are used only
            // when the template has none.
            if (this.reportTemplate.DocumentSettings == null)
            {
                // The cast requires the element to derive from DocumentGeneratorObject; the
                // settings object is shared by reference, not copied.
                DocumentSettings = ((DocumentGeneratorObject)this.reportElement).DocumentSettings;
            }
            else
            {
                DocumentSettings = this.reportTemplate.DocumentSettings;
            }
            this.reportTemplate.ReportItems.Add(this);
        }
        #endregion


        #region Properties

        /// <summary>
        /// Left null until a caller sets it; nothing here fills it from the template.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                return culture;
            }

            set
            {
                culture = value;
            }
        }
        public DocumentSettings DocumentSettings
        {
            get
            {
                return this.documentSetting;
            }
            set
            {
                this.documentSetting = value;
            }
        }
        /// <summary>
        /// Get the report element
        /// </summary>
        public IReportElement ReportElement
        {
            get { return reportElement; }
        }
        /// <summary>
        /// Get the report template
        /// </summary>
        public IReportTemplate ReportTemplate
        {
            get { return reportTemplate; }
        }
        #endregion
    }
}
