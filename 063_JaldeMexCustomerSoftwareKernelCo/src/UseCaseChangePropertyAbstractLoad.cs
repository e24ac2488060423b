using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using PassiveLoad = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PassiveLoad;

namespace JaldeMex.CustomerSoftware.Kernel.Controller {
    /// <summary>
    /// Use case for changing a property of an abstract load
    /// </summary>
    public class UseCaseChangePropertyAbstractLoad : UseCaseChangePropertyManagePhaseBalancing<PolarityChangePhaseBalancer> {

        private bool needPowerPhaseBalancing=false;
        private NewConnectionPhaseBalancer powerPhaseBalancer;

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseChangePropertyAbstractLoad" /> class.
        /// </summary>
        /// <param name="theParentController">Parent controller of this instance</param>
        /// <exception cref="ArgumentNullException"><paramref name="theParentController"/> is null (Nothing in Visual Basic) </exception>
        public UseCaseChangePropertyAbstractLoad(KernelController theParentController)
            : base(theParentController) {
        }
        /// <summary>
        /// Checks the preconditions of the use case (for batch mode).
        /// </summary>
        /// <param name="ownerComponent">The owner equipment of the property.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">The optional parameters.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">
        /// ownerComponent is null (Nothing in Visual Basic)
        /// or theElectricalPropertyToModify is null (Nothing in Visual Basic)
        /// </exception>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters) {
            // Despite its name, this flag means "value accepted"; any failed check sets it to
            // false and stops the change.
            bool isMaxValueOverflow = true;
            string errorMessage = "";
            // The component count must lie in 1..20; for example 0 and 21 are both rejected, each
            // with its own message.
            if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.ComponentCount") {
                // Parsed with the invariant culture so the value does not depend on the user's
                // regional settings.
                int newValue = System.Convert.ToInt32(theNewValueToSet, System.Globalization.CultureInfo.InvariantCulture);
                if (newValue < 1) {
                    errorMessage = ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.LowerStrictly", theNewValueToSet.ToString(), "1", theElectricalPropertyToModify.ShortLabel);
                    isMaxValueOverflow = false;
                }
                // Checked after the lower bound, so a later failure overwrites the earlier
                // message; only one message is ever shown.
                if (newValue > 20) {
                    errorMessage = ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.Greater", theNewValueToSet.ToString(), "20", theElectricalPropertyToModify.ShortLabel);
                    isMaxValueOverflow = false;
                }
            }
            // Under the BelgiumNfc regulation area only, single phase plus neutral plus PE
            // polarity is refused on a load whose earthing arrangement is TNC.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc" && theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity") {
                PassiveLoad passiveLoad = ownerComponent as PassiveLoad;
                // The new polarity is parsed before the load type is tested, so a value that is
                // not a polarity name throws even for non-passive owners.
                if (((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), (string)theNewValueToSet)) == PolarityEnumeration.SinglePhaseNeutralPE && passiveLoad != null) {
                    if (passiveLoad.SystemEarthingArrangement.Value.ToString(System.Globalization.CultureInfo.CurrentCulture) == SystemEarthingArrangementEnumeration.TNC.ToString()) {
                        // send a warning message
                        NetLoad loadInCause = (NetLoad)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(passiveLoad.Id);
                        SendUseCaseMessage("CTRL.USECASE.POLARITY.WrongSEAForPolarity", ElectricalPropertyBuilder.Build(PolarityEnumeration.SinglePhaseNeutralPE), passiveLoad.SystemEarthingArrangement, loadInCause.Name);
                        // This refusal sends its own use case message and leaves errorMessage
                        // empty, so no second out-of-range warning follows.
                        isMaxValueOverflow = false;
                    }
                }
            }

            if (!isMaxValueOverflow) {
                // The range warning is raised only when a message text was built; the polarity
                // refusal has already reported itself.
                if (!string.IsNullOrEmpty(errorMessage)) {
                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, new LocalizedMessage("Message.UseCaseValueOutOfRangeMessage", ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(errorMessage)));
                }
                // Re-raises the change notification on the unchanged property so views fall back
                // to the stored value after a refusal.
                theElectricalPropertyToModify.DispatchPropertyChanged();
                return false;
            }

            return base.CheckPreconditions(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
        }

        /// <summary>
        /// Use case treatment
        /// </summary>
        /// <param name="ownerComponent">The owner equipment of the property.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">The optional parameters.</param>
        /// <returns>The success of the use case.</returns>
        ///  <exception cref="ArgumentNullException">
        /// ownerComponent is null (Nothing in Visual Basic)
        /// or theElectricalPropertyToModify is null (Nothing in Visual Basic)
        /// </exception>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, Object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters) {
            // The instance is reused between launches, so the power balancing flag is reset before
            // each treatment.
            needPowerPhaseBalancing=false;
            // Must run before the property is written, since the balancer is initialized from the
            // network state before the polarity change.
            PreparePhaseBalancingBeforeChangingProperty(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
            // The harmonic checks only warn; they never block or alter the edit. A warning is sent
            // only when the flag actually changes.
            if (theElectricalPropertyToModify.Key == "EC.APL.IsHarmonicDistorting") {
                BooleanElectricalProperty isHarmonicDistortingProperty=theElectricalPropertyToModify as BooleanElectricalProperty;
                AbstractPassiveLoad passiveLoad=ownerComponent as AbstractPassiveLoad;
                if (theNewValueToSet!=null){
                    bool isHarmonicDistortingNewValue=(bool)theNewValueToSet;
                    if (passiveLoad!=null && isHarmonicDistortingProperty != null && isHarmonicDistortingProperty.Value != isHarmonicDistortingNewValue){
                        // Turning the flag off while THDi3 is still above zero asks the user to
                        // check the load's distorting parameters.
                        if (!isHarmonicDistortingNewValue){
                             if (passiveLoad.Thdi3.Value>0.0){
                                 ElectricalEquipment.ElectricalComponent ec=ownerComponent as ElectricalEquipment.ElectricalComponent;
                                 NetworkItem nl = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(ec.Id);
                                 SendUseCaseMessage("CTRL.USECASE.THDI.VerifyDistordingLoadParameter",nl.Name);
                             }
                        }else if(passiveLoad.Thdi3.Value==0.0){
                                 ElectricalEquipment.ElectricalComponent ec=ownerComponent as ElectricalEquipment.ElectricalComponent;
                                 NetworkItem nl = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(ec.Id);
                                 SendUseCaseMessage("CTRL.USECASE.THDI.NormallyNonLinearLoadsHaveNonNullThdi",nl.Name);
                        }
                    }
                }
            }else if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.THDi3"){
                DoubleElectricalProperty theThdi3Property=theElectricalPropertyToModify as DoubleElectricalProperty;
                AbstractPassiveLoad passiveLoad=ownerComponent as AbstractPassiveLoad;
                // Direct cast: the new value must be a boxed double, otherwise
                // InvalidCastException is thrown.
                double newValue=(double)theNewValueToSet;
                if (passiveLoad!=null && theThdi3Property != null && theThdi3Property.Value != newValue){
                    // Mirror of the flag checks: a positive THDi3 on a non-distorting load, or
                    // zero on a distorting one, triggers a warning.
                    if (newValue>0.0){
                        if (!passiveLoad.IsHarmonicDistorting.Value){
                            ElectricalEquipment.ElectricalComponent ec=ownerComponent as ElectricalEquipment.ElectricalComponent;
                            NetworkItem nl = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(ec.Id);
                            SendUseCaseMessage("CTRL.USECASE.THDI.NonNullTHDINormallyComesFromNonLinearLoads",nl.Name);
                        }
                    }else if (newValue==0.0 && passiveLoad.IsHarmonicDistorting.Value){
                        ElectricalEquipment.ElectricalComponent ec=ownerComponent as ElectricalEquipment.ElectricalComponent;
                        NetworkItem nl = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(ec.Id);
                        SendUseCaseMessage("CTRL.USECASE.THDI.VerifyDistordingLoadParameter",nl.Name);
                    }
                }
            }else if (theElectricalPropertyToModify.Key=="EC.CMP.ATT.Sr") {
                AbstractPassiveLoad intensityLoad = ownerComponent as AbstractPassiveLoad;
                if (intensityLoad.CoherenceMode.Value!=PassiveLoadInternationalIecCoherenceMode.Mode03.ToString()){
                    intensityLoad.CoherenceMode.Value=PassiveLoadInternationalIecCoherenceMode.Mode03.ToString();
                }
                // Called before the base treatment writes the value, so it reads the value held
                // before this edit.
                PrepareForPowerPhaseBalancing(intensityLoad,theElectricalPropertyToModify);
            }else if (theElectricalPropertyToModify.Key=="EC.CMP.ATT.Pr") {
                AbstractPassiveLoad intensityLoad = ownerComponent as AbstractPassiveLoad;
                if (intensityLoad.CoherenceMode.Value!=PassiveLoadInternationalIecCoherenceMode.Mode02.ToString()){
                    intensityLoad.CoherenceMode.Value=PassiveLoadInternationalIecCoherenceMode.Mode02.ToString();
                }
                PrepareForPowerPhaseBalancing(intensityLoad,theElectricalPropertyToModify);
            }else if (theElectricalPropertyToModify.Key=="EC.CMP.ATT.Ir") {
                AbstractPassiveLoad intensityLoad = ownerComponent as AbstractPassiveLoad;
                if (intensityLoad.CoherenceMode.Value!=PassiveLoadInternationalIecCoherenceMode.Mode01.ToString()){
                    intensityLoad.CoherenceMode.Value=PassiveLoadInternationalIecCoherenceMode.Mode01.ToString();
                }
                PrepareForPowerPhaseBalancing(intensityLoad,theElectricalPropertyToModify);
            }else if (theElectricalPropertyToModify.Key == "EC.APL.IsTerminal") {
                AbstractPassiveLoad passiveLoad = ownerComponent as AbstractPassiveLoad;
                if ((bool)theNewValueToSet && passiveLoad.ContainsMotor.Value) {
                    passiveLoad.ContainsMotor.Value = false;
                }
            }else if (theElectricalPropertyToModify.Key == "EC.APL.ContainsMotor") {
                AbstractPassiveLoad passiveLoad = ownerComponent as AbstractPassiveLoad;
                if ((bool)theNewValueToSet && passiveLoad.IsTerminal.Value) {
                    passiveLoad.IsTerminal.Value = false;
                }
            }
            
            
            // The base treatment writes the property; both balancings run only afterwards, on the
            // updated network.
            bool result =  base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
            // Polarity balancing runs before power balancing.
            ApplyPhaseBalancingIfNeeded();
            // The power balancer was created in PrepareForPowerPhaseBalancing only when this flag
            // was set, so it is not null here.
            if (needPowerPhaseBalancing) {
                powerPhaseBalancer.BalancePhase();
            }
            return result;
        }

        /// <summary>
        /// Check if it is necessary to balance some connections
        /// </summary>
        /// <param name="theAbstractPassiveLoad">The equipmt.</param>
        private void PrepareForPowerPhaseBalancing( AbstractPassiveLoad theAbstractPassiveLoad,ElectricalProperty theElectricalPropertyToModify){
            // Balancing is prepared only when the rating held before the edit is exactly 0, so a
            // load that previously drew no power is rebalanced once it gets a rating.
            if  ( ((DoubleElectricalProperty)theElectricalPropertyToModify).Value==0){
                AbstractLoadBlock alb=((NetLoad)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theAbstractPassiveLoad.Id)).OwnerFunctionalBlock as AbstractLoadBlock;
                // Balancing is needed only when the input is connected and the load polarity and
                // its supply's polarity call for it (the input terminal has taken the load's).
                if (alb.Input.ConnectedConnection!=null && NewConnectionPhaseBalancer.NeedBalancing(((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), (alb.LoadItem.ElectricalComponent.Polarity.Value))),(PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), alb.Input.ConnectedConnection.NetworkComponentOutput.ElectricalComponent.Polarity.Value))){
                    needPowerPhaseBalancing=true;
                    // Reads the power seen at the input before the new rating is applied, which is
                    // what the balancer starts from.
                    JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower inputPower=Propagate.ReadSourceThreePhasePower(ParentController.CurrentProject.CurrentElectricalNetwork,alb.Input) ;
                    powerPhaseBalancer=new NewConnectionPhaseBalancer(alb.Input.ConnectedConnection,inputPower);			
                }
            }
        }
    }
}
