using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Class CalculationMVCable.
    /// </summary>
    public class CalculationMVCable : CalculationComponent
    {
        /// <summary>
        /// Constructor of CalculationMVCable.
        /// </summary>
        /// <param name="myElectricalComponent">The component to calculate.</param>
        public CalculationMVCable(NetMVCable myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
            
        }

        /// <summary>
        /// Gets or sets the fix cable sizing wishes.
        /// </summary>
        /// <value>The fix cable sizing wishes.</value>
        public MVCableSizingWishes SizingWishes
        {
            get
            {
                // Returns null when the base wishes are of another type.
                return base.SizingWishes as MVCableSizingWishes;
            }
            set
            {
                base.SizingWishes = value;
            }
        }

        /// <summary>
        /// Method which allows to determine if a component needs a calculation or not.
        /// </summary>
        /// <returns>True is the component has to be sized, false if it has not.</returns>
        public override bool CheckBeforeSizing()
        {
            return base.CheckBeforeSizing();
}

        ///<summary>
	    /// Create a sizing wishes of the component and the sizing controller to satisfy sizing wishes.
	    /// </summary>
        public bool CreateSizingWishes(DistributedConstantConductorCore conductorCore, double designCurrent, double designVoltage, double ik3Max, MVCableLiveConductorType liveConductorType)
        {
            // Always returns true; no argument is validated here.
            bool isOk = true;

            this.SizingWishes = new MVCableSizingWishes();
            SizingWishes.ConductorCore = conductorCore;
            SizingWishes.DesignCurrent = designCurrent;
            SizingWishes.DesignVoltage = designVoltage;
            SizingWishes.Ik3Max = ik3Max;
            SizingWishes.LiveConductorType = liveConductorType;
                
            return isOk;            
        }

        /// <summary>
        /// Menage the sizing of a given CalculationMVCable.
        /// </summary>
        protected override void FindSolutionList()
        {
            // Unlike the drive, this does not check whether SizingWishes is null before sizing.
            if (SolutionRequired && !IsFixedSizing)
            {
                MVCableSizingController theCalculationSizingController = ElectricalEquipmentSizingFactory.Instance.CreateMVCableSizingController();
                theCalculationSizingController.FunctionalBlockName = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                theCalculationSizingController.ComponentName = this.DesignElectricalNetworkComponent.Name.Value;
                // Tracking is passed to the controller before Size is called so that the sizing
                // run can be recorded.
                theCalculationSizingController.SizingTracking = this.SizingTracking;
                // The controller is stored before sizing so it stays available even if Size fails.
                this.SizingController = theCalculationSizingController;
                DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value = theCalculationSizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value, this.DesignElectricalNetworkComponent.Name.Value, IsFixedSizing);
            }
        }

        /// <summary>
        /// Check if the given MVCableSolution accepts the sizing wish value.
        /// </summary>
        /// <returns>The is fixed solution is a consistent choice.</returns>
        public override bool CheckFixedSolution()
        {
            bool result = true;

            // If the current solution is not an MVCableSolution, every check is skipped and the
            // method returns true.
            MVCableSolution theSolution = ComponentSizingResult.CurrentSolution as MVCableSolution;
            MVCable theComponent = (MVCable)DesignElectricalNetworkComponent.ElectricalComponent;

            if ((theSolution != null) && (theComponent != null))
            {
                // The rated voltage must be strictly greater than the design voltage. Equal values
                // fail, for example 20000 rated against 20000 design.
                if (theSolution.RatedVoltage <= SizingWishes.DesignVoltage)
                {
                    AddSizingMessageWithComponentName("CRTL.CheckMVCableSolution.Error.VoltageNotSupported", new JaldeMex.CustomerSoftware.Kernel.Notifying.INotifyingParameter[] { ElectricalPropertyBuilder.Build(this.SizingWishes.DesignVoltage, Power10Ratio.MINUS_THREE, MksaUnit.Volt) });
                    result = false;
                }

                // Icc may equal Ik3Max and still pass, unlike the strict voltage and current
                // tests.
                if (theSolution.IccMax < SizingWishes.Ik3Max)
                {
                    AddSizingMessageWithComponentName("CRTL.CheckMVCableSolution.Error.MVCableNotFoundForIk3Max", new JaldeMex.CustomerSoftware.Kernel.Notifying.INotifyingParameter[] { ElectricalPropertyBuilder.Build(this.SizingWishes.Ik3Max, Power10Ratio.MINUS_THREE, MksaUnit.Ampere) });
                    result = false;
                }

                // The rated current must also be strictly greater than the design current. All
                // three checks run, so several messages can be added.
                if (theSolution.RatedCurrent <= SizingWishes.DesignCurrent)
                {
                    AddSizingMessageWithComponentName("CRTL.CheckMVCableSolution.Error.MVCableNotFoundForDesignCurrent", new JaldeMex.CustomerSoftware.Kernel.Notifying.INotifyingParameter[] { ElectricalPropertyBuilder.Build(this.SizingWishes.DesignCurrent, Power10Ratio.MINUS_THREE, MksaUnit.Ampere) });
                    result = false;
                }
            }
            return result;
        }
    }
}
