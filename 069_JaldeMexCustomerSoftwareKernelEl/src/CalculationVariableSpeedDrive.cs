using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation model for variable speed drive
    /// </summary>
    public class CalculationVariableSpeedDrive : CalculationComponent
    {
        /// <summary>
        /// Gets or sets the sizing controller of a variable speed drive.
        /// </summary>
        /// <value>The sizing controller of a variable speed drive.</value>     
        public VariableSpeedDriveSizingController SizingController
        {
            // Returns null when the base controller is not a VariableSpeedDriveSizingController,
            // so callers must check for null.
            get
            {
                return base.SizingController as VariableSpeedDriveSizingController;
            }
            set
            {
                base.SizingController = value;
            }
        }

        /// <summary>
        /// Gets or sets the variable speed drive sizing wishes.
        /// </summary>
        /// <value>The variable speed drive sizing wishes.</value>
        public VariableSpeedDriveSizingWishes SizingWishes
        {
            // Returns null when the base wishes are not VariableSpeedDriveSizingWishes;
            // FindSolutionList relies on this null to skip sizing.
            get { return base.SizingWishes as VariableSpeedDriveSizingWishes; }
            set { base.SizingWishes = value; }
        }

        /// <summary>
        /// Constructor of Calculation Variable Speed Drive.
        /// </summary>
        public CalculationVariableSpeedDrive(NetVariableSpeedDrive myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames) :
            base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        /// <summary>
        /// Does the sizing of the component
        /// </summary>
        protected override void FindSolutionList()
        {
            // Sizing runs only when a solution is required, the component is not fixed, and
            // CreateSizingWishes has already stored wishes.
            if ((SolutionRequired && !IsFixedSizing) && SizingWishes != null)
            {
                // A new controller is created on every run, so results from an earlier controller
                // are replaced.
                SizingController = ElectricalEquipmentSizingFactory.Instance.CreateVariableSpeedDriveSizingController();
                SizingController.FunctionalBlockName = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                SizingController.ComponentName = this.DesignElectricalNetworkComponent.Name.Value;
                // The value returned by Size is stored as the displayed cached-solution flag for
                // this component.
                this.DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value = SizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value, this.DesignElectricalNetworkComponent.Name.Value, IsFixedSizing);
            }
        }

        /// <summary>
        /// Stands for the creation of sizing wishes.
        /// </summary>
        public bool CreateSizingWishes(CalculationComponent upstreamProtection)
        {
            bool result = true;
            // Each link in the chain is checked so that the code below can dereference
            // CurrentSolution without a null check.
            if ((upstreamProtection == null) || (upstreamProtection.ComponentSizingResult == null) || (upstreamProtection.ComponentSizingResult.CurrentSolution == null))
            {
                AddSizingMessageWithComponentName("CRTL.CheckcomponentProtection.Error.NotProtected");
                result = false;
            }

            // When the upstream protection is missing, no wishes are created and the previous
            // SizingWishes value is kept.
            if (result)
            {              
                SizingWishes = new VariableSpeedDriveSizingWishes();                                
                IHasMotorStarterSizingResultGroup currentSolution = null;
                
                // For a new (not set yet) or automatic solution, the motor starter results live on the sizing
                // controller; otherwise the calculation component itself is expected to carry
                // them.
                if ((upstreamProtection.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.NotSet) || (upstreamProtection.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Automatic)) 
                {
                    currentSolution = upstreamProtection.SizingController as IHasMotorStarterSizingResultGroup;                                        
                }
                else 
                {
                    currentSolution = upstreamProtection as IHasMotorStarterSizingResultGroup;                                      
                }

                // If neither source exposes a result group, Ik3Max is left at its default and the
                // check below reports the error.
                if (currentSolution != null && currentSolution.MotorStarterSizingResultGroup != null)
                {
                    SizingWishes.UpstreamProtectionMotorStarterSizingResult = currentSolution.MotorStarterSizingResultGroup;
                    SizingWishes.Ik3Max = FindMaxIkCurrent(this);
                }

                // An empty motor starter list is treated the same as having no result at all,
                // which is why the test uses Count <= 0.
                if ((SizingWishes.UpstreamProtectionMotorStarterSizingResult == null) || (SizingWishes.UpstreamProtectionMotorStarterSizingResult.SizingMotorStarterDataList.Count <= 0))
                {
                    AddSizingMessageWithComponentName("Sizing.VariableSpeedDrive.Error.NoMotorstarterSelectedWithUpstreamCircuitBreaker");
                    result = false;
                }
            }
            return result;
        }
    }
}
