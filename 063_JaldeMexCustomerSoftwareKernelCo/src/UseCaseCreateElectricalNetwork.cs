namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

    /// <summary>
    /// This use case creates a new electrical network.
    /// </summary>
    public class UseCaseCreateElectricalNetwork : NetworkUseCase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseCreateElectricalNetwork"/> class.
        /// </summary>
        /// <param name="theParentController">the kernel controller who own this usecase.</param>
        public UseCaseCreateElectricalNetwork(KernelController theParentController)
            : base(theParentController)
        { 
        }

        /// <summary>
        /// Launch method of UseCaseCreateElectricalNetwork usecase.
        /// </summary>
        /// <param name="launchParameters">the launch parameters of the method.</param>
        /// <returns>boolean which indicates the success of the method.</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return this.UseCaseTreatment();
        }

        /// <summary>
        /// Launch method of UseCaseCreateElectricalNetwork usecase.
        /// </summary>
        /// <returns>boolean which indicates the success of the method.</returns>
        protected virtual bool UseCaseTreatment()
        {
            // The network is attached to the project before its properties are initialized, so the
            // delegate sees it as current.
            ElectricalNetwork electricalNetwork = ElectricalNetwork.CreateElectricalNetwork();
            this.ParentController.CurrentProject.CurrentElectricalNetwork = electricalNetwork;

            this.ParentController.InitializeComponentElectricalPropertiesDelegate(electricalNetwork.ElectricalDistributionSolutionItem);

            return true;
        }

        /// <summary>
        /// calls launch method of UseCaseCreateElectricalNetwork.
        /// </summary>
        /// <returns>boolean which indicates the success of the method.</returns>
        public bool LaunchUseCase()
        {
            // No launch parameters are needed; the empty array keeps the base launch signature.
            return base.LaunchUseCase(new object[0]);
        }
    }
}
