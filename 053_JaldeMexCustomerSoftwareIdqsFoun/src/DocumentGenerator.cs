using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Aspose.Words;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Generator of document which merge data from a IDataResolverReference into a IReportTemplate to generate an output document.
    /// </summary>
    [SuppressMessage("Microsoft.Naming","CA1724:TypeNamesShouldNotMatchNamespaces", Justification="This is a desing choice.")]
    public class DocumentGenerator: IDocumentGenerator
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="documentLanguage"></param>
        public DocumentGenerator( System.Globalization.CultureInfo documentLanguage)
        {
            if(documentLanguage == null)

                throw new ArgumentNullException("documentLanguage");



            this.documentLanguage = documentLanguage;
            mergeEngine = new MergeEngine();
        }

        /// <summary>
        /// Constructor using an external IMergeEngine implmentation.
        /// </summary>
        /// <param name="documentLanguage">The language of the generated document.</param>
        /// <param name="mergeEngine">Implementation of IMergeEngine.</param>
        public DocumentGenerator(System.Globalization.CultureInfo documentLanguage,IMergeEngine mergeEngine,char dataDelimiter)
        {
             if(documentLanguage == null)

                throw new ArgumentNullException("documentLanguage");


              if(mergeEngine == null)

                throw new ArgumentNullException("mergeEngine");



            this.documentLanguage = documentLanguage;
            this.mergeEngine = mergeEngine;
            this.dataDelimiter = dataDelimiter;
        }
        #endregion


        #region IDocumentGenerator Members
        /// <summary>
        /// <seealso cref="IDocumentGenerator.Merge"/>
        /// </summary>
        public System.Collections.ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate,FileInfo reportDocument, DocumentFileFormat documentFileFormat)
        {
            if(dataResolver == null)

                throw new ArgumentNullException("dataResolver");


            if(documentTemplate == null)

                throw new ArgumentNullException("documentTemplate");


            if(reportDocument == null)

                throw new ArgumentNullException("reportDocument");


            // Passes the DataDelimiter property, so a change made after construction applies to
            // later merges.
            return mergeEngine.Merge(dataResolver, documentTemplate,documentLanguage,reportDocument, documentFileFormat,DataDelimiter);

        }

        /// <summary>
        /// <seealso cref="IDocumentGenerator.Merge"/>
        /// </summary>
        public System.Collections.ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, Stream reportStream,bool useOriginalSetting)
        {
            if(dataResolver == null)

                throw new ArgumentNullException("dataResolver");


            if(documentTemplate == null)

                throw new ArgumentNullException("documentTemplate");


            if(reportStream == null)

                throw new ArgumentNullException("reportStream");



          return mergeEngine.Merge(dataResolver, documentTemplate,documentLanguage,reportStream, DataDelimiter,useOriginalSetting);
        }

        /// <summary>
        /// <seealso cref="IDocumentGenerator.Merge"/>
        /// </summary>
        public System.Collections.ICollection Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, Stream reportStream, DocumentFileFormat documentFileFormat)
        {
            if(dataResolver == null)

                throw new ArgumentNullException("dataResolver");


            if(documentTemplate == null)

                throw new ArgumentNullException("documentTemplate");


            if(reportStream == null)

                throw new ArgumentNullException("reportStream");



          return mergeEngine.Merge(dataResolver, documentTemplate,documentLanguage,reportStream, DataDelimiter,documentFileFormat);
        }

        /// <summary>
        /// <seealso cref="IDocumentGenerator.SaveAsPdf"/>
        /// </summary>/
        [System.Obsolete("Use Merge(IDataReferenceResolver dataResolver, IReportTemplate documentTemplate, FileInfo reportDocument, DocumentFileFormat documentFileFormat) instead")]
        [SuppressMessage("Microsoft.Design","CA1011:ConsiderPassingBaseTypesAsParameters",Justification="The design imposes a FileInfo as parameter of this method. You can't put a FileSystemInfo as indicated otherwise the client could enter a directory which is not managed by the method.")]
        static public void SaveAsPdf(FileInfo input, FileInfo output)
        {
            if(input == null)

                throw new ArgumentNullException("input");


            if(output == null)

                throw new ArgumentNullException("output");


            // This check covers a missing input file, yet the message and parameter name given
            // refer to output.
            if(!input.Exists)

                throw new ArgumentException(String.Format(System.Globalization.CultureInfo.InvariantCulture,NonLocalizedResources.FileAlreadyExists, output.FullName),"output");


            Document doc = new Document(input.FullName);

            MergeEngine.SaveAsPdf(doc,output);
        }
        #endregion

        #region IDocumentGenerator Properties

        /// <summary>
        /// <seealso cref="IMergeEngine.DocumentLanguage"/>
        /// </summary>
        public System.Globalization.CultureInfo DocumentLanguage
        {
            get { return documentLanguage; }
            // Setting this to null is not checked here, unlike in the constructors.
            set { documentLanguage = value; }
        }

        public char DataDelimiter
        {
            get { return dataDelimiter; }
            set { dataDelimiter = value; }
        }
        #endregion

        #region Attribute
        private System.Globalization.CultureInfo documentLanguage;
        private IMergeEngine mergeEngine;
        private char dataDelimiter; 
        #endregion
    }
}
