namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Manage calculations of an BTS.
    /// </summary>
    public partial class CalculationBts : CalculationComponent, ICalculateMaxLengthInTn
    {
        #region Fields

        /// <summary>
        /// BTS component to size.
        /// </summary>
        private readonly Bts btsToSize;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets sizing wishes as an BtsSizingWishes.
        /// </summary>
        public new BtsSizingWishes SizingWishes
        {
            get
            {
                return base.SizingWishes as BtsSizingWishes;
            }

            set
            {
                base.SizingWishes = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum length in TN, S or TNC.
        /// </summary>
        public double MaximumLengthTNSorTNC { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculationBts"/> class.
        /// </summary>
        /// <param name="inetBts">The inet BTS.</param>
        /// <param name="exploitationModeCollection">Collection of exploitation mode ids.</param>
        /// <param name="exploitationModeNames">Dictionary of exploitation mode to mode names.</param>
        public CalculationBts(INetBts inetBts, System.Collections.ObjectModel.Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(inetBts.ElectricalNetworkComponent, exploitationModeCollection, exploitationModeNames)
        {
            this.btsToSize = inetBts.Bts;
        }

        /// <summary>
        /// Gets or sets the sizing coordinated with BTS.
        /// </summary>
        public CalculationBts SizingCoordinatedWithBTS { get; set; }

        /// <summary>
        /// Find the solution list of the BTS, by sizing or simulation.
        /// </summary>
        protected override void FindSolutionList()
        {
            // Returns with no solution and no controller change when no solution is required.
            if (!this.SolutionRequired)
            {
                return;
            }

            if (this.IsSimulatedSizing)
            {
                SimulateFindSolutionList();
            }
            else
            {
                BtsSizingController btsSizingController = ElectricalEquipmentSizingFactory.Instance.CreateBtsSizingController();
                this.SizingController = btsSizingController;
                btsSizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value, this.DesignElectricalNetworkComponent.Name.Value, this.IsFixedSizing);
            }

            // For a fixed solution, Iz is refreshed on whatever controller is set, including one
            // from simulation.
            if (this.IsFixedSizing)
            {
                BtsSizingController fixedSizingController = this.SizingController as BtsSizingController;
                if (fixedSizingController != null)
                {
                    fixedSizingController.UpdateIzForFixedSolution(this.ComponentSizingResult.CurrentSolution as BtsSolution);
                }
            }
        }

        /// <summary>
        /// A simulated sizing keeps the imposed solution: the bts impedances are read from its
        /// catalogue data, so only the controller that refreshes its Iz is set.
        /// </summary>
        private void SimulateFindSolutionList()
        {
            this.SizingController = ElectricalEquipmentSizingFactory.Instance.CreateBtsSizingController();
        }

        /// <summary>
        /// Build the sizing wishes to size the bts.
        /// </summary>
        /// <param name="upstreamProtection">CalculationComponent of the upstream protection.</param>
        /// <param name="coordinatedCalculationBts">CalaulationBts of the bts to coordinate to.</param>
        /// <returns>True if the bts is correctly configured.</returns>
        public bool CreateSizingWishes(CalculationComponent upstreamProtection, CalculationComponent coordinatedCalculationBts)
        {
            // Not Ready to use
            if ((null == upstreamProtection) ||
                (null == upstreamProtection.ComponentSizingResult) ||
                (null == upstreamProtection.ComponentSizingResult.CurrentSolution))
            {
                // Without a sized upstream protection there is nothing to size against, so the
                // method stops before any wishes are replaced.
                this.AddSizingMessageWithComponentName("CRTL.CheckcomponentProtection.Error.NotProtected");
                return false;
            }

            if (null != coordinatedCalculationBts)
            {
                if (!(coordinatedCalculationBts is CalculationBts))
                {
                    // The coordinated component must be a busbar calculation; any other
                    // calculation type is rejected outright.
                    throw new ArgumentException("coordinatedCalculationBts argument is not of type CalaulationBts", "coordinatedCalculationBts");
                }
            }

            bool result = true;
            //// Fill Bts sizing wishes from designed component
            BtsSizingWishes myBtsSizingWishes = new BtsSizingWishes();

            // The wishes are assigned before validation. On a false return this object keeps the
            // partly filled wishes.
            this.SizingWishes = myBtsSizingWishes;

            // Only for bts 04856D
            if ((null != this.DesignElectricalNetworkComponent) && (null != this.DesignElectricalNetworkComponent.ElectricalComponent))
            {
                StringCollectionElectricalProperty electricalPropertyTyped = ((Bts)this.DesignElectricalNetworkComponent.ElectricalComponent).AllowedRanges;
                if (null != electricalPropertyTyped)
                {
                    this.SizingWishes.AllowedRangesforDL = electricalPropertyTyped.ValueList.Values.ToList();
                }
            }

            NetBtsDistribution btsD = this.DesignElectricalNetworkComponent as NetBtsDistribution;
            ElectricalNetworkComponent upstreamNetworkItem = null;
            NetBtsDistribution upstreamBtsD = null;
            Bts upstreamBtsComponent = null;
            SwitchgearSolution upstreamProtectionSolution;

            //// Coodination table
            myBtsSizingWishes.BtsSizingWhishesCoordinationList.Add(new BtsSizingWhishesCoordination(true));
            if (null != coordinatedCalculationBts)
            {
                upstreamNetworkItem = coordinatedCalculationBts.DesignElectricalNetworkComponent;
                upstreamBtsComponent = coordinatedCalculationBts.DesignElectricalNetworkComponent.ElectricalComponent as Bts;

                myBtsSizingWishes.BtsSizingWhishesCoordinationList.Add(new BtsSizingWhishesCoordination(false));
                upstreamBtsD = upstreamNetworkItem as NetBtsDistribution;
            }

            //// Distribution only settings
            myBtsSizingWishes.IsConnectedToDL = false;
            if ((null != btsD) && (null != btsD.ElectricalNetworkComponent))
            {
                foreach (Terminal theTerminal in btsD.ElectricalNetworkComponent.AllTerminals.Values)
                {
                    if (theTerminal.Type == TerminalType.Input)
                    {
                        if (theTerminal.ConnectedConnection != null)
                        {
                            // The component counts as connected to open wiring when any input is
                            // fed by a cable or busbar whose wiring choice is open wiring.
                            if (((theTerminal.ConnectedConnection.NetworkComponentOutput is NetCable) || (theTerminal.ConnectedConnection.NetworkComponentOutput is NetBts)) && (theTerminal.ConnectedConnection.NetworkComponentOutput.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.OpenWiring.ToString()))
                            {
                                myBtsSizingWishes.IsConnectedToDL = true;
                            }
                        }
                    }
                }
            }

            upstreamProtectionSolution = upstreamProtection.ComponentSizingResult.CurrentSolution as SwitchgearSolution;
            if (upstreamProtectionSolution != null)
            {
                if (upstreamProtectionSolution is CircuitBreakerSolution)
                {
                    // Only the first tripping curve is read. A circuit breaker without it makes
                    // the wishes invalid.
                    if (upstreamProtectionSolution.ANSI5051TrippingCurves[0] != null)
                    {
                        myBtsSizingWishes.UpstreamCircuitBreakerMaximumIcc1second = upstreamProtectionSolution.ANSI5051TrippingCurves[0].MaximumIcc1s();
                    }
                    else
                    {
                        this.AddSizingMessage("CRTL.SizingBts.Exception.BtsMustHaveUpstreamProtectionWithCurve", this.DesignElectricalNetworkComponent.Name);
                        result = false;
                    }
                }
                else
                {
                    // For protections other than circuit breakers, the one-second limit is set to
                    // zero.
                    myBtsSizingWishes.UpstreamCircuitBreakerMaximumIcc1second = 0.0;
                }
            }

            // Checks are staged: each later group runs only if every earlier check passed, so at
            // most the first failing group reports.
            if (result)
            {
                myBtsSizingWishes.Length = this.btsToSize.Length.Value;
                myBtsSizingWishes.Sea = EnumUtils.Parse<SystemEarthingArrangementEnumeration>(this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);

                myBtsSizingWishes.Polarity = this.DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum;
                if (myBtsSizingWishes.Polarity == PolarityEnumeration.Absent)
                {
                    myBtsSizingWishes.Polarity = this.DefaultSizingPolarity;
                }

                myBtsSizingWishes.BtsSizingWhishesCoordinationList[0].Application = EnumUtils.Parse<BtsApplicationTypeOf>(this.btsToSize.ApplicationTypeOf.Value);

                if (null != upstreamBtsComponent)
                {
                    myBtsSizingWishes.BtsSizingWhishesCoordinationList[1].Application = EnumUtils.Parse<BtsApplicationTypeOf>(upstreamBtsComponent.ApplicationTypeOf.Value);
                }

                myBtsSizingWishes.RequestedIp = EnumUtils.Parse<BtsRequestIp>(this.btsToSize.RequestedIp.Value);
                if (null != upstreamBtsComponent)
                {
                    BtsRequestIp upIp = EnumUtils.Parse<BtsRequestIp>(upstreamBtsComponent.RequestedIp.Value);
                    // With coordination, the stricter (higher) IP of the two busbars is requested.
                    if (upIp > myBtsSizingWishes.RequestedIp)
                    {
                        myBtsSizingWishes.RequestedIp = upIp;
                    }
                }

                myBtsSizingWishes.RequestedIk = EnumUtils.Parse<BtsRequestIK>(this.btsToSize.RequestedIk.Value);
                if (null != upstreamBtsComponent)
                {
                    BtsRequestIK upIk = EnumUtils.Parse<BtsRequestIK>(upstreamBtsComponent.RequestedIk.Value);
                    // With coordination, the higher IK of the two busbars is requested.
                    if (upIk > myBtsSizingWishes.RequestedIk)
                    {
                        myBtsSizingWishes.RequestedIk = upIk;
                    }
                }

                // A coordinated non-distribution busbar takes its maximum short-circuit current
                // from the coordinated busbar; in all other cases it uses its own.
                if ((null != coordinatedCalculationBts) && (btsD == null))
                {
                    myBtsSizingWishes.Ik3Max = FindMaxIkCurrent(coordinatedCalculationBts);
                }
                else
                {
                    myBtsSizingWishes.Ik3Max = FindMaxIkCurrent(this);
                }

                myBtsSizingWishes.AllowCoordinationWithCircuitBreaker = this.btsToSize.CoordinationWithCircuitBreaker.Value;
                if (null != upstreamBtsComponent)
                {
                    // Coordination with the breaker is allowed only if both busbars allow it.
                    myBtsSizingWishes.AllowCoordinationWithCircuitBreaker &= upstreamBtsComponent.CoordinationWithCircuitBreaker.Value;
                }

                // The breaker id is passed on only when coordination with a circuit breaker is
                // allowed.
                if (upstreamProtectionSolution is CircuitBreakerSolution && myBtsSizingWishes.AllowCoordinationWithCircuitBreaker)
                {
                    myBtsSizingWishes.CBBreakerId = (upstreamProtectionSolution as CircuitBreakerSolution).BddBreakerId;
                }

                myBtsSizingWishes.KUser = this.btsToSize.KUser.Value;
                if ((null != upstreamNetworkItem) && (null != upstreamBtsComponent))
                {
                    ////recalage sur BTS amont; KUser = 0 non autorable sur BTS amont
                    if (myBtsSizingWishes.KUser > upstreamBtsComponent.KUser.Value)
                    {
                        myBtsSizingWishes.KUser = upstreamBtsComponent.KUser.Value;
                    }
                }

                if (null != upstreamProtectionSolution)
                {
                    if (upstreamProtectionSolution is CircuitBreakerSolution)
                    {
                        // When the sizing current choice is Ir, the breaker rating is used;
                        // otherwise the Ir or Ilr setting is used, according to breaker
                        // settability.
                        if (((ElectricalEquipment.DistributedConstant)this.DesignElectricalNetworkComponent.ElectricalComponent).SizingCurrentChoice.Value == SizingCurrent.Ir.ToString())
                        {
                            myBtsSizingWishes.ISize = upstreamProtectionSolution.BreakerRating.Value;
                        }
                        else
                        {
                            myBtsSizingWishes.ISize = CalculationCircuitBreaker.ReadIrOrIlrAccordingToCBSettability(upstreamProtectionSolution);
                        }
                    }
                    else
                    {
                        FuseCombinationUnitSolution fcuSolution = upstreamProtectionSolution as FuseCombinationUnitSolution;
                        if (fcuSolution != null)
                        {
                            // For a fuse combination unit, the larger of the phase and neutral
                            // ratings is used. For example, 250 A phase and 160 A neutral gives
                            // 250 A.
                            myBtsSizingWishes.ISize = System.Math.Max(fcuSolution.PhaseRating, fcuSolution.NeutralRating);
                        }
                    }
                }

                myBtsSizingWishes.Conductore = EnumUtils.Parse<DistributedConstantConductorCore>(this.btsToSize.PhaseConductorCore.Value);
                if ((null != upstreamNetworkItem) && (null != upstreamBtsComponent))
                {
                    // An Automatic core inherits the coordinated busbar's core. Two explicit cores
                    // must match, or the wishes fail.
                    if (myBtsSizingWishes.Conductore == DistributedConstantConductorCore.Automatic)
                    {
                        myBtsSizingWishes.Conductore = EnumUtils.Parse<DistributedConstantConductorCore>(upstreamBtsComponent.PhaseConductorCore.Value);
                    }
                    else if (EnumUtils.Parse<DistributedConstantConductorCore>(upstreamBtsComponent.PhaseConductorCore.Value) != DistributedConstantConductorCore.Automatic)
                    {
                        if (EnumUtils.Parse<DistributedConstantConductorCore>(upstreamBtsComponent.PhaseConductorCore.Value) != myBtsSizingWishes.Conductore)
                        {
                            this.AddSizingMessage("CRTL.CheckBtsCoordination.Error.BtsMustHaveSameCore", this.DesignElectricalNetworkComponent.Name, upstreamNetworkItem.Name);
                            result = false;
                        }
                    }
                }
            }

            if (result)
            {
                myBtsSizingWishes.BtsSizingWhishesCoordinationList[0].Length = this.btsToSize.Length.Value;
                if (null != upstreamBtsComponent)
                {
                    myBtsSizingWishes.BtsSizingWhishesCoordinationList[1].Length = upstreamBtsComponent.Length.Value;
                }

                myBtsSizingWishes.BtsSizingWhishesCoordinationList[0].MaxDeltaU = this.btsToSize.DeltaUMax.Value;
                if (null != upstreamBtsComponent)
                {
                    myBtsSizingWishes.BtsSizingWhishesCoordinationList[1].MaxDeltaU = upstreamBtsComponent.DeltaUMax.Value;
                }

                myBtsSizingWishes.CosPhi = this.DesignElectricalNetworkComponent.PowerDemand.CosPhi;
                if (null != upstreamNetworkItem)
                {
                    // Power factors are compared after rounding to 6 decimals, so 0.8500001 and
                    // 0.85 count as equal.
                    if (Math.Round(this.DesignElectricalNetworkComponent.PowerDemand.CosPhi, 6) != Math.Round(upstreamNetworkItem.PowerDemand.CosPhi, 6))
                    {
                        this.AddSizingMessage("CRTL.CheckBtsCoordination.Exception.BtsMustHaveSameCosPhi", this.DesignElectricalNetworkComponent.Name, upstreamNetworkItem.Name);
                        result = false;
                    }
                }

                myBtsSizingWishes.HoldLightningRequested = this.btsToSize.LightsSupport.Value;
                if (null != upstreamBtsComponent)
                {
                    // Lighting support is requested if either busbar requests it.
                    myBtsSizingWishes.HoldLightningRequested |= upstreamBtsComponent.LightsSupport.Value;
                }

                myBtsSizingWishes.Temperature = (int)System.Math.Round(this.btsToSize.AmbientTemperatureAir.Value);
                if ((null != upstreamNetworkItem) && (null != upstreamBtsComponent))
                {
                    // The higher of the two rounded ambient temperatures is used. For example,
                    // 34.6 and 30.2 give 35.
                    myBtsSizingWishes.Temperature = Math.Max(myBtsSizingWishes.Temperature, (int)Math.Round(upstreamBtsComponent.AmbientTemperatureAir.Value));
                }

                myBtsSizingWishes.Voltage = this.btsToSize.Vr.Value;
                myBtsSizingWishes.RequestedPeType = EnumUtils.Parse<BtsPeType>(this.btsToSize.PETypeOf.Value);
                if ((null != upstreamNetworkItem) && (null != upstreamBtsComponent))
                {
                    BtsPeType upperPeType = EnumUtils.Parse<BtsPeType>(upstreamBtsComponent.PETypeOf.Value);
                    // A PE type of NotNecessary takes the coordinated busbar's type. Two explicit
                    // types must match.
                    if (myBtsSizingWishes.RequestedPeType == BtsPeType.NotNecessary)
                    {
                        myBtsSizingWishes.RequestedPeType = upperPeType;
                    }
                    else if ((upperPeType != BtsPeType.NotNecessary) && (upperPeType != myBtsSizingWishes.RequestedPeType))
                    {
                        this.AddSizingMessage("CRTL.CheckBtsCoordination.Error.BtsMustHaveSamePeType", this.DesignElectricalNetworkComponent.Name, upstreamNetworkItem.Name);
                        result = false;
                    }
                }
            }

            if (result)
            {
                myBtsSizingWishes.BtsSizingWhishesCoordinationList[0].RequestedPowerSupplyLocation = EnumUtils.Parse<BtsPowerSupplyLocation>(this.btsToSize.PowerSupplyLocation.Value);
                if ((null != upstreamNetworkItem) && (null != upstreamBtsComponent))
                {
                    myBtsSizingWishes.BtsSizingWhishesCoordinationList[1].RequestedPowerSupplyLocation = EnumUtils.Parse<BtsPowerSupplyLocation>(upstreamBtsComponent.PowerSupplyLocation.Value);
                }

                // A busbar that is not a distribution busbar gets a coefficient Kc of 1.0.
                if (btsD != null)
                {
                    myBtsSizingWishes.BtsSizingWhishesCoordinationList[0].Kc = btsD.CalculateKc();
                }
                else
                {
                    myBtsSizingWishes.BtsSizingWhishesCoordinationList[0].Kc = 1.0;
                }

                if ((null != upstreamNetworkItem) && (null != upstreamBtsComponent))
                {
                    if (upstreamBtsD != null)
                    {
                        myBtsSizingWishes.BtsSizingWhishesCoordinationList[1].Kc = upstreamBtsD.CalculateKc();
                    }
                    else
                    {
                        myBtsSizingWishes.BtsSizingWhishesCoordinationList[1].Kc = 1.0;
                    }
                }

                // Feeder currents come from this distribution busbar or, failing that, from the
                // coordinated distribution busbar. Otherwise they are left unset.
                if (null != btsD)
                {
                    myBtsSizingWishes.FeederCurrents = ReadFeedersCurrent(btsD);
                }
                else if (null != upstreamBtsD)
                {
                    myBtsSizingWishes.FeederCurrents = ReadFeedersCurrent(upstreamBtsD);
                }

                // A fixed sizing requests its own current designation. A non-fixed sizing takes
                // the designation of a fixed coordinated busbar.
                if (this.IsFixedSizing)
                {
                    BtsSolution fixedSolution = this.DesignElectricalNetworkComponent.CurrentSolution as BtsSolution;
                    if (fixedSolution != null)
                    {
                        myBtsSizingWishes.RequestedRangeDesignation = fixedSolution.RangeDesignation;
                        myBtsSizingWishes.RequestedDesignation = fixedSolution.Designation;
                    }
                }
                else if (null != coordinatedCalculationBts)
                {
                    if (coordinatedCalculationBts.IsFixedSizing)
                    {
                        if (null != upstreamNetworkItem)
                        {
                            BtsSolution fixedSolution = upstreamNetworkItem.CurrentSolution as BtsSolution;
                            if (fixedSolution != null)
                            {
                                myBtsSizingWishes.RequestedRangeDesignation = fixedSolution.RangeDesignation;
                                myBtsSizingWishes.RequestedDesignation = fixedSolution.Designation;
                            }
                        }
                    }
                }

                myBtsSizingWishes.IsProtectedByFuse = false;
                myBtsSizingWishes.FixingDistance = EnumUtils.Parse<BtsFixingDistance>(this.btsToSize.FixingDistance.Value);
            }

            return result;
        }

        /// <summary>
        /// Find the BTS solution associated with calculation of the fixed or simulated sizing.
        /// </summary>
        /// <returns>The BTS solution or null.</returns>
        public BtsSolution FindBtsSolutionOrSimulatedSolution()
        {
            // Prefers the stored result over the controller's result. A current solution that is
            // not a BtsSolution makes the cast throw.
            if ((this.ComponentSizingResult != null) && (this.ComponentSizingResult.CurrentSolution != null))
            {
                return (BtsSolution)this.ComponentSizingResult.CurrentSolution;
            }
            else if ((this.SizingController != null) && (this.SizingController.ComponentSizingResult != null) && (this.SizingController.ComponentSizingResult.CurrentSolution != null))
            {
                return (BtsSolution)this.SizingController.ComponentSizingResult.CurrentSolution;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get parameters which influence voltage drop calulation.
        /// </summary>
        /// <returns>An array of parameters.</returns>
        protected override object[] GetParametersVoltageDropCalculation()
        {
            // Returns null for busbars that are neither distribution nor lighting, and an empty
            // array when no solution exists yet.
            if (!(this.DesignElectricalNetworkComponent is NetBtsDistribution) && !(this.DesignElectricalNetworkComponent is NetBtsLighting))
            {
                return null;
            }

            BtsSolution btsSolution = this.FindBtsSolutionOrSimulatedSolution();

            if (btsSolution != null)
            {
                return new object[] { btsSolution.PowerSupplyLocation };
            }
            else
            {
                return new object[] { };
            }
        }

        /// <summary>
        /// Build impedance set to compute voltage drop.
        /// </summary>
        /// <returns>Impedance set.</returns>
        protected override ImpedanceSet BuildImpedanceSet()
        {
            // Falls back to an empty busbar impedance when impedances are fixed or no solution is
            // available.
            if (!this.IsFixedVoltageDropImpedance)
            {
                BtsSolution btsSolution = this.FindBtsSolutionOrSimulatedSolution();

                if (btsSolution != null)
                {
                    return btsSolution.Impedances;
                }
            }

            return new BtsImpedance();
        }

        /// <summary>
        /// Check fixed solution related to CalculationComponent.
        /// </summary>
        /// <returns> true or false. </returns>
        public override bool CheckFixedSolution()
        {
            bool popMessages = false;
            bool result = true;

            BtsSolution btsSol = this.ComponentSizingResult.CurrentSolution as BtsSolution;
            Bts btsComLib = (Bts)this.DesignElectricalNetworkComponent.ElectricalComponent;

            if (btsSol != null && btsComLib != null)
            {
                // Controller messages are copied up. Any such message suppresses the generic error
                // added at line 548.
                if (this.SizingController.ComponentSizingResult.SizingMessageCollection.Count > 0)
                {
                    foreach (var msg in this.SizingController.ComponentSizingResult.SizingMessageCollection)
                    {
                        this.AddSizingMessage(msg);
                        popMessages = true;
                    }
                }

                if (this.SizingController.ComponentSizingResult.CurrentSolution == null)
                {
                    result = false;
                }
                else
                {
                    // The power supply location is also taken from the controller's solution.
                    btsSol.PowerSupplyLocation = ((BtsSolution)this.SizingController.ComponentSizingResult.CurrentSolution).PowerSupplyLocation;

                    ////solution fixee : FeederType n'est pas mis à jour dans la solution courante
                    btsSol.FeederType.Clear();

                    foreach (KeyValuePair<Guid, BtsFeederType> item in ((BtsSolution)this.SizingController.ComponentSizingResult.CurrentSolution).FeederType)
                    {
                        btsSol.FeederType.Add(item.Key, item.Value);
                    }
                }
            }

            if (!result && !popMessages)
            {
                this.AddSizingMessage("CRTL.CheckBtsSolution.Error.NoBtsCheckErrorMessage", this.DesignElectricalNetworkComponent.Name);
            }

            return result;
        }

        /// <summary>
        /// Check calculation CalculationComponent.
        /// </summary>
        /// <returns> true or false. </returns>
        public override bool CheckCalculation()
        {
            bool returnResult = true;
            BtsSolution mybtssol = this.ComponentSizingResult.CurrentSolution as BtsSolution;

            if ((null != mybtssol) && (null != SizingCoordinatedWithBTS) && (null != SizingCoordinatedWithBTS.ComponentSizingResult))
            {
                BtsSolution btsCoord = SizingCoordinatedWithBTS.ComponentSizingResult.CurrentSolution as BtsSolution;
                // A coordinated busbar must carry an equivalent solution, or the check fails.
                if (null != btsCoord && !mybtssol.IsEquivalent(btsCoord))
                {
                    this.AddSizingMessage("CRTL.CheckBtsSolution.Error.BtsMustBeChosenInCoordination", this.DesignElectricalNetworkComponent.Name, SizingCoordinatedWithBTS.DesignElectricalNetworkComponent.Name);
                    returnResult = false;
                }
            }

            return returnResult;
        }

        /// <summary>
        /// Compute short circuit impedance.
        /// </summary>
        protected override void CalculateShortCircuitImpedance()
        {
            var impedanceServices = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            Complex impedance;
            Bts bts = (Bts)this.DesignElectricalNetworkComponent.ElectricalComponent;
            BtsSolution btsSolution = this.FindBtsSolutionOrSimulatedSolution();
            ElectricalDistribution electricalDistribution = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;

            // Nothing is written to the impedance set when no offer was found. The previous values
            // then stay in place.
            if (!this.OfferFound)
            {
                return;
            }

            IBreakProtectionTypeOf upstreamBreakProtectionTypeOf = this.GetUpstreamBreakProtectionTypeOf(this.UpstreamShortCircuitProtectionComponent);

            // Three-phase and phase-to-neutral maximum impedances are computed only for
            // applications other than lighting and switchboard. For those two, the max fields are
            // left untouched.
            if ((bts.ApplicationTypeOf.Value.ToString() != BtsApplicationTypeOf.Lighting.ToString()) && (bts.ApplicationTypeOf.Value.ToString() != BtsApplicationTypeOf.Switchboard.ToString()))
            {
                impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, 0.0);
                this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(impedance.Re, impedance.Im);
            }

            if ((bts.ApplicationTypeOf.Value.ToString() != BtsApplicationTypeOf.Lighting.ToString()) && (bts.ApplicationTypeOf.Value.ToString() != BtsApplicationTypeOf.Switchboard.ToString()))
            {
                impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, 0.0);
                this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);

                // The neutral impedance is computed only for polarities that carry a neutral.
                if ((bts.PolarityAsEnum == PolarityEnumeration.PhaseAndNeutral) || (bts.PolarityAsEnum == PolarityEnumeration.TwoPhaseAndNeutral) || bts.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral || bts.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral)
                {
                    impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, true, btsSolution, 0.0);
                    this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);
                }
            }

            // Each pair of calls with the same fault type differs only in the first of the two
            // flags before the solution argument: true fills the plain field, false fills the
            // matching OnConductor field. The second flag set to true selects the neutral or
            // protective-earth conductor instead of the phase.
            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, false, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, false, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            if ((bts.PolarityAsEnum == PolarityEnumeration.PhaseAndNeutral) || (bts.PolarityAsEnum == PolarityEnumeration.TwoPhaseAndNeutral) || bts.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral || bts.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral)
            {
                impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, true, btsSolution, 0.0);
                this.ShortCircuitImpedanceSetValue.ZNeutralIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);
            }

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, true, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZOnConductorNeutralIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, false, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, true, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZProtectiveEarthIf = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, true, btsSolution, 0.0);
            this.ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf = new ComplexImpedance(impedance.Re, impedance.Im);

            SourceBlock sourceBlock = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            if ((null != sourceBlock) && (null != sourceBlock.ParentManager))
            {
                // A mutual source manager is recorded only when more than one functional block is
                // synchronized. Its presence later decides whether the mutualised formulas can
                // apply.
                if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                {
                    this.ShortCircuitImpedanceSetValue.MutualSourceManager = sourceBlock.ParentManager;
                }
            }

            // This must run after all the fields above are set, since the mutualisation set is
            // derived from them.
            this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet = CalculationComponent.CreateMutualisationImpedancesFromImpedances(this.ShortCircuitImpedanceSetValue);
        }

        /// <summary>
        /// Get the target break protection type, according to upstream protection type and settings.
        /// </summary>
        /// <param name="upstreamShortCircuitProtectionComponent">The IBreakProtection of the feeder upstream protection.</param>
        /// <returns>The IBreakProtectionTypeOf.</returns>
        public IBreakProtectionTypeOf GetUpstreamBreakProtectionTypeOf(IBreakProtection upstreamShortCircuitProtectionComponent)
        {
            // With no upstream short-circuit protection, a fuse combination unit is assumed.
            if (null == this.UpstreamShortCircuitProtectionComponent)
            {
                return IBreakProtectionTypeOf.FuseCombinationUnit;
            }
            else
            {
                return upstreamShortCircuitProtectionComponent.BreakProtectionTypeOf;
            }
        }

        /// <summary>
        /// Compute impedance above circuit breaker.
        /// </summary>
        /// <param name="exploitationModeId">The exploitationModeId</param>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            ExploitationComponentCalculation theExploitationComponentCalculation = this.ExploitationComponentCalculationDictionary[exploitationModeId];

            PropagatedImpedanceSet theDownstreamSet = theExploitationComponentCalculation.DownstreamPropagatedImpedanceSet;
            // The downstream set starts as a copy of the upstream set. The series branch below
            // then adds to those values, while the mutualised branch overwrites the fields it
            // computes.
            theExploitationComponentCalculation.UpstreamPropagatedImpedanceSet.CopyTo(theDownstreamSet);

            // [Risk(#212661)-Task(#256623)]Deactivate MergeMutualSourcePart because MergeMutualSourcePartOnly does it on long cable
            theExploitationComponentCalculation.UpstreamPropagatedImpedanceSet.MergeMutualSourcePartOnly(this.ShortCircuitImpedanceSetValue);
            SourceBlock upstreamSourceBlock = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            int numberOfUsedFeeders = 0;

            if (null != upstreamSourceBlock)
            {
                var feededCouplable = GetFeededCouplableBySourceBlock(upstreamSourceBlock);
                if (null != this.ShortCircuitImpedanceSetValue.MutualSourceManager)
                {
                    numberOfUsedFeeders = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);
                }
                else
                {
                    // A source block with no mutual source manager counts as a single feeder, so
                    // it never takes the mutualised branch.
                    numberOfUsedFeeders = 1;
                }
            }

            // [Risk(#212661)-Task(#229372)]In case of standard distribution upstreamOhmicImpedance est à zero rather than ZSource, but ZCable computed after ZSource.
            if ((null != upstreamSourceBlock) && (null != this.ShortCircuitImpedanceSetValue.MutualSourceManager) && (this.ShortCircuitImpedanceSetValue.MutualSourceManager.SynchronizedFunctionalBlocks.Count > 1) && (numberOfUsedFeeders > 1))
            {
                var cCouplable = GetFeededCouplableBySourceBlock(upstreamSourceBlock);

                if (null != upstreamSourceBlock.TransformerItem)
                {
                    this.ComputImpedanceAboveCicuitBreakerInTransformerMutualisation(theDownstreamSet, exploitationModeId, cCouplable);
                }

                if ((null != upstreamSourceBlock.SourceItem) && (upstreamSourceBlock.SourceItem is NetSynchronousGenerator))
                {
                    this.ComputImpedanceAboveCicuitBreakerInGeneratorMutualisation(theDownstreamSet, exploitationModeId, cCouplable);
                }
            }
            else
            {
                // For a component of a source block, the max-current impedances go into the source
                // fields rather than the ordinary ones, so they stay separate in the downstream
                // set.
                if (this.IsSourceBlockComponent)
                {
                    theDownstreamSet.ZPhaseSourceIk23Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                    theDownstreamSet.ZPhaseSourceIk1Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                    theDownstreamSet.ZNeutralSourceIk1Max += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
                }
                else
                {
                    theDownstreamSet.ZPhaseIk23Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
                    theDownstreamSet.ZPhaseIk1Max += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
                    theDownstreamSet.ZNeutralIk1Max += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
                }

                theDownstreamSet.ZPhaseIk2Min += this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                theDownstreamSet.ZOnConductorPhaseIk2Min += this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min;

                theDownstreamSet.ZPhaseIk1Min += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                theDownstreamSet.ZOnConductorPhaseIk1Min += this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min;
                theDownstreamSet.ZNeutralIk1Min += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Min;
                theDownstreamSet.ZOnConductorNeutralIk1Min += this.ShortCircuitImpedanceSetValue.ZOnConductorNeutralIk1Min;

                theDownstreamSet.ZPhaseIf += this.ShortCircuitImpedanceSetValue.ZPhaseIf;
                theDownstreamSet.ZOnConductorPhaseIf += this.ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf;
                // Protective-earth impedances are added for every non-source component, but for a
                // source-block component only when the earthing arrangement is IT.
                if ((!this.IsSourceBlockComponent) || (this.IsSourceBlockComponent && this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString()))
                {
                    theDownstreamSet.ZProtectiveEarthIf += this.ShortCircuitImpedanceSetValue.ZProtectiveEarthIf;
                    theDownstreamSet.ZOnConductorProtectiveEarthIf += this.ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf;
                }
            }

            //// [Risk(#212661)-Task(#256623)]Deactivate MergeMutualSourcePart because MergeMutualSourcePartOnly does it on long cable
            this.ShortCircuitImpedanceSetValue.MergeMutualSourcePartOnly(theDownstreamSet);
        }

        /// <summary>
        /// Step 2.1 : compute impedance above circuit breaker in transformer mutualisation.
        /// </summary>
        /// <param name="Zmt">Impedance of the transformer source.</param>
        /// <param name="Zt">Impedance of the transformer.</param>
        /// <param name="Zc">Impedance of the feeder cable.</param>
        /// <param name="transformerNumber">Number of transformer.</param>
        /// <returns>Impedance above circuit breaker in transformer mutualisation.</returns>
        private static ComplexImpedance impedanceAboveCicuitBreakerInTransformerMutualisation(ComplexImpedance Zmt, ComplexImpedance Zt, ComplexImpedance Zc, int transformerNumber)
        {
            // Adds the transformer and feeder branches of the other paralleled sources, in
            // parallel, to the shared source impedance: Zmt + (Zt + Zc) / (n - 1). For example,
            // with n = 3 and Zt + Zc = 0.02 ohm, 0.01 ohm is added to Zmt. The count must be above
            // 1; the only caller path is reached after line 704 has checked this.
            return Zmt + ((Zt + Zc) * (1.0 / (transformerNumber - 1)));
        }

        /// <summary>
        /// Step 2.1 : compute impedance above circuit breaker in generator mutualisation.
        /// </summary>
        /// <param name="Zg">Impedance of the generator.</param>
        /// <param name="Zc">Impedance of the cable.</param>
        /// <param name="generatorNumber">Number of generators.</param>
        /// <returns>Impedance above circ3uit breaker in generator mutualisation.</returns>
        private static ComplexImpedance impedanceAboveCicuitBreakerInGeneratorMutualisation(ComplexImpedance Zg, ComplexImpedance Zc, int generatorNumber)
        {
            // The other n - 1 generator branches (generator plus feeder cable) form a parallel
            // impedance of (Zg + Zc) / (n - 1). For example, n = 4 with Zg + Zc = 0.09 ohm gives
            // 0.03 ohm. The count must be above 1, which line 704 ensures before this path runs.
            return (Zg + Zc) * (1.0 / (generatorNumber - 1));
        }

        /// <summary>
        /// Step 2.1 : compute impedance above circuit breaker in generator mutualisation.
        /// </summary>
        /// <param name="theDownstreamSet">Downstream set.</param>
        /// <param name="exploitationModeId">The exploitationModeId</param>
        /// <param name="feededCouplable">The feededCouplable.</param>
        private void ComputImpedanceAboveCicuitBreakerInGeneratorMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable)
        {
            var sourceSet = this.ShortCircuitImpedanceSetValue.MutualSourceGeneratorImpedanceSet;
            PropagatedImpedanceSet feederSet;
            if (null == this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet)
            {
                feederSet = new PropagatedImpedanceSet();
            }
            else
            {
                feederSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet;
            }

            // This repeats the feeder-count query made by the caller for the same mode and
            // couplable, so it gives the same value above 1.
            var generatorNumber = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);

            if (this.IsSourceBlockComponent)
            {
                theDownstreamSet.ZPhaseSourceIk23Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseIk23Max, feederSet.ZPhaseIk23Max, generatorNumber);
                theDownstreamSet.ZPhaseSourceIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseIk1Max, feederSet.ZPhaseIk1Max, generatorNumber);
                theDownstreamSet.ZNeutralSourceIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZNeutralIk1Max, feederSet.ZNeutralIk1Max, generatorNumber);
            }
            else
            {
                // For a non-source component, the source max fields are reset to zero and the
                // mutualised values go into the ordinary max fields.
                theDownstreamSet.ZPhaseSourceIk23Max = new ComplexImpedance();
                theDownstreamSet.ZPhaseSourceIk1Max = new ComplexImpedance();
                theDownstreamSet.ZNeutralSourceIk1Max = new ComplexImpedance();

                theDownstreamSet.ZPhaseIk23Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseSourceIk23Max, feederSet.ZPhaseIk23Max, generatorNumber);
                theDownstreamSet.ZPhaseIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseSourceIk1Max, feederSet.ZPhaseIk1Max, generatorNumber);
                theDownstreamSet.ZNeutralIk1Max = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZNeutralSourceIk1Max, feederSet.ZNeutralIk1Max, generatorNumber);
            }

            theDownstreamSet.ZPhaseIk2Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseIk2Min, feederSet.ZPhaseIk2Min, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZOnConductorPhaseIk2Min, feederSet.ZOnConductorPhaseIk2Min, generatorNumber);

            theDownstreamSet.ZPhaseIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseIk1Min, feederSet.ZPhaseIk1Min, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZOnConductorPhaseIk1Min, feederSet.ZOnConductorPhaseIk1Min, generatorNumber);
            theDownstreamSet.ZNeutralIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZNeutralIk1Min, feederSet.ZNeutralIk1Min, generatorNumber);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZOnConductorNeutralIk1Min, feederSet.ZOnConductorNeutralIk1Min, generatorNumber);

            theDownstreamSet.ZPhaseIf = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZPhaseIf, feederSet.ZPhaseIf, generatorNumber);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceAboveCicuitBreakerInGeneratorMutualisation(sourceSet.ZOnConductorPhaseIf, feederSet.ZOnConductorPhaseIf, generatorNumber);

            SystemEarthingArrangementEnumeration theSea = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.DesignElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);
            // Outside IT, the protective-earth impedances are forced to zero in generator
            // mutualisation. In IT they keep the values copied from upstream.
            if (theSea != SystemEarthingArrangementEnumeration.IT)
            {
                theDownstreamSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                theDownstreamSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
            }
        }

        /// <summary>
        /// Step 2.2 : compute impedance above circuit breaker in transformer mutualisation.
        /// </summary>
        /// <param name="theDownstreamSet">Downstream set.</param>
        /// <param name="exploitationModeId">The exploitationModeId</param>
        /// <param name="feededCouplable">The feededCouplable.</param>
        private void ComputImpedanceAboveCicuitBreakerInTransformerMutualisation(PropagatedImpedanceSet theDownstreamSet, Guid exploitationModeId, ICouplable feededCouplable)
        {
            var sourceSet = this.ShortCircuitImpedanceSetValue.MutualSourceSourceImpedanceSet;
            var transformerSet = this.ShortCircuitImpedanceSetValue.MutualSourceTransformerImpedanceSet;
            PropagatedImpedanceSet feederSet;
            if (null == this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet)
            {
                feederSet = new PropagatedImpedanceSet();
            }
            else
            {
                feederSet = this.ShortCircuitImpedanceSetValue.MutualSourceCableImpedanceSet;
            }

            // This repeats the feeder-count query made by the caller for the same mode and
            // couplable, so it gives the same value above 1.
            var transformerNumber = this.ShortCircuitImpedanceSetValue.MutualSourceManager.GetCurrentUsedFeederNumberForExploitationModeAndCouplable(exploitationModeId, feededCouplable);

            if (this.IsSourceBlockComponent)
            {
                theDownstreamSet.ZPhaseSourceIk23Max = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIk23Max, transformerSet.ZPhaseIk23Max, feederSet.ZPhaseIk23Max, transformerNumber);
                theDownstreamSet.ZPhaseSourceIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIk1Max, transformerSet.ZPhaseIk1Max, feederSet.ZPhaseIk1Max, transformerNumber);
                theDownstreamSet.ZNeutralSourceIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZNeutralIk1Max, transformerSet.ZNeutralIk1Max, feederSet.ZNeutralIk1Max, transformerNumber);
            }
            else
            {
                theDownstreamSet.ZPhaseIk23Max = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIk23Max, transformerSet.ZPhaseIk23Max, feederSet.ZPhaseIk23Max, transformerNumber);
                theDownstreamSet.ZPhaseIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIk1Max, transformerSet.ZPhaseIk1Max, feederSet.ZPhaseIk1Max, transformerNumber);
                theDownstreamSet.ZNeutralIk1Max = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZNeutralIk1Max, transformerSet.ZNeutralIk1Max, feederSet.ZNeutralIk1Max, transformerNumber);
            }

            theDownstreamSet.ZPhaseIk2Min = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIk2Min, transformerSet.ZPhaseIk2Min, feederSet.ZPhaseIk2Min, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIk2Min = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZOnConductorPhaseIk2Min, transformerSet.ZOnConductorPhaseIk2Min, feederSet.ZOnConductorPhaseIk2Min, transformerNumber);

            theDownstreamSet.ZPhaseIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIk1Min, transformerSet.ZPhaseIk1Min, feederSet.ZPhaseIk1Min, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZOnConductorPhaseIk1Min, transformerSet.ZOnConductorPhaseIk1Min, feederSet.ZOnConductorPhaseIk1Min, transformerNumber);
            theDownstreamSet.ZNeutralIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZNeutralIk1Min, transformerSet.ZNeutralIk1Min, feederSet.ZNeutralIk1Min, transformerNumber);
            theDownstreamSet.ZOnConductorNeutralIk1Min = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZOnConductorNeutralIk1Min, transformerSet.ZOnConductorNeutralIk1Min, feederSet.ZOnConductorNeutralIk1Min, transformerNumber);

            theDownstreamSet.ZPhaseIf = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZPhaseIf, transformerSet.ZPhaseIf, feederSet.ZPhaseIf, transformerNumber);
            theDownstreamSet.ZOnConductorPhaseIf = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZOnConductorPhaseIf, transformerSet.ZOnConductorPhaseIf, feederSet.ZOnConductorPhaseIf, transformerNumber);

            // For a source-block component, the protective-earth fields keep their upstream-copied
            // values in transformer mutualisation.
            if (!this.IsSourceBlockComponent)
            {
                theDownstreamSet.ZProtectiveEarthIf = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZProtectiveEarthIf, transformerSet.ZProtectiveEarthIf, feederSet.ZProtectiveEarthIf, transformerNumber);
                theDownstreamSet.ZOnConductorProtectiveEarthIf = impedanceAboveCicuitBreakerInTransformerMutualisation(sourceSet.ZOnConductorProtectiveEarthIf, transformerSet.ZOnConductorProtectiveEarthIf, feederSet.ZOnConductorProtectiveEarthIf, transformerNumber);
            }
        }

        /// <summary>
        /// Read feeder currents from electrical network component.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">Electrical network component.</param>
        /// <returns>Feeder currents.</returns>
        private static Dictionary<Guid, FeederInfo> ReadFeedersCurrent(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Keyed by output terminal id. Outputs with no connection, or with an opposite
            // component that is neither a breaker nor a fuse unit, get NotDefined.
            Dictionary<Guid, FeederInfo> feederCurrent = new Dictionary<Guid, FeederInfo>();

            foreach (Terminal t in theElectricalNetworkComponent.AllTerminals.Values)
            {
                if (t.Type == TerminalType.Output)
                {
                    BtsProtectionFeederType protectionType;
                    if (t.ConnectedConnection != null)
                    {
                        Terminal opposite = t.ConnectedConnection.FindOppositeTerminal(t);
                        if (opposite.OwnerComponent is NetCircuitBreaker)
                        {
                            protectionType = BtsProtectionFeederType.CircuitBreaker;
                        }
                        else if (opposite.OwnerComponent is NetFuseCombinationUnit)
                        {
                            NetFuseCombinationUnit fcu = opposite.OwnerComponent as NetFuseCombinationUnit;
                            switch ((FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), fcu.ElectricalComponent.FuseTechnology.Value))
                            {
                                // The technologies a fuse carries here (071's parameter files)
                                // give the tap-off kinds that 067's feeding-current filter reads.
                                case FuseTechnologyTypeOf.DIN:
                                case FuseTechnologyTypeOf.DIN_DIAZED:
                                    protectionType = BtsProtectionFeederType.FuseDIN;
                                    break;
                                case FuseTechnologyTypeOf.NFC:
                                    protectionType = BtsProtectionFeederType.FuseNF;
                                    break;
                                case FuseTechnologyTypeOf.BS:
                                    protectionType = BtsProtectionFeederType.FuseBS;
                                    break;
                                case FuseTechnologyTypeOf.gF1:
                                    protectionType = BtsProtectionFeederType.SmallFeeder;
                                    break;
                                case FuseTechnologyTypeOf.gG:
                                    protectionType = BtsProtectionFeederType.SmallFeeder;
                                    break;
                                case FuseTechnologyTypeOf.IEC60269_4:
                                    protectionType = BtsProtectionFeederType.SmallFeeder;
                                    break;
                                case FuseTechnologyTypeOf.aM:
                                    protectionType = BtsProtectionFeederType.SmallFeeder;
                                    break;
                                case FuseTechnologyTypeOf.aR:
                                    protectionType = BtsProtectionFeederType.SmallFeeder;
                                    break;
                                default:
                                    // A fuse technology outside the listed cases throws
                                    // NotSupportedException.
                                    throw new NotSupportedException();
                            }
                        }
                        else
                        {
                            protectionType = BtsProtectionFeederType.NotDefined;
                        }
                    }
                    else
                    {
                        protectionType = BtsProtectionFeederType.NotDefined;
                    }

                    FeederInfo feederInfo = new FeederInfo(t.MaxCurrentDemand, protectionType);
                    feederCurrent.Add(t.Id, feederInfo);
                }
            }

            return feederCurrent;
        }

        /// <summary>
        /// Check before sizing all FCU used in distribution.
        /// </summary>
        /// <returns>True if ok</returns>
        public override bool CheckBeforeSizing()
        {
            bool result = base.CheckBeforeSizing();

            int totalLoad = 0;
            int totalLoadDownstreamSPD = 0;
            bool dl = false;

            if (result && this.DesignElectricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value)
            {
                Distribution distrib = this.DesignElectricalNetworkComponent as Distribution;
                if (null != distrib)
                {
                    if (distrib.OwnerFunctionalBlock.BlockType == ElectricalTopology.FunctionalBlockTypeEnumeration.LightingManager)
                    {
                        bool hasCableUpDistantArc = false;
                        bool hasTimeOverVoltageSensitivityDevice = false;
                        foreach (Terminal terminal in this.DesignElectricalNetworkComponent.AllTerminals.Values)
                        {
                            if (terminal.Type == TerminalType.Input && terminal.ConnectedConnection != null)
                            {
                                // An upstream distribution component longer than 10 marks the
                                // lighting busbar as remotely fed.
                                if (terminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.GetDistributionComponentLength() > 10.0)
                                {
                                    hasCableUpDistantArc = true;
                                }
                            }
                            else if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                            {
                                LoadBlock theCurrentBts = terminal.ConnectedConnection.InputTerminal.ConnectedConnection.InputTerminal.ConnectedConnection.InputTerminal.OwnerFunctionalBlock as LoadBlock;
                                if (null != theCurrentBts)
                                {
                                    if (((AbstractLoad)theCurrentBts.LoadItem.ElectricalComponent).OverVoltageSensitivity.Value == true)
                                    {
                                        hasTimeOverVoltageSensitivityDevice = true;
                                    }
                                }
                            }
                        }

                        // The surge protection warning needs both a remote feed and an
                        // overvoltage-sensitive load.
                        if (hasCableUpDistantArc & hasTimeOverVoltageSensitivityDevice)
                        {
                            Distribution theUpstreamSurgeArrester = distrib.FirstIncomer.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput as Distribution;
                            if ((null != theUpstreamSurgeArrester) && (!theUpstreamSurgeArrester.HasSurgeArresterConnectedDownstream()))
                            {
                                SendWarning("CRTL.CheckSPD.Warning.SpdForLightingBts", distrib.FirstIncomer.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput);
                            }
                        }
                    }
                    else
                    {
                        bool IsHasBtsLightingAttachedDownStream = distrib.HasBtsLightingAttachedDownStream();
                        foreach (Terminal terminal in this.DesignElectricalNetworkComponent.AllTerminals.Values)
                        {
                            if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                            {
                                ElectricalNetworkComponent networkComponent = terminal.ConnectedConnection.InputTerminal.OwnerComponent;
                                if (networkComponent.OwnerFunctionalBlock.IsLoadBlock())
                                {
                                    LoadBlock loadBlock = networkComponent.OwnerFunctionalBlock as LoadBlock;
                                    if (null != loadBlock)
                                    {
                                        if (loadBlock.Cable != null)
                                        {
                                            if (loadBlock.Cable.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.OpenWiring.ToString())
                                            {
                                                // Once any load has open wiring, dl stays true for
                                                // the remaining outputs and stops them being counted
                                                // at line 1044.
                                                dl = true;
                                            }
                                        }

                                        if (loadBlock.Bts != null)
                                        {
                                            if (loadBlock.Bts.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.OpenWiring.ToString())
                                            {
                                                dl = true;
                                            }
                                        }
                                    }

                                    totalLoad++;
                                    if (((AbstractLoad)loadBlock.LoadItem.ElectricalComponent).OverVoltageSensitivity.Value == true || ((loadBlock.Bts != null) && (loadBlock.Bts.ElectricalComponent.Length.Value > 10.0)) || ((loadBlock.Cable != null) && (loadBlock.Cable.ElectricalComponent.Length.Value > 10.0)))
                                    {
                                        distrib.HasSurgeArresterConnectedDownstream();
                                    }

                                    if (((AbstractLoad)loadBlock.LoadItem.ElectricalComponent).OverVoltageSensitivity.Value == true)
                                    {
                                        if (((loadBlock.Bts != null) && (loadBlock.Bts.ElectricalComponent.Length.Value > 10.0)) || ((loadBlock.Cable != null) && (loadBlock.Cable.ElectricalComponent.Length.Value > 10.0)))
                                        {
                                            if (!dl)
                                            {
                                                totalLoadDownstreamSPD++;

                                                if (!distrib.HasSurgeArresterConnectedDownstream())
                                                {
                                                    SendWarning("CRTL.CheckSPD.Warning.SPDIsRequiredOnSecondary", this.DesignElectricalNetworkComponent);
                                                    // Only the first missing-protection warning is sent;
                                                    // the loop stops there.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The "not required" warning is given only when no sensitive load over 10
                        // needs protection and either no lighting busbar is attached downstream or
                        // it is not sensitive.
                        if (totalLoadDownstreamSPD == 0 && distrib.HasSurgeArresterConnectedDownstream() && !IsHasBtsLightingAttachedDownStream)
                        {
                            SendWarning("CRTL.CheckSPD.Warning.SPDIsNotRequired", this.DesignElectricalNetworkComponent);
                        }
                        else if (totalLoadDownstreamSPD == 0 && distrib.HasSurgeArresterConnectedDownstream() && IsHasBtsLightingAttachedDownStream && !distrib.IsBtsLightingLoadSensitiveToOverVoltage())
                        {
                            SendWarning("CRTL.CheckSPD.Warning.SPDIsNotRequired", this.DesignElectricalNetworkComponent);
                        }

                        // The "no load" warning is given when protection is present but no load
                        // block is connected.
                        if (totalLoad == 0 && distrib.HasSurgeArresterConnectedDownstream() && !IsHasBtsLightingAttachedDownStream) //// !IsHasBtsLightingAttachedDownStream because the surge arrester downstream the 1-bts is connected in bus-bar
                        {
                            SendWarning("CRTL.CheckSPD.Warning.NoLoadConnectedToBusbar", this.DesignElectricalNetworkComponent);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Override the voltage drop calulation and store results in Bts solution.
        /// </summary>
        public override void CalculateVoltageDrop()
        {
            //// Case where the calculation component isn't sized in BS3.
            if (null == this.SizingController)
            {
                // A component without a sizing controller gets the base calculation here. If a
                // solution is also found below, the base calculation runs a second time.
                base.CalculateVoltageDrop();
            }

            BtsSolution btsSolution = null;

            if (!this.IsFixedSizing && null != this.SizingController)
            {
                btsSolution = (BtsSolution)this.SizingController.ComponentSizingResult.CurrentSolution;
            }
            else
            {
                // Fixed sizing, or a missing controller, reads the solution stored on the design
                // component.
                btsSolution = (BtsSolution)this.DesignElectricalNetworkComponent.SizingResult.CurrentSolution;
            }

            if (btsSolution != null)
            {
                base.CalculateVoltageDrop();

                // The computed drop is stored on the solution only when a solution exists.
                btsSolution.MaxThreePhasesVoltageDrop = this.MaximumThreePhasesVoltageDrop;
            }
        }

        #region Private methods

        /// <summary>
        /// Send Warning messages that will remove while share and re-share is made.
        /// </summary>
        /// <param name="key">Message key.</param>
        /// <param name="networkComponent">Detetcted Network component.</param>
        private static void SendWarning(string key, ElectricalNetworkComponent networkComponent)
        {
            IMessageLocalizer dictionary = ElectricalNetworkCalculationResources.Instance.Dictionary;
            LocalizedMessage message = new SizingMessage(networkComponent.Id, Guid.Empty, key, dictionary, new INotifyingParameter[] { networkComponent.Name });
            MessagesNotifier.Instance.Notify(MessageBehavior.Show, message);
            // Marks the component result as a warning, in addition to showing the notification.
            networkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Warning";
        }

        #endregion

        /// <summary>
        /// Calculate the bts impedance for compensation voltage drop computation.
        /// </summary>
        /// <param name="myCalculationComponent">CalculationComponent with designed component.</param>
        /// <returns>Propagated impedance.</returns>
        public PropagatedImpedanceSet CalculateShortCircuitImpedance(CalculationComponent myCalculationComponent)
        {
            PropagatedImpedanceSet psLv = new PropagatedImpedanceSet();

            ImpedanceSelector impedanceServices = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            // This assumes the designed component is a distribution busbar.
            NetBtsDistribution designedNetworkComponent = this.DesignElectricalNetworkComponent as NetBtsDistribution;
            Complex impedance;
            Bts bts = designedNetworkComponent.ElectricalComponent;
            BtsSolution btsSolution = this.FindBtsSolutionOrSimulatedSolution();
            ElectricalDistribution electricalDistribution = designedNetworkComponent.OwnerFunctionalBlock.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;
            double distanceFromOrigin = 0;
            NetCircuitBreaker designedRedundancyCircuitbreaker = (myCalculationComponent.DesignElectricalNetworkComponent as NetCircuitBreaker);
            NetFuseCombinationUnit designedFcu = (myCalculationComponent.DesignElectricalNetworkComponent as NetFuseCombinationUnit);

            // The distance from origin comes from a circuit breaker or fuse unit; any other
            // component leaves it at 0.
            if (designedRedundancyCircuitbreaker != null)
            {
                distanceFromOrigin = designedRedundancyCircuitbreaker.ElectricalComponent.DistanceFromOrigin.Value;
            }
            else if (designedFcu != null)
            {
                distanceFromOrigin = designedFcu.ElectricalComponent.DistanceFromOrigin.Value;
            }

            IBreakProtectionTypeOf upstreamBreakProtectionTypeOf = this.GetUpstreamBreakProtectionTypeOf(this.UpstreamShortCircuitProtectionComponent);
            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, distanceFromOrigin);
            psLv.ZPhaseIk23Max = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, distanceFromOrigin);
            psLv.ZPhaseIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);

            if ((bts.PolarityAsEnum == PolarityEnumeration.PhaseAndNeutral) || (bts.PolarityAsEnum == PolarityEnumeration.TwoPhaseAndNeutral) || bts.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral || bts.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral)
            {
                impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, true, btsSolution, distanceFromOrigin);
                psLv.ZNeutralIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);
            }

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, distanceFromOrigin);
            psLv.ZPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, false, btsSolution, distanceFromOrigin);
            psLv.ZOnConductorPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, distanceFromOrigin);
            psLv.ZPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, false, btsSolution, distanceFromOrigin);
            psLv.ZOnConductorPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            if ((bts.PolarityAsEnum == PolarityEnumeration.PhaseAndNeutral) || (bts.PolarityAsEnum == PolarityEnumeration.TwoPhaseAndNeutral) || bts.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral || bts.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral)
            {
                impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, true, btsSolution, distanceFromOrigin);
                psLv.ZNeutralIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);
            }

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, true, btsSolution, distanceFromOrigin);
            psLv.ZOnConductorNeutralIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, false, btsSolution, distanceFromOrigin);
            psLv.ZPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, false, btsSolution, distanceFromOrigin);
            psLv.ZOnConductorPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, true, true, btsSolution, distanceFromOrigin);
            psLv.ZProtectiveEarthIf = new ComplexImpedance(impedance.Re, impedance.Im);

            impedance = impedanceServices.BtsImpedance(bts, electricalDistribution, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, upstreamBreakProtectionTypeOf, false, this.IsTerminalCircuit, 10.0, false, true, btsSolution, distanceFromOrigin);
            psLv.ZOnConductorProtectiveEarthIf = new ComplexImpedance(impedance.Re, impedance.Im);

            return psLv;
        }

        #region Calcul method for maximum length

        /// <summary>
        /// Calculates the maximum length in TN S or TNC.
        /// </summary>
        /// <param name="minimumAdmissibleShortCircuitLimit">The minimum admissible short circuit limit (Ish).</param>
        /// <param name="downstreamCalculationConnexion">The CalculationConnexion between myCalculationComponent and previous CalculationComponent in branch.</param>
        /// <param name="voltage">The voltage of the branch.</param>
        /// <param name="isIfAdmissibleShortCircuitLimitMustBeTested">if set to <c>true</c> [is if admissible short circuit limit must be tested].</param>
        /// <param name="isIkminAdmissibleShortCircuitLimitMustBeTested">if set to <c>true</c> [is ikmin admissible short circuit limit must be tested].</param>
        public void CalculateMaximumLengthInTNSorTNC(double minimumAdmissibleShortCircuitLimit, CalculationConnexion downstreamCalculationConnexion, double voltage, bool isIfAdmissibleShortCircuitLimitMustBeTested, bool isIkminAdmissibleShortCircuitLimitMustBeTested)
        {
            if (null != this.SizingWishes)
            {
                double length = this.SizingWishes.Length;
                PolarityEnumeration myPolarity = this.SizingWishes.Polarity;

                ExploitationModeComponentDictionary<ExploitationComponentCalculation> exploitationModeComponentCalculationDictionary = this.ExploitationComponentCalculationDictionary;
                PropagatedImpedanceSet shortCircuitImpedanceSetValue = this.ShortCircuitImpedanceSetValue;

                double val = CalculationCable.WiringCalculateMaximumLengthInTNSorTNC(minimumAdmissibleShortCircuitLimit, voltage, isIfAdmissibleShortCircuitLimitMustBeTested, isIkminAdmissibleShortCircuitLimitMustBeTested, length, myPolarity, exploitationModeComponentCalculationDictionary, shortCircuitImpedanceSetValue);
                
                this.MaximumLengthTNSorTNC = val;
            }
            else
            {
                // Without sizing wishes the maximum length is reported as 0.
                this.MaximumLengthTNSorTNC = 0.0;
            }
        }

        #endregion
    }
}
