using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use case to calculate the network.
    /// </summary>
    public class UseCaseCalculateNetwork : NetworkUseCase
    {
        #region fields /--------------------------------------------------------

        private CalculationFunctionnalities _functionnalities;

        #endregion

        #region business properties /-------------------------------------------

        public CalculationFunctionnalities Functionnalities
        {
            get { return _functionnalities; }
            set { _functionnalities = value; }
        }

        public PowerComboSizingController PowerComboSizingController { get; set; }

        #endregion

        #region construction /--------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the UseCaseCalculateNetwork class
        /// </summary>
        /// <param name="theParentController">The controller that contains the kernel.</param>
        public UseCaseCalculateNetwork(KernelController theParentController)
            :
            base(theParentController)
        {
            // A successful calculation does not invalidate the network, so its results are kept.
            InvalidateNetworkIfUseCaseSuccess = false;
            _functionnalities = new CalculationFunctionnalities();
            // These default features apply to each run. Callers can replace the Functionnalities
            // object before launching.
            _functionnalities.ComputeCumulatedVoltageDrop = true;
            _functionnalities.TestFiliation = true;
            _functionnalities.IsOptimizedCircuitBreakerSizingDisabled = false;
            _functionnalities.VerifyTopologyRules = true;
            _functionnalities.SizeSwitch = true;
            _functionnalities.TestDirectProtectionRegardingBreakingTime = true;
            _functionnalities.VerifyCompensationRules = true;
            _functionnalities.ErrorMessageWhenComponentWithNoSolution = true;
            _functionnalities.IsInitialLVNetwokFeederVoltageDropMustBeTakenInCare = true;
        }

        #endregion

        #region |Preconditions|--------------------------------------------------

        /// <summary>
        /// Checks the preconditions.
        /// </summary>
        /// <param name="launchParameters">The launch parameters.</param>
        /// <returns></returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // The result of CheckUps alone decides the outcome. Duplicate names only raise a
            // warning and never block the calculation.
            bool ok = true;
            ok = CheckUps();
            CheckNames();
            return ok;
        }

        #region |Names|------------------------------------------------

        /// <summary>
        /// Check the names : there must no have two item with the same name.
        /// </summary>
        private void CheckNames()
        {
            ElectricalNetwork network = ParentController.CurrentProject.CurrentElectricalNetwork;
            // Names come from switchboards, functional blocks and electrical components together,
            // so a clash between two item kinds is also reported. The comparison is exact and
            // case-sensitive because it groups by the string itself.
            List<string> listNames = (from value in network.LVSwitchboardDictionary.Values
                                      select value.Name.DisplayedValue).ToList();
            listNames.AddRange((from value in network.FunctionalBlocks.Values
                                select value.Name.DisplayedValue).ToList());
            listNames.AddRange((from value in network.ElectricalComponents.Values
                                select value.Name.DisplayedValue).ToList());
            // Each duplicated name is listed once, however many items carry it.
            List<string> result = (from i in listNames
                                   group i by i
                                       into name
                                       where name.Count() > 1
                                       select name.Key).ToList();
            if (result.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in result)
                {
                    sb.Append(s);
                    // The list keeps a trailing ", " after the last name.
                    sb.Append(", ");
                }
                SendUseCaseMessage(new SizingMessage(Guid.Empty, Guid.Empty, "CTRL.USECASE.NETWORK.CALCULATENETWORK.WARNING.DUPLICATENAMES", ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(sb.ToString())) { Criticity = MessageCriticity.Warning });
            }
        }

        #endregion |Names|---------------------------------------------

        #region |Ups|------------------------------------------------

        /// <summary>
        /// Checks UPS wiring and setup. It returns false and sends an error when a UPS cannot be
        /// sized. With no UPS at all it returns true.
        /// </summary>
        private bool CheckUps()
        {
            NetworkItem compo = null;
            bool ok = true;
            IEnumerable<NetUps> enumUps = ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.FindByType<NetUps>();
            if (enumUps.Count() == 0)
            {
                return ok;
            }

            if (ok)
            {
                foreach (NetUps netUps in enumUps)
                {
                    // A solution with more than one unit in total, counting redundancy units, must
                    // not have its upstream breaker fed straight by an LV transformer. A busbar is
                    // expected between them.
                    if (netUps.CurrentSolution != null && ((UpsSolution)netUps.CurrentSolution).NbUps + ((UpsSolution)netUps.CurrentSolution).NbUpsForRedundancy > 1)
                    {
                        NetCircuitBreaker circuitBreaker = netUps.SecondTerminal.ConnectedConnection.NetworkComponentInput as NetCircuitBreaker;
                        if (circuitBreaker != null)
                        {
                            if (circuitBreaker.SecondTerminal.ConnectedConnection.NetworkComponentInput is NetLVPowerTransformer)
                            {
                                MessagesNotifier.Instance.Notify(MessageBehavior.Error,
                                    new LocalizedMessage("CTRL.USECASE.NETWORK.CALCULATENETWORK.ERROR.UPS_ADD_BUSBAR_TRANSFO", ParentController.MessagesLocalizer,
                                                            netUps.Name));
                                ok = false;
                            }
                        }
                    }
                }
            }

            // Only UPS units with an exclusive R1 connection go through the later checks. The
            // match is done on the enum name as a string.
            IEnumerable<NetUps> enumUpsIncomming = from x in enumUps where x.ElectricalComponent.R1R2Connection.Value == UpsR1R2Connection.ExclusiveR1.ToString() select x;

            if (enumUpsIncomming.Count() == 0)
            {
                return ok;
            }

            foreach (NetUps netUps in enumUpsIncomming)
            {
                // For an R1 UPS, a missing current solution means the local R1 group found no
                // solution.
                if (netUps.CurrentSolution == null)  // Local group used for R1 case hasn't any solution found
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.Error,
                        new LocalizedMessage("CTRL.USECASE.NETWORK.CALCULATENETWORK.WARNING.CANT_CALCULATE_UPS", ParentController.MessagesLocalizer,
                                                netUps.Name));
                    ok = false;
                }
            }

            //Verify if there is Ups that have not or that have less than one R1 group connected in downstream
            if (ok)
            {
                // With a single exploitation mode, R1 cannot be both open in one mode and closed
                // in another, so the first R1 UPS is reported.
                if (ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.Count == 1)
                {
                    compo = enumUpsIncomming.First();
                    ok = false;
                }
                else
                {
                    foreach (NetUps netUps in enumUpsIncomming)
                    {
                        // Each R1 UPS needs at least one mode with R1 open and one with R1 closed.
                        // The first UPS that fails this is reported and the loop stops.
                        int countOpen = netUps.ExploitationElectricalComponentDictionary.Values.Where(x => ((ExploitationNetUps)x).IsR1Closed.Value == false).Count();
                        int countClose = netUps.ExploitationElectricalComponentDictionary.Values.Where(x => ((ExploitationNetUps)x).IsR1Closed.Value == true).Count();
                        ok = countOpen > 0 && countClose > 0;
                        if (!ok)
                        {
                            compo = netUps;
                            break;
                        }
                    }
                }

                if (!ok)
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.Error,
                        new LocalizedMessage("CTRL.USECASE.NETWORK.CALCULATENETWORK.WARNING.CANT_CALCULATE_UPS", ParentController.MessagesLocalizer, compo.Name));
                }
            }

            //Verify the contraints with the R2.  The R2 group Voltage must be egal to the R1 group Voltage. 
            if (ok)
            {
                foreach (NetUps netUps in enumUpsIncomming)
                {
                    // Different R2 and R1 voltages are allowed only when the UPS solution has an
                    // internal transformer. A UPS with no solution is not flagged here.
                    if (netUps.ElectricalComponent.UR2Propagated.Value != netUps.ElectricalComponent.UR1Propagated.Value)
                    {
                        if (netUps.CurrentSolution != null && !((UpsSolution)netUps.CurrentSolution).HasInternalTransfo)
                        {
                            SendUseCaseMessage(new SizingMessage(netUps.Id, netUps.CurrentSolution.Id,
                                "CTRL.USECASE.NETWORK.CALCULATENETWORK.ERROR.CANT_CALCULATE_UPS_VOLTAGE_ERROR", ParentController.MessagesLocalizer));
                            ok = false;
                        }
                    }
                }
            }

            return ok;
        }
        #endregion |Ups|-----------------------------------------------

        #endregion |Preconditions|-----------------------------------------------

        #region |Method|-----------------------------------------------

        /// <summary>
        /// Launches the UseCaseTreatment() method.
        /// </summary>
        /// <param name="launchParameters"></param>
        /// <returns></returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return UseCaseTreatment();
        }

        /// <summary>
        /// Calculates the network.
        /// </summary>
        /// <returns></returns>
        protected virtual bool UseCaseTreatment()
        {
            // DateTime.Now is taken once and reused both as the cache session key and as the start
            // of the elapsed time, so the reported duration covers the cache setup and the
            // solution search.
            DateTime start = DateTime.Now;
            // The three cache managers share one session key so that the clear step at the end can
            // keep the objects last read in this run and drop the rest. ToLongTimeString has a
            // one-second resolution, so two runs started in the same second get the same key.
            RuntimeDatabaseManager.SolutionCachingManager.CurrentReaderSessionKey = start.ToLongTimeString();
            RuntimeDatabaseManager.DatabaseDataCatchManager.CurrentReaderSessionKey = start.ToLongTimeString();
            RuntimeDatabaseManager.ObjectDataCatchManager.CurrentReaderSessionKey = start.ToLongTimeString();


            ParentController.CurrentProject.NetworkCalculationController = new NetworkCalculationController();
            ParentController.CurrentProject.NetworkCalculationController.PowerComboSizingController = PowerComboSizingController;
            ParentController.CurrentProject.NetworkCalculationController.TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError = ParentController.TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError;
            ParentController.CurrentProject.NetworkCalculationController.PECorrectionFactor = ParentController.PECorrectionFactor;

            // Manual choices are copied into the project parameter dictionary before
            // BuildComponentCalculationDictionary reads that dictionary, so that user choices take
            // part in this calculation.
            TakeCareOfManualChoice();

            ParentController.CurrentProject.NetworkCalculationController.Functionnalities = _functionnalities;

            // This step receives the project dictionary filled by TakeCareOfManualChoice. A false
            // result stops the use case before any solution search, leaves IsSizingResultValid
            // unchanged and skips the cache clearing at the end.
            bool calculationParameterComponentDictionaryChanged = ParentController.CurrentProject.NetworkCalculationController.BuildComponentCalculationDictionary(ParentController.CurrentProject.CurrentElectricalNetwork, ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary);

            if (!calculationParameterComponentDictionaryChanged)
            {
                RuntimeDatabaseManager.SolutionCachingManager.CurrentReaderSessionKey = null;
                RuntimeDatabaseManager.DatabaseDataCatchManager.CurrentReaderSessionKey = null;
                RuntimeDatabaseManager.ObjectDataCatchManager.CurrentReaderSessionKey = null;
                RcdSolutionRepository.Instance.CurrentRcdPreferenceList.Clear();
                return false;
            }
            // The controller's rebuilt dictionary replaces the project one, so the next run starts
            // from it.
            ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary = ParentController.CurrentProject.NetworkCalculationController.CalculationParameterComponentDictionary;

            // The protection settings below are initialized even when this returns false, so that
            // every solution found still gets its settings.
            bool success = ParentController.CurrentProject.NetworkCalculationController.FindComponentSolutions(ParentController.CurrentProject.CurrentElectricalNetwork, null);

            // in case of solution locked we have to enable inputs editing for this parameters
            foreach (ElectricalNetworkComponent networkComponent in ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                // This cast is taken before the type test. For a circuit breaker or fuse
                // combination unit with a solution, the loop below expects that solution to be a
                // SwitchgearSolution.
                SwitchgearSolution switchSolution = networkComponent.CurrentSolution as SwitchgearSolution;
                if (networkComponent is NetCircuitBreaker || networkComponent is NetFuseCombinationUnit)
                {
                    if (networkComponent.CurrentSolution != null)
                    {
                        foreach (ITrippingCurve curve in switchSolution.ANSI5051TrippingCurves)
                        {
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting.ThermalSettings);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting.MagneticSettings);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting.InstantaneousSettings);
                        }
                    }
                }

                // RCD case
                IHasRcdResult rcdOwner = networkComponent as IHasRcdResult;
                if (rcdOwner != null)
                {
                    if (rcdOwner.RcdSizingResult != null)
                    {
                        if (rcdOwner.RcdSizingResult.CurrentSolution != null)
                        {
                            if (rcdOwner.RcdSizingResult.CurrentSolution.RcdCurve != null)
                            {
                                ParentController.InitializeComponentElectricalPropertiesDelegate(rcdOwner.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                                ParentController.InitializeComponentElectricalPropertiesDelegate(rcdOwner.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.SensitivitySettings);
                                ParentController.InitializeComponentElectricalPropertiesDelegate(rcdOwner.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.TempoSettings);
                            }
                        }
                    }
                }

                // MV protection case
                if (networkComponent is NetMVProtection)
                {
                    MVProtectionSolution protectionSolution = networkComponent.CurrentSolution as MVProtectionSolution;
                    if (protectionSolution != null)
                    {
                        ICurve curve = protectionSolution.RelayCurve;
                        if (curve != null)
                        {
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.MVRelayProtectionFunctionSetting);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.MVRelayProtectionFunctionSetting.FirstFragmentSettings);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.MVRelayProtectionFunctionSetting.SecondFragmentSettings);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.MVRelayProtectionFunctionSetting.ThirdFragmentSettings);
                            ParentController.InitializeComponentElectricalPropertiesDelegate(curve.MVRelayProtectionFunctionSetting.FourthFragmentSettings);
                        }
                    }
                }
            }

            DateTime end = DateTime.Now;
            // Elapsed time is reported in seconds only on success, for example start 10:00:01.2
            // and end 10:00:03.7 give 2.5 s.
            TimeSpan process = new TimeSpan(end.Ticks - start.Ticks);
            if (success)
            {
                ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = true;
                SendUseCaseMessage(new SizingMessage(Guid.Empty, Guid.Empty, "CRTL.NetworkSizing.SizingOk",
                    ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(
                    process.TotalSeconds, Power10Ratio.One, MksaUnit.TimeInSecond)));
            }
            else
            {
                ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = false;
            }

            // We clear the cache here
            RuntimeDatabaseManager.SolutionCachingManager.ClearCacheExceptLasRetrievedObject(RuntimeDatabaseManager.SolutionCachingManager.CurrentReaderSessionKey);
            // The session key read here is the one from SolutionCachingManager; all three managers
            // were given the same start.ToLongTimeString() value, so it matches each manager's own
            // key.
            RuntimeDatabaseManager.DatabaseDataCatchManager.ClearCacheExceptLasRetrievedObject(RuntimeDatabaseManager.SolutionCachingManager.CurrentReaderSessionKey);
            RuntimeDatabaseManager.ObjectDataCatchManager.ClearCacheExceptLasRetrievedObject(RuntimeDatabaseManager.SolutionCachingManager.CurrentReaderSessionKey);

            // The keys are reset to null after clearing so that later reads outside a calculation
            // are not bound to this run's session.
            RuntimeDatabaseManager.SolutionCachingManager.CurrentReaderSessionKey = null;
            RuntimeDatabaseManager.DatabaseDataCatchManager.CurrentReaderSessionKey = null;
            RuntimeDatabaseManager.ObjectDataCatchManager.CurrentReaderSessionKey = null;

            // The RCD preference list is cleared on every finished run, successful or not, so one
            // calculation's preferences do not carry into the next.
            RcdSolutionRepository.Instance.CurrentRcdPreferenceList.Clear();

            return success;
        }

        /// <summary>
        /// Marks each component whose choice is manual, or whose curve is locked, as manual sizing in the project parameter
        /// dictionary, and clears the mark of the others. The dictionary is created if it is null,
        /// and the entry is added if a manual component has none.
        /// </summary>
        private void TakeCareOfManualChoice()
        {
            foreach (ElectricalNetworkComponent component in ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                if (component.SizingResult != null)
                {
                    ComponentSizingResult sizingResult = component.SizingResult;
                    // Unlocking a manual choice sets Autosize, which frees the entry again (else branch);
                    // a locked curve (ManualAlernateSolutionChoice) keeps its solution and settings.
                    if (sizingResult.IsManualChoice || sizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice)
                    {
                        if (ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary == null)
                        {
                            ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary = new Dictionary<Guid, CalculationParameterComponent>();
                        }

                        CalculationParameterComponent paramComponent;
                        if (ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.ContainsKey(component.Id))
                        {
                            paramComponent = ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary[component.Id];
                        }
                        else
                        {
                            paramComponent = new CalculationParameterComponent();
                            ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.Add(component.Id, paramComponent);
                        }

                        paramComponent.IsManualSizing = true;
                        // The component's current sizing result is linked into the entry, so the
                        // calculation sees the user's choice.
                        paramComponent.ComponentSizingResult = component.SizingResult;
                    }
                    else if (ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary != null
                        && ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.ContainsKey(component.Id))
                    {
                        ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary[component.Id].IsManualSizing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the post conditions.
        /// </summary>
        /// <param name="launchParameters">The launch parameters.</param>
        /// <returns></returns>
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            return base.CheckPostConditions(launchParameters);
        }

        #endregion |Method|--------------------------------------------

        #region |Function|------------------------------------------------

        /// <summary>
        /// For surge arresters inside a power transformer block, locks the circuit breakers of the
        /// same block. This applies when the arrester's solution is locked or its choice is not
        /// ManualChoice.
        /// </summary>
        private void LockCircuitBreakerAssociatedWithSurgeArrester()
        {
            foreach (NetSurgeArrester netSurgeArrester in ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values.OfType<NetSurgeArrester>())
            {
                if (netSurgeArrester.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.PowerTransformer && netSurgeArrester.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.SurgeArrester)
                {
                    if (netSurgeArrester.SizingResult.CalculatedSolutionLocked || netSurgeArrester.SizingResult.SolutionChoiceType != SolutionChoiceTypeEnumeration.ManualChoice)
                    {
                        FunctionalBlock block = netSurgeArrester.OwnerFunctionalBlock;
                        List<ElectricalNetworkComponent> compoList = block.SortedElectricalComponents();
                        foreach (NetCircuitBreaker compo in compoList.OfType<NetCircuitBreaker>())
                        {
                            LockComponent(compo, netSurgeArrester.SizingResult.CalculatedSolutionLocked);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Locks the RCD inputs and RCD sizing result when an RCD is requested and solutions exist,
        /// then always handles the component's own sizing result. A null component does nothing.
        /// </summary>
        private static void LockComponent(ElectricalNetworkComponent networkComponent, bool calculatedSolutionLocked)
        {
            if (networkComponent == null)
            {
                return;
            }

            IHasRcdResult rcdOwner = networkComponent as IHasRcdResult;
            if (rcdOwner != null)
            {
                if (rcdOwner.RcdSizingResult != null)
                {
                    if (rcdOwner.RcdSizingResult.CalculatedSolutionLocked == false)
                    {
                        if (rcdOwner.RcdSizingResult != null)
                        {
                            if (rcdOwner.RcdSizingResult.SolutionList.Count > 0)
                            {
                                IRcdOwner rcdComponent = (IRcdOwner)networkComponent.ElectricalComponent;
                                if (rcdComponent != null)
                                {
                                    if (rcdComponent.RcdRequested)
                                    {
                                        if (networkComponent.ElectricalComponent is IRcdOwner)
                                        {
                                            foreach (ElectricalProperty property in rcdComponent.ObtainRcdElectricalPropertiesList())
                                            {
                                                property.InputMode = InputMode.Locked;
                                            }
                                        }
                                        LockComponent(rcdOwner.RcdSizingResult, calculatedSolutionLocked);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            LockComponent(networkComponent.SizingResult, calculatedSolutionLocked);
        }

        /// <summary>
        /// Only ManualChoice results change. They become ManualSolution and take on the arrester's
        /// lock flag, and results of any other type are left as they are.
        /// </summary>
        private static void LockComponent(ComponentSizingResult sizingResult, bool calculatedSolutionLocked)
        {
            if (sizingResult == null)
            {
                return;
            }

            if (sizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualChoice)
            {
                sizingResult.CalculatedSolutionLocked = calculatedSolutionLocked;
                sizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.ManualSolution;
            }
        }

        #endregion |Function|---------------------------------------------

        /// <summary>
        /// Lauches this use case.
        /// </summary>
        /// <returns>True if OK else False.</returns>
        public bool LaunchUseCase()
        {
            return LaunchUseCase(new object[0]);
        }
    }
}
