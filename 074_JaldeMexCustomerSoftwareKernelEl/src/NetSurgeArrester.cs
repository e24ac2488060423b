namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

    /// <summary>
    /// Represent a NetSurgeArrester
    /// surge arrester all poles are connected together
    /// </summary>
    [Serializable]
    public class NetSurgeArrester : ElectricalNetworkComponent, ISizingResultManagedByController, IHasResult
    {
        /// <summary>
        /// Only the terminal id is kept; Input looks the terminal up in AllTerminals on each read.
        /// </summary>
        private Guid inputId;

        #region Constructor

        public NetSurgeArrester(SurgeArrester electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetSurgeArrester)
        {
            inputId = CreateTerminal(TerminalType.Input).Id;
        }

        public Terminal Input
        {
            get
            {
                return AllTerminals[inputId];
            }
        }

        #endregion Constructor

        #region Polarity

        protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            List<Terminal> lstResult = new List<Terminal>();

            if (this.ElectricalComponent != null)
            {
                // The polarity string must match a PolarityEnumeration name, or Enum.Parse throws
                // ArgumentException.
                PolarityEnumeration ownerFuncBlckPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value);
                foreach (Terminal terminal in AllTerminals.Values)
                {
                    // Only input terminals whose polarity differs are changed and returned, so
                    // propagation stops once every input already agrees.
                    if ((terminal.Type == TerminalType.Input) && (terminal.Polarity != ownerFuncBlckPolarity))
                    {
                        terminal.Polarity = ownerFuncBlckPolarity;
                        lstResult.Add(terminal);
                    }
                }
            }

            return lstResult;
        }
        #endregion


        #region Property
        /// <summary>
        /// The current solution.
        /// </summary>
        public new SurgeArresterSolution CurrentSolution
        {
            get { return (SurgeArresterSolution)base.CurrentSolution; }
            set { base.CurrentSolution = value; }
        }

        public new SurgeArrester ElectricalComponent
        {
            get { return base.ElectricalComponent as SurgeArrester; }
            set { base.ElectricalComponent = value; }
        }


        #endregion Property

        /// <summary>
        /// Create a display result.
        /// </summary>
        /// <returns>Returns a newly create surge arrester display result</returns>
        protected override DisplayResult CreateDisplayResult()
        {
            SurgeArresterDisplayResult result = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.DisplayResultFactory.Instance.CreateSurgeArresterDisplayResult();
            // Manual and alternate choice are turned on so a user can pick a device other than the
            // sized one.
            result.IsManualOrAlternateChoiceManaged = true;
            result.IsManualChoiceEnabled = true;
            return result;
        }

        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetSurgeArrester(this, exploitationModeId);
        }

        /// <summary>
        /// This method returns a Boolean value which indicates whether the Surge Arrester is connected to the primary Busbar
        /// </summary>
        public bool IsConnectedToPrimaryBusbar()
        {
            bool isConnectedToPrimeBusbar = false;
            // Returns false when the block's first input is unconnected or fed by something other
            // than a Distribution.
            if (this.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection != null)
            {
                Distribution distribution = this.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput as Distribution;
                if (distribution != null)
                {
                    isConnectedToPrimeBusbar = distribution.IsPrimaryBusbar();
                }
            }
            return isConnectedToPrimeBusbar;
        }

        /// <summary>
        /// This method will set the Surgearrester wishes
        /// </summary>
        /// <returns>The surge arrester sizing wishes</returns>
        public SurgeArresterSizingWishes InitWishes()
        {
            SurgeArresterSizingWishes spdSizingWishes = new SurgeArresterSizingWishes();
            SurgeArresterImaxReader reader = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateSurgeArresterImaxReader();
            ElectricalDistribution spdDistribution = this.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;
            FunctionalBlock spdBlock = this.OwnerFunctionalBlock;
            if (spdBlock != null)
            {
                // The arrester's own block decides, and the type is matched by class name only.
                if (spdBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ElectricalComponent.GetType().Name == "FuseCombinationUnit")
                {
                    spdSizingWishes.IsFuseCombinationUnit = true;
                }
                else
                {
                    spdSizingWishes.IsFuseCombinationUnit = false;
                }
            }
            // The distribution's risk category is set first because setImax switches on it.
            spdSizingWishes.RiskCategory = spdDistribution.RiskCategoryAsEnum;
            if (this.IsConnectedToPrimaryBusbar())
            {
                // With lightning protection, the level of protection is divided by 1000, e.g.
                // 25000 gives an Imax of 25, which maps to Type1 below.
                if (spdDistribution.LightingProtectionIsEnabled.Value)
                {
                    spdSizingWishes.RiskCategory = RiskCategoryEnumeration.On;
                    spdSizingWishes.Imax = spdDistribution.LevelOfProtection.Value / 1000;
                }
                else
                {
                    setImax(spdSizingWishes, spdDistribution);
                }
                // The type is chosen after Imax is set, because the choice depends on it.
                spdSizingWishes.TypeOrClass = this.SetTypeOrClassBasedOnImax(spdSizingWishes.Imax);
            }
            else
            {
                // A device not on the primary busbar is always Class3, with Imax read from the
                // table for the distribution's risk category.
                spdSizingWishes.TypeOrClass = SurgeArresterType.Class3;
                spdSizingWishes.Imax = reader.ReadImaxValue(spdDistribution.RiskCategoryAsEnum, false);
                spdSizingWishes.RiskCategory = RiskCategoryEnumeration.On;
            }
            return spdSizingWishes;
        }

        /// <summary>
        /// Imax is rounded to the nearest whole number first, so 12.4 counts as 12. 12, 25 and 35
        /// give Type1, 8 gives Class3, and any other value gives Type2.
        /// </summary>
        private SurgeArresterType SetTypeOrClassBasedOnImax(double Imax)
        {
            SurgeArresterType typeOrClass = SurgeArresterType.None;
            switch (Convert.ToInt32(Imax))
            {
                case 12:
                    {
                        typeOrClass = SurgeArresterType.Type1;
                        break;
                    }
                case 25:
                    {
                        typeOrClass = SurgeArresterType.Type1;
                        break;
                    }
                case 35:
                    {
                        typeOrClass = SurgeArresterType.Type1;
                        break;
                    }
                case 8:
                    {
                        typeOrClass = SurgeArresterType.Class3;
                        break;
                    }
                default:
                    {
                        typeOrClass = SurgeArresterType.Type2;
                        break;
                    }
            }
            return typeOrClass;
        }

        /// <summary>
        /// This method checks for Imax
        /// </summary>
        static void setImax(SurgeArresterSizingWishes spdSizingWishes, ElectricalDistribution distributionItem)
        {
            double intLevelOfProtection = 0;
            switch (spdSizingWishes.RiskCategory)
            {
                case RiskCategoryEnumeration.Low:
                    if (Double.TryParse(distributionItem.LevelOfProtectionForLowRisk.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out intLevelOfProtection))
                    {
                        // The stored level is divided by 1000, the same scale as the lightning
                        // case, e.g. 40000 gives 40.
                        spdSizingWishes.Imax = intLevelOfProtection / 1000;
                    }
                    break;
                case RiskCategoryEnumeration.Medium:
                    if (Double.TryParse(distributionItem.LevelOfProtectionForMediumRisk.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out intLevelOfProtection))
                    {
                        spdSizingWishes.Imax = intLevelOfProtection / 1000;
                    }
                    break;
                case RiskCategoryEnumeration.High:
                    if (Double.TryParse(distributionItem.LevelOfProtectionForHighRisk.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out intLevelOfProtection))
                    {
                        spdSizingWishes.Imax = intLevelOfProtection / 1000;
                    }
                    break;
                case RiskCategoryEnumeration.Maximum:
                    if (Double.TryParse(distributionItem.LevelOfProtectionForMaximumRisk.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out intLevelOfProtection))
                    {
                        spdSizingWishes.Imax = intLevelOfProtection / 1000;
                    }
                    break;
            }
        }

        /// <summary>
        /// The surge arrester sizing result
        /// </summary>
        public new Kernel.ElectricalSolution.Solutions.SurgeArresterSizingResult SizingResult
        {
            get { return base.SizingResult as Kernel.ElectricalSolution.Solutions.SurgeArresterSizingResult; }
            set { base.SizingResult = value; }
        }

        /// <summary>
        /// This method creates a new sizing result for the surgearrester
        /// </summary>
        /// <returns>A new surge arrester sizing result</returns>
        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new Kernel.ElectricalSolution.Solutions.SurgeArresterSizingResult();
        }

        /// <summary>
        /// Clear the display result
        /// </summary>
        protected override void ClearDisplayResult()
        {
            base.ClearDisplayResult();
        }

        /// <summary>
        /// This method updates selected device hardware design
        /// </summary>
        public override void UpdateSolutionWishes()
        {
            SurgeArresterSolution surgeArresterSolution = CurrentSolution;
            if (surgeArresterSolution != null)
            {
                // A new wishes object is built each time, so nothing from earlier wishes is kept.
                SolutionWishes = new SurgeArresterSolutionWishes();
                (SolutionWishes as SurgeArresterSolutionWishes).Designation = surgeArresterSolution.Designation;
                (SolutionWishes as SurgeArresterSolutionWishes).DisconnectorType = surgeArresterSolution.DisconnectorType.ToString();
                (SolutionWishes as SurgeArresterSolutionWishes).Imax = surgeArresterSolution.Imax;
                (SolutionWishes as SurgeArresterSolutionWishes).Isc = surgeArresterSolution.Isc;
                (SolutionWishes as SurgeArresterSolutionWishes).RangeName = surgeArresterSolution.RangeName;
                (SolutionWishes as SurgeArresterSolutionWishes).Polarity = surgeArresterSolution.Polarity.ToString();
                (SolutionWishes as SurgeArresterSolutionWishes).ReferenceNumber = surgeArresterSolution.ReferenceNumber;
                (SolutionWishes as SurgeArresterSolutionWishes).TypeOrClass = surgeArresterSolution.TypeOrClass.ToString();
                (SolutionWishes as SurgeArresterSolutionWishes).Voltage = surgeArresterSolution.Voltage;
            }
        }

        /// <summary>
        /// Calculate Ir : Rated Current (from the Table 1 : Low voltage surge protective devices: Selection and erection )
        /// </summary>
        public void CalculateIr()
        {
            // Ir is worked out from polarity, rated power Qr and rated voltage Vr and written back
            // onto the component, overwriting any earlier value.
            SurgeArrester surgeArrester = this.ElectricalComponent;
            surgeArrester.Ir.Value = BasicCalculations.CurrentFromSV(surgeArrester.PolarityAsEnum, surgeArrester.Qr.Value, surgeArrester.Vr.Value);
        }

        #region ISizingResultManagedByController Members

        public bool ISizingResultManagedByController
        {
            get { return true; }
        }

        #endregion
    }
}
