using System;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Report element base class
    /// </summary>
    public abstract class AbstractReportElement : DocumentGeneratorObject
    {
        #region Attributes
        /// <summary>
        /// Report file
        /// </summary>
        internal IGlobalObject<FileInfo> wordModel;
        #endregion


        #region Constructors
        protected AbstractReportElement(IGlobalObject<string> name)
            : base(name)
        {
        }


        protected AbstractReportElement(string id, IGlobalObject<string> name)
            : base(id, name)
        {
        }


        /// <summary>
        /// Requires a template set; the other constructors leave wordModel null, so WordTemplate
        /// can return null.
        /// </summary>
        protected AbstractReportElement(IGlobalObject<string> name, IGlobalObject<FileInfo> globalFileInfo)
            : base(name)
        {
            if (globalFileInfo == null)

                throw new ArgumentNullException("globalFileInfo");



            wordModel = globalFileInfo;
        }
        #endregion

        #region Methods


        /// <summary>
        /// Builds an editable copy carrying the default template file and every localized name,
        /// with the current culture as the default name.
        /// </summary>
        public ICustomReportElement CreateCustomReportElement()
        {
            // With no default template, an empty file name in the current directory is used so the
            // copy can still be built.
            IMutableGlobalObject<FileInfo> mutableGlobalFileInfo =  new MutableGlobalFileInfo(WordTemplate != null && WordTemplate.Default != null? WordTemplate.Default.Name: "", new DirectoryInfo(WordTemplate != null && WordTemplate.Default != null ? WordTemplate.Default.DirectoryName : ".")); 
                GlobalObject<string> mutableName = new GlobalObject<string>(System.Globalization.CultureInfo.CurrentCulture, Name.Default);

            // The current culture already holds Name.Default, so it is skipped to avoid adding
            // that culture twice.
            foreach (var item in Name.AvailableCultures)
            {
                if(item.LCID != System.Globalization.CultureInfo.CurrentCulture.LCID)
                    mutableName.Add(item, Name[item]);
            }
            ICustomReportElement customReportElement= new CustomReportElement((IMutableGlobalObject<string>)mutableName, mutableGlobalFileInfo); 
            
            return customReportElement;
        }

        public IGlobalObject<FileInfo> WordTemplate
        {
            get
            {
                return wordModel;
            }

        }


        #endregion
    }
}
