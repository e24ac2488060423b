using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    [Serializable]
    public class NetBts : Interconnection, ISizingResultManagedByController, IHasResult, INetBts, ICauseVoltageDrop, IIsInCoupling
    {
        private ICoupling parentCoupling;

        public NetBts(Bts electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetBts)
        {
        }

        public Bts ElectricalComponent
        {
            get
            {
                return base.ElectricalComponent as Bts;
            }
            set
            {
                base.ElectricalComponent = value;
            }
        }

        public BtsSolution CurrentSolution
        {
            get
            {
                // A hard cast: it throws if the base holds a solution of some other type, whereas
                // ElectricalComponent yields null in that case.
                return (BtsSolution)base.CurrentSolution;
            }
            set { base.CurrentSolution = value; }
        }

        protected override DisplayResult CreateDisplayResult()
        {
            DisplayResult result = DisplayResultFactory.Instance.CreateBtsDisplayResult();
            // For a direct link the result stays controller-managed but manual choice is turned
            // off, and every busbar-specific column is marked not applicable.
            if (this.IsDirectLink)
            {
                result.IsManualOrAlternateChoiceManaged = true;
                result.IsManualChoiceEnabled = false;

                // The factory result is cast defensively; if it is not a BtsDisplayResult only the
                // two choice flags are set.
                var btsDisplayResult = result as BtsDisplayResult;
                if (btsDisplayResult != null)
                {
                    btsDisplayResult.IncomeName.IsApplicable = false;
                    btsDisplayResult.OutcomeName.IsApplicable = false;
                    btsDisplayResult.Rating.IsApplicable = false;
                    btsDisplayResult.IpValue.IsApplicable = false;
                    btsDisplayResult.IkValue.IsApplicable = false;
                    btsDisplayResult.PeType.IsApplicable = false;
                    btsDisplayResult.Iz.IsApplicable = false;
                    btsDisplayResult.DeltaU.IsApplicable = false;
                    btsDisplayResult.Rating.IsApplicable = false;
                    btsDisplayResult.RangeName.IsApplicable = false;
                }
            }
            else
            {
                result.IsManualOrAlternateChoiceManaged = true;
                result.IsManualChoiceEnabled = true;
            }
            return result;
        }

        public bool IsDirectLink
        {
            get
            {
                // A direct link is recognised only by the component's change choice holding the
                // LINK name of WiringSystemChoice or None (the grid's Direct link); any other value counts as a sized busbar.
                if (this.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.LINK.ToString() || this.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.None.ToString())
                    return true;
                return false;
            }
        }

        #region ExploitationEquipment

        /// <summary>
        /// Each operating mode gets its own exploitation component, keyed by exploitationModeId.
        /// </summary>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetBtsLink(this, exploitationModeId);
        }
        #endregion 
        #region IExchangeCanvasEquipment 成员
        public bool ISizingResultManagedByController
        {
            get { return true; }
        }

        public BtsSolution BtsCurrentSolution
        {
            get
            {
                return this.CurrentSolution;
            }
        }

        public ElectricalNetworkComponent ElectricalNetworkComponent
        {
            get
            {
                return this;
            }
        }

        public Bts Bts
        {
            get
            {
                return ElectricalComponent;
            }
        }
        #endregion
        #region ICauseVoltageDrop 成员

        public VoltageDropValues CalculateVoltageDrop(System.Guid exploitationModeId, ImpedanceSet impedanceSet, params object[] voltageDropParameter)
        {
            // The impedance set must be a BtsImpedance; any other type makes this cast throw
            // InvalidCastException.
            BtsImpedance btsImpedance = (BtsImpedance)impedanceSet;
            NetBtsVoltageDropCalculator calculator = new NetBtsVoltageDropCalculator();
            // Initialize must come before CalculateAllVoltageDrop; a new calculator is built per
            // call, so no state carries over between operating modes.
            calculator.Initialize(this, exploitationModeId, btsImpedance, voltageDropParameter);
            return calculator.CalculateAllVoltageDrop();
        }

        #endregion
        #region 计算过程中需要的阻抗

        /// <summary>
        /// Per-length resistance times ElectricalComponent.Length gives the run's total value; a
        /// unit impedance of 0.1 over a length of 20 gives 2.0. With no chosen solution it returns
        /// 0.0, so the run adds no impedance.
        /// </summary>
        public double Rb1PhPerL
        {
            get
            {
                if (null == this.CurrentSolution)
                    return 0.0;
                return this.CurrentSolution.Impedances.Rb1Ph * this.ElectricalComponent.Length.Value;
            }
        }
        public double XbPhPerL
        {
            get
            {
                if (null == this.CurrentSolution)
                    return 0.0;
                return this.CurrentSolution.Impedances.XbPh * this.ElectricalComponent.Length.Value;
            }
        }
        public double Rb1PhNPerL
        {
            get
            {
                if (null == this.CurrentSolution)
                    return 0.0;
                return this.CurrentSolution.Impedances.Rb1PhN * this.ElectricalComponent.Length.Value;
            }
        }
        public double XbPhNPerL
        {
            get
            {
                if (null == this.CurrentSolution)
                    return 0.0;
                return this.CurrentSolution.Impedances.XbPhN * this.ElectricalComponent.Length.Value;
            }
        }

        #endregion

        #region IIsInCoupling 成员

        public bool IsInCoupling
        {
            get
            {
                // Membership is derived only from ParentCoupling; the setter ignores its value, so
                // assigning IsInCoupling has no effect.
                return ParentCoupling != null;
            }
            set
            {
            }
        }

        public ICoupling ParentCoupling { get { return this.parentCoupling; } set { this.parentCoupling = value; } }

        #endregion
        #region 查找方案

        /// <summary>
        /// update the graphical result solution wishes
        /// </summary>
        public override void UpdateSolutionWishes()
        {
            // Wishes are rebuilt only when a solution exists; with none, the previous wishes are
            // left as they are.
            BtsSolution newSolution = this.CurrentSolution;
            if (newSolution != null)
            {
                // A fresh wishes object replaces the old one rather than editing it, so no fields
                // from an earlier solution remain.
                this.SolutionWishes = new BtsSolutionWishes();
                ((BtsSolutionWishes)this.SolutionWishes).Constitution = newSolution.ConstitutionString;
                ((BtsSolutionWishes)this.SolutionWishes).Designation = newSolution.Designation;
                ((BtsSolutionWishes)this.SolutionWishes).Range = newSolution.RangeDesignation;
            }
        }
        #endregion

        /// <summary>
        /// Switches the run to a direct link: manual choice is disabled, sizing results and
        /// solution wishes are dropped, and the busbar-only result and input properties are hidden.
        /// </summary>
        public override void DirectLinkComponentPropertySet()
        {
            this.DisplayedResult.IsManualChoiceEnabled = false;
            if (this.SizingResult != null)
            {
                this.SizingResult.Clear();
            }
            //清除当前方案愿望
            this.SolutionWishes = null;
            var btsDisplayResult = this.DisplayedResult as BtsDisplayResult;
            if (btsDisplayResult != null)
            {
                btsDisplayResult.ShowDisplayedResultPropertyForDirectLink(false);
            }

            // 清除当前解
            this.CurrentSolution = null;
            this.ShowElectricalPropertyForDirectLink(false);
        }

        /// <summary>
        /// Mirror of DirectLinkComponentPropertySet for going back to a sized busbar; the solution
        /// is also cleared, so sizing has to run again before any busbar values exist.
        /// </summary>
        public override void DirectLinkComponentPropertyReSet()
        {
            this.DisplayedResult.IsManualChoiceEnabled = true;
            if (this.SizingResult != null)
            {
                this.SizingResult.Clear();
            }
            //清除当前方案愿望
            this.SolutionWishes = null;

            var btsDisplayResult = this.DisplayedResult as BtsDisplayResult;
            if (btsDisplayResult != null)
            {
                btsDisplayResult.ShowDisplayedResultPropertyForDirectLink(true);
            }

            // 清除当前解
            this.CurrentSolution = null;
            this.ShowElectricalPropertyForDirectLink(true);
        }

        /// <summary>
        /// Toggles applicability of the Bts input properties together: false hides them for a
        /// direct link, true restores them for a sized busbar.
        /// </summary>
        private void ShowElectricalPropertyForDirectLink(bool show)
        {
            this.ElectricalComponent.SizingCurrentChoice.IsApplicable = show;
            if (show)
            {
                foreach (var terminal in this.AllTerminals.Values)
                {
                    // Only an incoming terminal fed from a NetFuseCombinationUnit matters here;
                    // any such terminal hides the sizing current choice even when the other
                    // properties are shown.
                    if (terminal.Type == TerminalType.Input
                        && terminal.ConnectedConnection != null
                        && terminal.ConnectedConnection.NetworkComponentOutput is NetFuseCombinationUnit)
                    {
                        // Inside the if (show) branch this always writes false, overriding the
                        // value set just above.
                        this.ElectricalComponent.SizingCurrentChoice.IsApplicable = !show;
                    }
                }
            }
            this.ElectricalComponent.Length.IsApplicable = show;
            this.ElectricalComponent.PhaseConductorCore.IsApplicable = show;
            this.ElectricalComponent.RequestedIp.IsApplicable = show;
            this.ElectricalComponent.RequestedIk.IsApplicable = show;
            this.ElectricalComponent.AmbientTemperatureAir.IsApplicable = show;
            this.ElectricalComponent.Thdi3.IsApplicable = show;

            this.ElectricalComponent.DeltaUMax.IsApplicable = show;
            this.ElectricalComponent.CoordinationWithCircuitBreaker.IsApplicable = show;
            this.ElectricalComponent.KUser.IsApplicable = show;
        }
    }
}
