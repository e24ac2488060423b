using System;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using Aspose.Words;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Represents an abstract template for MS Word reports
    /// </summary>
    public class CustomReportElement : AbstractReportElement, ICustomReportElement
    {
        #region Events
        public static event EventHandler AttributeChanged;
        #endregion


        #region Constructor

        public CustomReportElement(IMutableGlobalObject<string> name)
            : base(name)
        {
            // Built from a name alone, this element has no page settings until a template is
            // loaded.
            DocumentSettings = null;
        }

        public CustomReportElement(IMutableGlobalObject<string> name, IMutableGlobalObject<FileInfo> mutableGlobalFileInfo)
            : base(name,mutableGlobalFileInfo)
        {
            // Reads the same orientation and margins as ReportElement, but no background image is
            // taken from the template.
            if (mutableGlobalFileInfo.Default != null)
            {
                Document doc = new Document(mutableGlobalFileInfo.Default.ToString());

                if (doc.Sections.Count > 0)
                {
                    Section sec = doc.Sections[0];
                 
                    this.DocumentSettings = new DocumentSettings();
                 
                    switch(sec.PageSetup.Orientation)
                    {
                        case Orientation.Landscape:
                            this.DocumentSettings.PageOrientation = PageOrientation.Landscape;
                            break;
                        case Orientation.Portrait:
                            this.DocumentSettings.PageOrientation = PageOrientation.Portrait;
                            break;
                        default:
                            this.DocumentSettings.PageOrientation = PageOrientation.Portrait;
                            break;
                    }
                 
                    this.DocumentSettings.PageMargins = new PageMargins();
                    this.DocumentSettings.PageMargins.Bottom = sec.PageSetup.BottomMargin;
                    this.DocumentSettings.PageMargins.Left = sec.PageSetup.LeftMargin;
                    this.DocumentSettings.PageMargins.Right = sec.PageSetup.RightMargin;
                    this.DocumentSettings.PageMargins.Top = sec.PageSetup.TopMargin;
                               }
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Casts the stored template to its mutable form; this fails when wordModel is null or not
        /// mutable.
        /// </summary>
        public void AddWordTemplate(System.Globalization.CultureInfo culture, System.IO.FileInfo fileInfo)
        {
            IMutableGlobalObject<FileInfo> globalObject = (IMutableGlobalObject<FileInfo>)this.WordTemplate;
            globalObject.Add(culture, fileInfo);

        }


        /// <summary>
        /// Removes the template for one culture; other cultures keep theirs.
        /// </summary>
        public void RemoveWordTemplate(System.Globalization.CultureInfo culture)
        {
            IMutableGlobalObject<FileInfo> globalObject = (IMutableGlobalObject<FileInfo>)this.WordTemplate;
            globalObject.Remove(culture);

        }

        #endregion
        #region Properties
        /// <summary>
        /// Get the name
        /// </summary>
        public new IMutableGlobalObject<string> Name
        {
            get
            { return (IMutableGlobalObject<string>)objectName; }
            set
            {
                objectName = value;
            }
        }
        
        /// <summary>
        /// The setter replaces the whole template set, and page settings read at construction are
        /// not refreshed.
        /// </summary>
        public new IMutableGlobalObject<FileInfo> WordTemplate
        {
            get
            {
               return (IMutableGlobalObject<FileInfo>)wordModel;

            }
            set 
            {
                wordModel = value;
            }

        }
        #endregion

    }

}
