namespace JaldeMex.CustomerSoftware.Kernel.Controller.ChoiceElecricalComponentUseCases
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// This use case changes an electrical property of low voltage network feeder.
    /// </summary>
    public class UseCaseChoiceLVNetworkFeeder :
        UseCaseChoiceElectricalComponent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseChoiceLVNetworkFeeder"/> class.
        /// </summary>
        /// <param name="theParentController">the kernel controller who own this usecase.</param>
        public UseCaseChoiceLVNetworkFeeder(KernelController theParentController)
            : base(theParentController)
        {
        }

        #region CheckAllNeededLaunchParameterForController treatment

        /// <summary>
        /// Check the type of component.
        /// </summary>
        /// <param name="theComponent">the component checked.</param>
        /// <returns>true if the component type is validated.</returns>
        protected override bool CheckComponentType(
            IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(
                theComponent,
                typeof(LVNetworkFeeder));
        }
        #endregion

        /// <summary>
        /// Method to change the electric property of the component.
        /// </summary>
        /// <param name="launchParameters">the list of parameters to execute the method.</param>
        /// <returns>boolean which indicates the success of the method.</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The as cast yields null for another type, and the Id access then throws;
            // CheckComponentType is meant to ensure the type first.
            LVNetworkFeeder electricalComponent = launchParameters[0] as LVNetworkFeeder;
            NetLvNetworkFeeder netLvNetworkFeeder =
                this.ParentController.CurrentProject.CurrentElectricalNetwork.
                GetElectricalNetworkComponentWithElectricalComponent(electricalComponent.Id) as NetLvNetworkFeeder;

            // The lookup may return null if the network holds no matching feeder, which the next
            // method does not guard against.
            return this.UseCaseTreatment(netLvNetworkFeeder);
        }

        #region specific usecase operations declaration

        /// <summary>
        /// Method to change the electric property of the component.
        /// </summary>
        /// <param name="theNetLvNetworkFeeder">the electrical component on which the electrical property is changed.</param>
        /// <returns>boolean which indicates the success of the method.</returns>
        protected virtual bool UseCaseTreatment(NetLvNetworkFeeder theNetLvNetworkFeeder)
        {
            // Returns false when the demand exceeds what the feeder can supply, and true
            // otherwise.
            bool result = true;

            SizingMessage message = null;

            // The context is the owning functional block id, so filters are kept per block rather
            // than per feeder.
            IComparable[] context = { theNetLvNetworkFeeder.OwnerFunctionalBlock.Id.ToString() };

            // Demand includes the Ku factor; equal demand and source currents do not raise the
            // warning.
            if (theNetLvNetworkFeeder.CurrentMaxDemandWithKu > theNetLvNetworkFeeder.CurrentMaxSource)
            {
                result = false;
                message = new SizingMessage(
                    theNetLvNetworkFeeder.Id,
                    Guid.Empty,
                    "SRPController.UseCaseChoiceLVNetworkFeeder.Warning.CurrentToLow",
                    this.ParentController.MessagesLocalizer,
                    ElectricalPropertyBuilder.Build(
                        theNetLvNetworkFeeder.CurrentMaxSource, 
                        Power10Ratio.One, 
                        theNetLvNetworkFeeder.ElectricalComponent.Ir.MksaUnit),
                    ElectricalPropertyBuilder.Build(
                        theNetLvNetworkFeeder.Name,
                        Power10Ratio.One,
                        MksaUnit.None),
                    ElectricalPropertyBuilder.Build(
                        Math.Round(theNetLvNetworkFeeder.CurrentMaxDemandWithKu),
                        Power10Ratio.One,
                        theNetLvNetworkFeeder.ElectricalComponent.Ir.MksaUnit));
            }

            // Once the demand fits again, the filter for this block is removed so a later shortage
            // is reported anew.
            if (message == null)
            {
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceLVNetworkFeeder.Warning.CurrentToLow", context);
            }
            else
            {
                message.SetContext(context);
                // The message is sent before the filter is added, so the first occurrence is shown
                // and later repeats in the same context are filtered.
                SendUseCaseMessage(message);
                // the message is filtered globally
                MessagesNotifier.Instance.MessageFiltering.AddFilter(message.Identifier, message.GetContext());
                // The warning is also kept in the sizing result so it stays visible with the
                // feeder's messages.
                theNetLvNetworkFeeder.SizingResult.SizingMessageCollection.Add(message);
            }

            return result;
        }
        #endregion
    }
}
