using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Lists;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using Shape=Aspose.Words.Drawing.Shape;
using ShapeType=Aspose.Words.Drawing.ShapeType;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// MergeEngine provides functionality for merging reports.
    /// </summary>
    /// <remarks>
    /// This class contains methods which would be normally merged into
    /// other classes,but have been kept here so that they could be unit tested
    /// independently later.
    /// </remarks>
    public class MergeEngine : IMergeEngine
    {
        ///<summary>Text item type</summary>
        private const string textString = "TEXT";
        ///<summary>Image item type</summary>
        private const string imageString = "IMAGE";
        /// <summary>Aspose Template</summary>
        private Document asposeTemplate;
        /// <summary>Word Assembly</summary>
        private static Assembly wordAssembly;

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeEngine"/> class.
        /// </summary>
        public MergeEngine()
        {
            // The license is set on every construction, before any Document is created, so no
            // document in this engine is built unlicensed.
            License license = new License();
            license.SetLicense("Aspose.Words.lic");
            // A missing Word interop assembly does not stop construction; it only leaves the
            // static wordAssembly null, which SaveAsPdf later checks.
            InitializeInterop();
        }

        /// <summary>
        /// Merges the document with the data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language.</param>
        /// <param name="finalReportDocument">The final report document.</param>
        /// <param name="documentFileFormat">The document file format.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <remarks>
        /// The merge process processes all template items into a single
        /// merge template which consists of sections. The section
        /// contains the content of the template item. The merge output
        /// is the resulting in single merge template which produces
        /// the final report as part of the data merge process before
        /// saving the result into the file.
        /// </remarks>
        public ICollection Merge(
            IDataReferenceResolver dataResolver,
            IReportTemplate documentTemplate,
            CultureInfo documentLanguage,
            FileInfo finalReportDocument,
            DocumentFileFormat documentFileFormat,
            char dataDelimiter)
        {
            // All four arguments are checked before any template is opened, so a null input never
            // leaves a partly written report file.
            if (dataResolver == null) throw new ArgumentNullException("dataResolver");
            if (documentTemplate == null) throw new ArgumentNullException("documentTemplate");
            if (documentLanguage == null) throw new ArgumentNullException("documentLanguage");
            if (finalReportDocument == null) throw new ArgumentNullException("finalReportDocument");

            // Merge template items individually into merge template and produce report
            MergeOutput output = MergeHelper(dataResolver, documentTemplate, documentLanguage, dataDelimiter, false);
            // The file is written only after every template item has merged; an exception during
            // the merge leaves no output file at all.
            SaveFinalDocument(documentFileFormat, output, finalReportDocument);
            // The returned errors come only from the final merge pass over the combined document,
            // never from the per-item passes in MergeHelper.
            return output.Errors;
        }

        /// <summary>
        /// Merges the document with the data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <remarks>
        /// The merge process processes all template items into a single
        /// merge template which consists of sections. The section
        /// contains the content of the template item. The merge output
        /// is the resulting in single merge template which produces
        /// the final report as part of the data merge process before
        /// saving the result into the file as a word document.
        /// </remarks>
        public ICollection Merge(
            IDataReferenceResolver dataResolver,
            IReportTemplate documentTemplate,
            CultureInfo documentLanguage,
            Stream finalReportStream,
            char dataDelimiter)
        {
            // This overload keeps each template item's settings applied (useOriginalSetting false)
            // and always saves in Word format.
            return Merge(dataResolver, documentTemplate, documentLanguage, finalReportStream, dataDelimiter, false, DocumentFileFormat.Word);
        }

        /// <summary>
        /// Merges the document with the data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document culture.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="useOriginalSetting">if set to <c>true</c> [use original setting].</param>
        /// <remarks>
        /// The merge process processes all template items into a single
        /// merge template which consists of sections. The section
        /// contains the content of the template item. The merge output
        /// is the resulting in single merge template which produces
        /// the final report as part of the data merge process before
        /// saving the result into the file as a word document.
        /// </remarks>
        public ICollection Merge(
            IDataReferenceResolver dataResolver,
            IReportTemplate documentTemplate,
            CultureInfo documentLanguage,
            Stream finalReportStream,
            char dataDelimiter,
            bool useOriginalSetting)
        {
            return Merge(dataResolver, documentTemplate, documentLanguage, finalReportStream, dataDelimiter, useOriginalSetting, DocumentFileFormat.Word);
        }

        /// <summary>
        /// Saves the merged document into the file in the requested format.
        /// </summary>
        /// <param name="documentFileFormat">The document file format.</param>
        /// <param name="ouput">The merge output.</param>
        /// <param name="finalReportDocument">The final report document.</param>
        private static void SaveFinalDocument(DocumentFileFormat documentFileFormat, MergeOutput ouput, FileInfo finalReportDocument)
        {
            // This mapping is duplicated in the stream Merge overload; both copies must be changed
            // together so file and stream output stay the same.
            SaveFormat saveFormat;
            switch (documentFileFormat)
            {
                case DocumentFileFormat.Html:
                    saveFormat = SaveFormat.Html;
                    break;
                case DocumentFileFormat.Pdf:
                    saveFormat = SaveFormat.Pdf;
                    break;
                case DocumentFileFormat.Word:
                    saveFormat = SaveFormat.Doc;
                    break;
                case DocumentFileFormat.Xml:
                    // Xml is rejected here, after merging has already finished, so the merge work
                    // is lost when this format is requested.
                    throw new NotImplementedException(NonLocalizedResources.ID0004 + "DocumentFileFormat.Xml");
                case DocumentFileFormat.Xps:
                    saveFormat = SaveFormat.Xps;
                    break;
                default:
                    // Any unlisted format value falls back to Word output instead of failing.
                    saveFormat = SaveFormat.Doc;
                    break;
            }
            // Table layout is updated before saving so the file's tables match the merged content;
            // the stream overload does not do this step.
            ouput.Document.UpdateTableLayout();
            ouput.Document.Save(finalReportDocument.FullName, saveFormat);
        }

        /// <summary>
        /// Helper method to merge all template items.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document language.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="useOriginalSetting">if set to <c>true</c> [use original setting].</param>
        private MergeOutput MergeHelper(
            IDataReferenceResolver dataResolver,
            IReportTemplate documentTemplate,
            CultureInfo documentLanguage,
            char dataDelimiter,
            bool useOriginalSetting)
        {
            // The merge template holds the combined report; each template item adds its sections
            // to it in the order of ReportItems.
            Document asposeMergeTemplate = null;
            IList items = documentTemplate.ReportItems;
            ArrayList errors = new ArrayList();
            
            // Initialize the the merge template
            ITemplateItem templateItem = items.Count > 0 ? items[0] as ITemplateItem : null;
            if (templateItem == null)
            {
                asposeMergeTemplate = new Document();
            }
            else
            {
                asposeMergeTemplate = new Document(templateItem.ReportElement.WordTemplate.Default.FullName);
                // The base template's sections are cleared so only its styles and settings are
                // kept, not its content; this also makes the section count zero before the first
                // item is added.
                asposeMergeTemplate.Sections.Clear();
            }

            foreach (ITemplateItem item in items)
            {
                // Add template item's content as new section into merge template
                
                CultureInfo culture = item.Culture == null ? documentLanguage : item.Culture;
                // asposeTemplate is an instance field overwritten for each item, so one
                // MergeEngine must not run two merges at the same time.
                asposeTemplate = new Document(item.ReportElement.WordTemplate[culture].FullName);
                if (!useOriginalSetting)
                {
                    // Settings are applied before the item's fields are merged, so header and
                    // footer content copied in by the settings is also resolved in this item pass.
                    ApplyDocumentSettings(asposeTemplate, item);
                }
                // The errors from each per-item pass are discarded; only the final pass over the
                // combined document is reported.
                MergeTemplate(dataResolver, asposeTemplate, dataDelimiter, culture);
                foreach (Aspose.Words.Section section in asposeTemplate.Sections)
                {
                    // Imported sections take the merge template's styles, so a style with the same
                    // name in an item template loses its own formatting.
                    Node node = asposeMergeTemplate.ImportNode(section, true, ImportFormatMode.UseDestinationStyles);
                    Aspose.Words.Section destinationSection = node as Aspose.Words.Section;
                    // When the original settings are used, the first section of every item is
                    // joined to the previous last section, so that section's page setup, headers
                    // and footers are dropped and the earlier section's are kept. When item
                    // settings are applied, every section is added as a new section so the applied
                    // settings are kept. For the first item the count is zero, so its first
                    // section is added as a new section.
                    if (useOriginalSetting && section == asposeTemplate.FirstSection && asposeMergeTemplate.Sections.Count > 0)
                    {
                        // The first section of a template item is appended to the content
                        // of the last section already in the merge template.
                        asposeMergeTemplate.Sections[asposeMergeTemplate.Sections.Count - 1].AppendContent(destinationSection);
                    }
                    else
                    {
                        asposeMergeTemplate.Sections.Add(destinationSection);
                    }
                }
            }

            // Merge the content from the merge template
            errors.AddRange(MergeTemplate(dataResolver, asposeMergeTemplate, dataDelimiter, documentLanguage));
            return new MergeOutput(errors, asposeMergeTemplate);
        }

        /// <summary>
        /// Applies the document settings to Aspose Document that will be used for report rendering.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="templateItem">The template item.</param>
        /// <remarks>Closely related to #1454</remarks>
        private static void ApplyDocumentSettings(Document document, ITemplateItem templateItem)
        {
            // Each section gets the same item settings; for a template with three sections,
            // margins, orientation and any header, footer or background are applied three times.
            foreach (Aspose.Words.Section section in document.Sections)
            {
                ApplySectionSettings(section, templateItem);
            }
        }

        /// <summary>
        /// Applies the section settings.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="templateItem">The template item.</param>
        private static void ApplySectionSettings(Aspose.Words.Section section, ITemplateItem templateItem)
        {
            // Missing margin or numbering settings are filled in with defaults and written back
            // onto the template item, so this call changes the caller's settings object.
            if (templateItem.DocumentSettings.PageMargins == null)
            {
                templateItem.DocumentSettings.PageMargins = new PageMargins();
            }
            section.PageSetup.BottomMargin = templateItem.DocumentSettings.PageMargins.Bottom;
            section.PageSetup.TopMargin = templateItem.DocumentSettings.PageMargins.Top;
            section.PageSetup.LeftMargin = templateItem.DocumentSettings.PageMargins.Left;
            section.PageSetup.RightMargin = templateItem.DocumentSettings.PageMargins.Right;
            if (templateItem.DocumentSettings.PageNumbers == null)
            {
                templateItem.DocumentSettings.PageNumbers = new PageNumbers();
            }
            // Only StartAt restarts numbering; every other policy continues the numbering from the
            // previous section.
            switch (templateItem.DocumentSettings.PageNumbers.PageNumbering.PageNumberingPolicy)
            {
                case PageNumberingPolicy.ContinueFromPreviousSection:
                    section.PageSetup.RestartPageNumbering = false;
                    break;
                case PageNumberingPolicy.StartAt:
                    section.PageSetup.RestartPageNumbering = true;
                    section.PageSetup.PageStartingNumber = templateItem.DocumentSettings.PageNumbers.PageNumbering.StartPosition;
                    break;
                default:
                    section.PageSetup.RestartPageNumbering = false;
                    break;
            }
            switch (templateItem.DocumentSettings.PageOrientation)
            {
                case PageOrientation.Landscape:
                    section.PageSetup.Orientation = Orientation.Landscape;
                    break;
                case PageOrientation.Portrait:
                    section.PageSetup.Orientation = Orientation.Portrait;
                    break;
                default:
                    section.PageSetup.Orientation = Orientation.Portrait;
                    break;
            }
            Document headerDocument = null;
            // DocumentSettings is already dereferenced above, so this null check never changes the
            // outcome.
            if (templateItem.DocumentSettings != null &&
                templateItem.DocumentSettings.PageHeader != null)
            {
                // Header and footer templates are chosen by the current UI culture of the thread,
                // not by the item or report culture.
                headerDocument = new Document(templateItem.DocumentSettings.PageHeader.WordTemplate[CultureInfo.CurrentUICulture].FullName);
            }
            if (headerDocument != null)
            {
                // Existing headers are removed before new ones are added, so the section never
                // holds two headers of the same type. Headers of a type missing from the header
                // document are not replaced, so the section has no header of that type.
                RemoveHeaders(section);
                // Searching deep takes header and footer nodes from every section of the header
                // document, and AddHeaders keeps only the header types.
                NodeCollection headers = headerDocument.GetChildNodes(NodeType.HeaderFooter, true);
                AddHeaders(section, headers);
            }
            Document footerDocument = null;
            if (templateItem.DocumentSettings != null &&
                templateItem.DocumentSettings.PageFooter != null)
            {
                footerDocument = new Document(templateItem.DocumentSettings.PageFooter.WordTemplate[CultureInfo.CurrentUICulture].FullName);
            }
            if (footerDocument != null)
            {
                RemoveFooters(section);
                NodeCollection footers = footerDocument.GetChildNodes(NodeType.HeaderFooter, true);
                AddFooters(section, footers);
            }
            // The background image is inserted into the even, first-page and primary headers, so
            // it appears on every page type; it is added after any header replacement above, so
            // the new headers are not removed again.
            if (templateItem.DocumentSettings.PageBackground != null)
            {
                DocumentBuilder builder = new DocumentBuilder((section.Document as Document));
                ArrayList HeaderFooterTypeList = new ArrayList();
                HeaderFooterTypeList.Add(HeaderFooterType.HeaderEven);
                HeaderFooterTypeList.Add(HeaderFooterType.HeaderFirst);
                HeaderFooterTypeList.Add(HeaderFooterType.HeaderPrimary);
                // The builder is moved into this section first, so MoveToHeaderFooter acts on this
                // section and not on the document's first section.
                builder.MoveTo(section.Body.Paragraphs[0]);
                foreach (HeaderFooterType headerFooterType in HeaderFooterTypeList)
                {
                    builder.MoveToHeaderFooter(headerFooterType);
                    System.Drawing.Image image = templateItem.DocumentSettings.PageBackground;
                    Shape shape = builder.InsertImage(image);

                    // The image is placed behind the text and centred on the whole page, not
                    // inside the margins, so it does not move the body text.
                    shape.WrapType = WrapType.None;
                    shape.BehindText = true;
                    shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
                    shape.HorizontalAlignment = HorizontalAlignment.Center;
                    shape.RelativeVerticalPosition = RelativeVerticalPosition.Page;
                    shape.VerticalAlignment = VerticalAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Adds the footers.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="footers">The footers.</param>
        private static void AddFooters(Aspose.Words.Section section, NodeCollection footers)
        {
            foreach (Node node in footers)
            {
                HeaderFooter headerFooter = node as HeaderFooter;
                if (headerFooter != null)
                {
                    if (headerFooter.HeaderFooterType == HeaderFooterType.FooterEven ||
                        headerFooter.HeaderFooterType == HeaderFooterType.FooterPrimary ||
                        headerFooter.HeaderFooterType == HeaderFooterType.FooterFirst)
                    {
                        // Nodes are imported into the section's own document before being added,
                        // because nodes from the footer document cannot be inserted into a
                        // different document.
                        section.HeadersFooters.Add(section.Document.ImportNode(node, true));
                    }
                }
            }
        }

        /// <summary>
        /// Removes the footers.
        /// </summary>
        /// <param name="section">The section.</param>
        private static void RemoveFooters(Aspose.Words.Section section)
        {
            // Footers are collected first and removed afterwards, because removing nodes while
            // iterating HeadersFooters would change the collection mid-loop.
            IList<HeaderFooter> footers = new List<HeaderFooter>();
            foreach (HeaderFooter footer in section.HeadersFooters)
            {
                if (footer.HeaderFooterType == HeaderFooterType.FooterEven ||
                    footer.HeaderFooterType == HeaderFooterType.FooterPrimary ||
                    footer.HeaderFooterType == HeaderFooterType.FooterFirst)
                {
                    footers.Add(footer);
                }
            }
            // Only footer types are removed; the headers in the section are left in place.
            foreach (HeaderFooter footer in footers)
            {
                footer.Remove();
            }
        }

        /// <summary>
        /// Adds the headers.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="headers">The headers.</param>
        private static void AddHeaders(Aspose.Words.Section section, NodeCollection headers)
        {
            foreach (Node node in headers)
            {
                HeaderFooter headerFooter = node as HeaderFooter;
                if (headerFooter != null)
                {
                    if (headerFooter.HeaderFooterType == HeaderFooterType.HeaderEven ||
                        headerFooter.HeaderFooterType == HeaderFooterType.HeaderPrimary ||
                        headerFooter.HeaderFooterType == HeaderFooterType.HeaderFirst)
                    {
                        section.HeadersFooters.Add(section.Document.ImportNode(node, true));
                    }
                }
            }
        }

        /// <summary>
        /// Removes the headers.
        /// </summary>
        /// <param name="section">The section.</param>
        private static void RemoveHeaders(Aspose.Words.Section section)
        {
            // Headers are collected first and removed in a second loop, so the collection is not
            // changed while it is being iterated.
            IList<HeaderFooter> headers = new List<HeaderFooter>();
            foreach (HeaderFooter header in section.HeadersFooters)
            {
                if (header.HeaderFooterType == HeaderFooterType.HeaderEven ||
                    header.HeaderFooterType == HeaderFooterType.HeaderPrimary ||
                    header.HeaderFooterType == HeaderFooterType.HeaderFirst)
                {
                    headers.Add(header);
                }
            }
            foreach (HeaderFooter header in headers)
            {
                header.Remove();
            }
        }

        /// <summary>
        /// Merges the template.
        /// </summary>
        /// <param name="resolver">The resolver.</param>
        /// <param name="asposeTemplate">The aspose template.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="documentLanguage">The document language.</param>
        private static ICollection MergeTemplate(IDataReferenceResolver resolver, Document asposeTemplate, char dataDelimiter, CultureInfo documentLanguage)
        {
            // A new CommentManager is made for each pass, so no state is carried between the
            // per-item passes and the final pass.
            CommentManager commentManager = new CommentManager(asposeTemplate, resolver, dataDelimiter);
            return commentManager.Resolve(documentLanguage);
        }

        /// <summary>
        /// Saves as PDF.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="file">The file.</param>
        /// <remarks>Deprecated. Pdf functionality is now part of generic SaveFinalDocument. #1463</remarks>
        [Obsolete("Use Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, CultureInfo documentLanguage, FileInfo finalReportDocument, DocumentFileFormat documentFileFormat, char dataDelimiter) instead", false)]
        internal static void SaveAsPdf(Document document, FileSystemInfo file)
        {
            // This only checks that the interop assembly was found when the engine was built; the
            // save itself uses the word-processing library.
            if (wordAssembly == null)
            {
                throw new DocumentGeneratorException(
                    string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.InteropNotFound));
            }

            document.Save(file.FullName, SaveFormat.Pdf);
        }

        /// <summary>
        /// Tries to load the Word interop assembly to determine whether the machine has
        /// interop installed or not.
        /// </summary>
        private static void InitializeInterop()
        {
            try
            {
                // Only a missing file is caught; any other load failure is passed up out of the
                // MergeEngine constructor.
                wordAssembly = Assembly.Load("Microsoft.Office.Interop.Word");
            }
            catch (FileNotFoundException)
            {
                // Missing interop is silently accepted.
            }
        }

        /// <summary>
        /// Merges the document with the data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document culture.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="documentFileFormat">The document file format.</param>
        /// <remarks>
        /// The merge process processes all template items into a single
        /// merge template which consists of sections. The section
        /// contains the content of the template item. The merge output
        /// is the resulting in single merge template which produces
        /// the final report as part of the data merge process before
        /// saving the result into the file as per the document file format.
        /// </remarks>
        public ICollection Merge(
            IDataReferenceResolver dataResolver,
            IReportTemplate documentTemplate,
            CultureInfo documentLanguage,
            Stream finalReportStream,
            char dataDelimiter,
            DocumentFileFormat documentFileFormat)
        {
            // Like the other stream overloads this one keeps each item's settings applied, but
            // lets the caller choose the output format.
            return Merge(dataResolver, documentTemplate, documentLanguage, finalReportStream, dataDelimiter, false, documentFileFormat);
        }

        /// <summary>
        /// Merges the document with the data resolver.
        /// </summary>
        /// <param name="dataResolver">The data resolver.</param>
        /// <param name="documentTemplate">The document template.</param>
        /// <param name="documentLanguage">The document culture.</param>
        /// <param name="finalReportStream">The final report stream.</param>
        /// <param name="dataDelimiter">The data delimiter.</param>
        /// <param name="useOriginalSetting">if set to <c>true</c> [use original setting].</param>
        /// <param name="documentFileFormat">The document file format.</param>
        /// <remarks>
        /// The merge process processes all template items into a single
        /// merge template which consists of sections. The section
        /// contains the content of the template item. The merge output
        /// is the resulting in single merge template which produces
        /// the final report as part of the data merge process before
        /// saving the result into the file as per the document file format.
        /// </remarks>
        public ICollection Merge(
            IDataReferenceResolver dataResolver,
            IReportTemplate documentTemplate,
            CultureInfo documentLanguage,
            Stream finalReportStream,
            char dataDelimiter,
            bool useOriginalSetting,
            DocumentFileFormat documentFileFormat)
        {
            if (dataResolver == null) throw new ArgumentNullException("dataResolver");
            if (documentTemplate == null) throw new ArgumentNullException("documentTemplate");
            if (documentLanguage == null) throw new ArgumentNullException("documentLanguage");
            if (finalReportStream == null) throw new ArgumentNullException("finalReportStream");

            // The format is resolved before merging here, so a request for Xml fails without doing
            // any merge work.
            SaveFormat saveFormat;
            switch (documentFileFormat)
            {
                case DocumentFileFormat.Html:
                    saveFormat = SaveFormat.Html;
                    break;
                case DocumentFileFormat.Pdf:
                    saveFormat = SaveFormat.Pdf;
                    break;
                case DocumentFileFormat.Word:
                    saveFormat = SaveFormat.Doc;
                    break;
                case DocumentFileFormat.Xml:
                    throw new NotImplementedException(NonLocalizedResources.ID0004 + "DocumentFileFormat.Xml");
                case DocumentFileFormat.Xps:
                    saveFormat = SaveFormat.Xps;
                    break;
                default:
                    saveFormat = SaveFormat.Doc;
                    break;
            }
            MergeOutput mergeOutput = MergeHelper(dataResolver, documentTemplate, documentLanguage, dataDelimiter, useOriginalSetting);
            // The document is written to the stream's current position without updating the table
            // layout first, and the stream is neither rewound nor closed.
            mergeOutput.Document.Save(finalReportStream, saveFormat);
            return mergeOutput.Errors;
        }

        ///<summary>
        ///This class saves the results of the Merge operation, and also
        ///maintains other relevant information such as document and errors.
        ///</summary>
        private class MergeOutput
        {
            private ICollection errors;
            private Document document;

            /// <summary>
            /// Initializes a new instance of the <see cref="MergeOutput"/> class.
            /// </summary>
            /// <param name="errors">The errors.</param>
            /// <param name="document">The document.</param>
            public MergeOutput(ICollection errors, Document document)
            {
                // Both values are always set by MergeHelper, so an exception here can only come
                // from a direct call that passes null.
                if (errors == null)
                {
                    throw new ArgumentNullException("errors");
                }
                if (document == null)
                {
                    throw new ArgumentNullException("document");
                }
                this.errors = errors;
                this.document = document;
            }

            ///<summary>Returns the errors collection</summary>
            public ICollection Errors
            {
                get
                {
                    return errors;
                }
            }

            ///<summary>Returns the document</summary>
            public Document Document
            {
                get
                {
                    return document;
                }
            }
        }
    }
}
