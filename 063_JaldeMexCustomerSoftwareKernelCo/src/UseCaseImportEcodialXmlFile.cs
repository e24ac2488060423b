using System;
using System.IO;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Project;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// The UseCase allows to get an Xml file and import it in kernel datamodel.
    /// </summary>
    public class UseCaseImportEcodialXmlFile : KernelUseCase
    {
        ImportStatus _lastImportFileResut;
        private string errorDetail = "";
        private IImportResult importResult;

        /// <summary>
        /// Gets the import result.
        /// </summary>
        /// <value>
        /// The import result.
        /// </value>
        public IImportResult ImportResult
        {
            get
            {
                return importResult;
            }
        }

        /// <summary>
        /// Gets or sets the error detail.
        /// </summary>
        /// <value>
        /// The error detail.
        /// </value>
        public string ErrorDetail
        {
            get
            {
                return errorDetail;
            }
            set
            {
                errorDetail = value;
            }
        }

        /// <summary>
        /// Gets or sets the last import file result.
        /// </summary>
        /// <value>
        /// The last import file result.
        /// </value>
        public ImportStatus LastImportFileResut
        {
            get { return _lastImportFileResut; }
            set { _lastImportFileResut = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseImportEcodialXmlFile"/> class.
        /// </summary>
        /// <param name="theParentController">The parent Kernel controller.</param>
        public UseCaseImportEcodialXmlFile(KernelController theParentController) : base(theParentController) { }

        /// <summary>
        /// Does the UseCase processing. To implement in inherited class.
        /// </summary>
        /// <param name="launchParameters">The launch parameters (xml file path, eac file path, save resulting file, xml loader, regulation area).</param>
        /// <returns>
        /// The UseCase result
        /// </returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // Parameters are positional and cast without checks: a wrong order, type or count
            // throws here rather than failing the use case.
            return UseCaseTreatment((string)launchParameters[0], (string)launchParameters[1], (bool)launchParameters[2], (IXmlLoader)launchParameters[3], (string)launchParameters[4]);
        }

        /// <summary>
        /// Does the treatment for UseCaseLoadXml.
        /// </summary>
        /// <param name="xmlFilePath">The Xml file path.</param>
        /// <param name="eacFilePath">The eac file path.</param>
        /// <param name="saveResultingFile">if set to true save the resulting file.</param>
        /// <param name="xmlLoader">The XmlLoader.</param>
        /// <param name="regulationArea">The regulation area</param>
        /// <returns>
        /// The UseCase result
        /// </returns>
        protected virtual bool UseCaseTreatment(string xmlFilePath, string eacFilePath, bool saveResultingFile, IXmlLoader xmlLoader, string regulationArea)
        {
            bool bResult = true;

            if (xmlLoader != null)
            {
                // The loader fills the model held by the parent controller, so the project is
                // changed even when the import then reports an error.
                importResult = xmlLoader.LoadXml(xmlFilePath, this.ParentController, regulationArea);

                // Messages are only sent when there are some; an Error status with no messages
                // leaves the result true and still allows saving.
                if ((importResult != null) && (importResult.ResultMessages.Count > 0))
                {
                    SendUseCaseMessages(MessageBehavior.Default, importResult.ResultMessages.ToList());
                    if (importResult.ImportStatus == ImportStatus.Error) bResult = false;
                }

                // Saving happens only after a successful import, and only when the save use case
                // is registered; otherwise nothing is written and the result stays true.
                if (bResult && saveResultingFile)
                {
                    UseCaseSaveProject currentUseCaseSaveProject = (this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)) as UseCaseSaveProject;

                    if (currentUseCaseSaveProject != null)
                    {
                        FileInfo eacFile = new FileInfo(eacFilePath);
                        // FileMode.Create truncates an existing file, so a previous eac file is
                        // overwritten.
                        FileStream eacFileStream = eacFile.Open(FileMode.Create);

                        // The project is written first and the import result is appended after it
                        // on the same stream, so a reader must take them back in that order.
                        currentUseCaseSaveProject.LaunchUseCase(eacFileStream);

                        if (importResult != null)
                        {
                            BinSerializer.Save(importResult, eacFileStream);
                        }

                        // The stream is closed only on this path; an exception from the save or
                        // the serializer leaves it open.
                        eacFileStream.Close();
                    }
                }
            }
            else
                bResult = false;

            return bResult;
        }

        /// <summary>
        /// Does the UseCase processing to load the specified xml.
        /// </summary>
        /// <param name="xmlFilePath">The Xml file path</param>
        /// <param name="eacFilePath">The eac file path.</param>
        /// <param name="saveResultingFile">if set to true save the resulting file.</param>
        /// <param name="xmlLoader">The XmlLoader class.</param>
        /// <param name="regulationArea">The regulation area</param>
        public bool LaunchUseCase(string xmlFilePath, string eacFilePath, bool saveResultingFile, IXmlLoader xmlLoader, string regulationArea)
        {
            return base.LaunchUseCase(new Object[] { xmlFilePath, eacFilePath, saveResultingFile, xmlLoader, regulationArea });
        }
    }
}
