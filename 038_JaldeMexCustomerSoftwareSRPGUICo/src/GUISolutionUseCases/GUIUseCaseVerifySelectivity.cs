using JaldeMex.CustomerSoftware.Kernel.Controller;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUISolutionUseCases
{
    /// <summary>
    /// Checks the selectivity of the protections, then of the residual-current devices, of the
    /// calculated network; the kernel reports each couple that is not selective as a warning on
    /// its downstream component.
    /// </summary>
    public class GUIUseCaseVerifySelectivity : GUIUseCase
    {
        public GUIUseCaseVerifySelectivity(GUIController theParentController)
            : base(theParentController)
        {
        }

        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            KernelController kernelController = this.ParentController.KernelController;
            bool selective = ((UseCaseVerifySelectivity)kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseVerifySelectivity)).LaunchUseCase();
            return ((UseCaseVerifyRcdSelectivity)kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseVerifyRcdSelectivity)).LaunchUseCase() && selective;
        }

        /// <summary>
        /// Checks the selectivity of the calculated network.
        /// </summary>
        /// <returns>false when the network has not been calculated.</returns>
        public bool VerifySelectivity()
        {
            return this.LaunchUseCase(this.CheckPreConditions, this.UseCaseTreatment, null);
        }
    }
}
