using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation model for capacitor
    /// </summary>
    public class CalculationCapacitor : CalculationComponent
    {
        /// <summary>
        /// Constructor of Calculation Capacitor.
        /// </summary>
        public CalculationCapacitor(NetCapacitor myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        protected override void FindSolutionList()
        {
            if (this.SolutionRequired)
            {
                if (!this.IsFixedSizing && SizingWishes != null)
                {
                    this.SizingController = ElectricalEquipmentSizingFactory.Instance.CreateCapacitorSizingController();
                    this.SizingController.FunctionalBlockName = DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                    this.SizingController.ComponentName = DesignElectricalNetworkComponent.Name.Value;
                    this.DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value =
                        SizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id,
                                              this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value,
                                              this.DesignElectricalNetworkComponent.Name.Value,
                                              IsFixedSizing);
                }
            }
        }

        /// <summary>
        /// Method which allows to determine if a component needs a calculation or not.
        /// </summary>
        /// <returns>True is the component has to be sized, false if it has not.</returns>
        public override bool CheckBeforeSizing()
        {
            bool result = true;
            result = base.CheckBeforeSizing();

            // The capacitor-specific check runs only if the base checks pass.
            if (result)
            {
                Capacitor designComponent = this.DesignElectricalNetworkComponent.ElectricalComponent as Capacitor;

                // A zero reactive power to compensate with a connected input only raises a
                // diagnostic warning, and the result stays true. The casts assume the owner block
                // is a CapacitorBlock and the component is a Capacitor.
                if ((((CapacitorBlock)this.DesignElectricalNetworkComponent.OwnerFunctionalBlock).Input.ConnectedConnection != null) && (designComponent.TotalReactivePowerToCompensate.Value == 0))
                {
                    IMessageLocalizer messageLocalizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                    SizingMessage sizingMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Warning.CompensationNotNeeded", messageLocalizer, this.DesignElectricalNetworkComponent.Name, designComponent.CosPhiBeforeCompensation, designComponent.TargetCosPhi);
                    MessagesNotifier.Instance.Notify(MessageBehavior.Diagnostic, sizingMessage);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the calculation result of the component.
        /// </summary>
        public override bool CheckCalculation()
        {
            NetCapacitor myness = (this.DesignElectricalNetworkComponent as NetCapacitor);
            // Only the first message of the net component's result is copied into this component's
            // result.
            if (myness.SizingResult.SizingMessageCollection.Count != 0)
            {
                var sizingMessage =  myness.SizingResult.SizingMessageCollection[0];
                ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
            }

            // Success means the net component reported no messages at all, however many there are.
            return myness.SizingResult.SizingMessageCollection.Count == 0;
        }
    }
}
