using JaldeMex.Kernel.ExportNeutralFile;
using JaldeMex.Kernel.ExportNeutralFile.Data;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases
{
    /// <summary>
    /// This use case export neutral file to neutral format.
    /// </summary>
    public class UseCaseExportNeutralFile : KernelUseCase
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseExportNeutralFile"/> class.
        /// </summary>
        /// <param name="theParentController">the kernel controller who own this usecase.</param>
        public UseCaseExportNeutralFile(KernelController theParentController)
            : base(theParentController)
        {
        }

        #endregion

        /// <summary>
        /// Method to launch the usecaseExportNeutralFile.
        /// </summary>
        /// <param name="launchParameters">the launch parameters of the method.</param>
        /// <returns>boolean which indicates the success of the method.</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {            
            // Expects a path string then a project; wrong types throw InvalidCastException here,
            // outside the catch below.
            return UseCaseTreatment((string)launchParameters[0], (ElectricalProject) launchParameters[1]);
        }

        /// <summary>
        /// Method to launch the usecaseExportNeutralFile.
        /// </summary>
        /// <param name="saveProjectPath">the file path where to export the network data.</param>
        /// <param name="project">the project to export.</param>
        /// <returns>boolean which indicates the success of the method.</returns>
        protected virtual bool UseCaseTreatment(string saveProjectPath, ElectricalProject project)
        {
            try
            {
                // The network and calculation controller come from the current project, while the
                // project argument is passed in separately.
                ExporterNeutralFile exporter = new ExporterNeutralFile(ParentController.CurrentProject.CurrentElectricalNetwork, project, ParentController.CurrentProject.NetworkCalculationController);
                exporter.Export(saveProjectPath);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// calls launch method of UseCaseExportNeutralFile.
        /// </summary>
        /// <param name="saveProjectPath">the file path where to export the network data.</param>
        /// <param name="project">the project to export.</param>
        /// <returns>boolean which indicates the success of the method.</returns>
        public bool LaunchUseCase(string saveProjectPath, ElectricalProject project)
        {
            return base.LaunchUseCase(new object[] { saveProjectPath, project });
        }
    }
}
