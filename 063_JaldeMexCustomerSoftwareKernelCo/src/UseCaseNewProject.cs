using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// The UseCase allows to create a new project.
    /// </summary>
    public class UseCaseNewProject : KernelUseCase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseNewProject"/> class.
        /// </summary>
        /// <param name="theParentController">The parent Kernel controller.</param>
        public UseCaseNewProject(KernelController theParentController) : base(theParentController) { }

        /// <summary>
        /// Does the UseCase processing. To implement in inherited class.
        /// </summary>
        /// <param name="launchParameters">The launch parameters.</param>
        /// <returns>
        /// The UseCase result
        /// </returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return this.UseCaseTreatment();
        }

        /// <summary>
        /// Does the treatment for UseCaseNewProject.
        /// </summary>
        /// <returns>The UseCase result</returns>
        protected virtual bool UseCaseTreatment()
        {
            // The result stays false when there is no parent controller or the new network has no
            // exploitation modes.
            bool bResult = false;

            if (ParentController != null)
            {
                if (ParentController.KernelClipboard != null)
                {
                    // Clear the clipboard
                    this.ParentController.KernelClipboard.Clear();
                }
                // The previous project's messages (its sizing warnings and errors) go with it.
                MessagesNotifier.Instance.ClearAll();

                // Recreate a project
                ParentController.CurrentProject = new KernelProject();

                // Create electrical network
                // (in UseCaseCreateElectricalNetwork, the first exploitation mode will be selected by default)
                ((UseCaseCreateElectricalNetwork)(this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateElectricalNetwork))).LaunchUseCase();

                // Each level is checked because the network use case may fail to create a network
                // or its modes.
                if ((ParentController.CurrentProject != null) && (ParentController.CurrentProject.CurrentElectricalNetwork != null)
                    && (ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary != null))
                {
                    // Initialize the ElectricalProperties of objects created above
                    foreach (ExploitationMode mode in ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.Values)
                    {
                        // Every mode gets its electrical properties initialised, not only the one
                        // selected by default.
                        ParentController.InitializeComponentElectricalPropertiesDelegate(mode);
                    }

                    bResult = true;
                }
             }
            // A false result can still leave a fresh, empty project in place, since the old one is
            // replaced before the checks.
            return bResult;
        }

        /// <summary>
        /// Does the UseCase processing to create a new project.
        /// </summary>
        /// <returns></returns>
        public bool LaunchUseCase()
        {
            return base.LaunchUseCase();
        }
    }
}
