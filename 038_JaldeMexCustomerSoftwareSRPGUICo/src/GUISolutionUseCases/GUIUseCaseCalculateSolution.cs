using System;

using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUISolutionUseCases
{
    /// <summary>
    /// Calculates the current network through the kernel, then checks its selectivity. The screens
    /// hear through StartCalculationEvent when the calculation starts, with the components in the
    /// order the kernel calculates them, and when it ends, with its result; the sub views then
    /// show the new results and the view is enabled again.
    /// </summary>
    public class GUIUseCaseCalculateSolution : GUIUseCase
    {
        public GUIUseCaseCalculateSolution(GUIController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// A project must be open.
        /// </summary>
        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            return this.ParentController.KernelController.CurrentProject != null;
        }

        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            KernelProject project = this.ParentController.KernelController.CurrentProject;
            bool started = false;
            bool succeeded = false;
            // The kernel gives the project its calculation controller when the calculation starts.
            EventHandler<NetworkCalculationControllerEventArgs> calculationStarted = (sender, e) =>
            {
                started = true;
                this.ParentController.Publish<StartCalculationEvent, StartCalculationEventArgs>(new StartCalculationEventArgs { IsCalculating = true, CalculatedComponents = e.CalculatedComponents });
            };
            project.NetworkCalculationControllerChanged += calculationStarted;
            // The kernel keeps the listed messages across its use cases: the previous calculation's
            // sizing and selectivity messages (the types the kernel sends) make way for this one's.
            foreach (MessageType type in new[] { MessageType.Error, MessageType.Warning, MessageType.Selectivity, MessageType.Cascading })
            {
                MessagesNotifier.Instance.ClearSpecificType(type);
            }
            try
            {
                succeeded = ((UseCaseCalculateNetwork)this.ParentController.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();
                project.NetworkCalculationControllerChanged -= calculationStarted;
                succeeded = succeeded && ((GUIUseCaseVerifySelectivity)this.ParentController.GetUseCase(GuiUseCaseType.UseCaseVerifySelectivity)).VerifySelectivity();
            }
            finally
            {
                project.NetworkCalculationControllerChanged -= calculationStarted;
                // A calculation that its preconditions stopped never started: nothing ends.
                if (started)
                {
                    this.ParentController.Publish<StartCalculationEvent, StartCalculationEventArgs>(new StartCalculationEventArgs { IsCalculating = false, HasSucceed = succeeded });
                    this.ParentController.Publish<ForceSubViewRefreshEvent, ForceSubViewRefreshEventArgs>(new ForceSubViewRefreshEventArgs { SubViewId = "All" });
                }
                // The task selector disables the view while it asks for the calculation: it is given back here.
                this.ParentController.DisableView(false);
            }
            return succeeded;
        }

        /// <summary>
        /// Calculates the network and checks its selectivity.
        /// </summary>
        /// <returns>true when the calculation found a solution for the network.</returns>
        public bool Calculate()
        {
            return this.LaunchUseCase(this.CheckPreConditions, this.UseCaseTreatment, null);
        }
    }
}
