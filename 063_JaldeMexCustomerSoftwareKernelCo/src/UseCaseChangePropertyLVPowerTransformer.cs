using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use Case Change Property LV PowerTransformer
    /// </summary>
    public class UseCaseChangePropertyLVPowerTransformer : UseCaseChangeProperty
    {
        public UseCaseChangePropertyLVPowerTransformer(KernelController theParentController)
            : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(LVLVPowerTransformer));
        }

        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Edits pass by default. Only the Belgian regulation area with a Polarity edit can
            // refuse one.
            var result = true;
            // CheckRules for Polarity/SystemEarthingArrangement coherence
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc" && theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity")
            {
                var theLVLVPowerTransfromer = ownerComponent as LVLVPowerTransformer;
                // The new value must be a string naming a PolarityEnumeration member. Enum.Parse
                // throws for any other name.
                var newPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), (string)theNewValueToSet);
                var se = SystemEarthingArrangementEnumeration.TN_S;

                // Only a change to ZNYN is checked. It is refused when the transformer's earthing
                // arrangement is already TN_S.
                if (newPolarity == PolarityEnumeration.ZNYN && theLVLVPowerTransfromer != null)
                {
                    if (theLVLVPowerTransfromer.SystemEarthingArrangement.Value.ToString(CultureInfo.CurrentCulture) == se.ToString())
                    {
                        var theNetLVLVPowerTransfromer = ((NetLVPowerTransformer)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theLVLVPowerTransfromer.Id));
                        SendUseCaseMessage("CTRL.USECASE.POLARITY.WrongSEAForPolarity",
                           ElectricalPropertyBuilder.Build(PolarityEnumeration.ZNYN),
                           theLVLVPowerTransfromer.SystemEarthingArrangement,
                           theNetLVLVPowerTransfromer.Name);

                        // Dispatching the change on the rejected property lets the view show the
                        // value that was kept again.
                        theElectricalPropertyToModify.DispatchPropertyChanged();

                        result = false;
                    }
                }
            }
            return result;
        }

        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            var result = true;
            // The owner may be the LVLV component, its exploitation connection, or the network
            // transformer itself. All three resolve to the same network object.
            NetLVPowerTransformer theNetLVPowerTransformer = null;
            var theLVLVPowerTransfromer = ownerComponent as LVLVPowerTransformer;
            if (theLVLVPowerTransfromer != null)
                theNetLVPowerTransformer = (NetLVPowerTransformer)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theLVLVPowerTransfromer.Id);
            else
            {
                var connectionLVPowerTransformer = ownerComponent as ExploitationNetLVLVPowerTransformer;
                if (connectionLVPowerTransformer != null)
                    theNetLVPowerTransformer = connectionLVPowerTransformer.OwnerObject as NetLVPowerTransformer;
                if (theNetLVPowerTransformer == null)
                    theNetLVPowerTransformer = ownerComponent as NetLVPowerTransformer;
            }

            // Nothing is written when no network transformer with a component can be found. The
            // result is then still true.
            if (theNetLVPowerTransformer != null && theNetLVPowerTransformer.ElectricalComponent != null)
            {
               
                if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Insulation"
                && theLVLVPowerTransfromer != null

                && theLVLVPowerTransfromer.Sr.IsLocked)
                {
                    // A change of insulation frees a locked Sr so that the rerun of the selection
                    // may choose a new rating. The unlock is reported.
                    theLVLVPowerTransfromer.Sr.WriteIsLockedValue(false);
                    SendUseCaseMessage("Message.Propagation.LockedSrChanged", MessageBehavior.WriteInReport, theNetLVPowerTransformer.Name);
                }

                // Air temperatures above 40 are still accepted, but a note is written to the
                // report.
                if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.AmbientTemperatureAir" && (double)theNewValueToSet > 40)
                {
                    SendUseCaseMessage(theNetLVPowerTransformer.Id, "CTRL.USECASE.LVLVPowerTransformer.AmbiantTemperature.Celcius", MessageBehavior.WriteInReport);
                }

                // The value is written before the Type branch and the selection rerun, because
                // both read the new value from the component.
                SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);

                // This branch reads properties of theLVLVPowerTransfromer. It therefore expects
                // the owner to be the LVLV component.
                if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Type")
                {
                    if (((string)theElectricalPropertyToModify.ReadValue()) == PowerTransformerType.Refer.ToString())
                    {
                        // For a Refer type the earthing arrangement copies the primary side and
                        // the primary polarity copies the secondary. Both are then read-only. Any
                        // other type makes both editable again but keeps their copied values.
                        theLVLVPowerTransfromer.SystemEarthingArrangement.InputMode = InputMode.ReadOnly;
                        theLVLVPowerTransfromer.SystemEarthingArrangement.Value = theLVLVPowerTransfromer.PrimarySystemEarthingArrangement.Value;
                        theLVLVPowerTransfromer.PrimaryPolarity.InputMode = InputMode.ReadOnly;
                        theLVLVPowerTransfromer.PrimaryPolarity.Value = theLVLVPowerTransfromer.Polarity.Value;
                    }
                    else
                    {
                        theLVLVPowerTransfromer.SystemEarthingArrangement.InputMode = InputMode.Editable;
                        theLVLVPowerTransfromer.PrimaryPolarity.InputMode = InputMode.Editable;
                    }

                    // Only a busbar on the first connected cubicle (or output) terminal is kept in step. Any
                    // other opposite component is ignored.
                    var theConnectedObject = ElectricalNetwork.GetOppositeComponent(theNetLVPowerTransformer.AllTerminals.GetFirstConnectedTerminal(TerminalType.Cubicle) ?? theNetLVPowerTransformer.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output)) as NetBusbar;
                    if (theConnectedObject != null)
                    {
                        // A Refer type makes the busbar follow the project, unless the busbar's
                        // setting is locked. Any other type resets the busbar to Unknown, removing
                        // a lock first and reporting it with the previous label.
                        if (theNetLVPowerTransformer.ElectricalComponent.Type.ToString() == PowerTransformerType.Refer.ToString())
                        {
                            if (theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.Value.ToString() != EarthConnectionTypeOfEnumeration.AccordingToProject.ToString() &&
                                !theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.IsLocked)
                            {
                                theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.Value = EarthConnectionTypeOfEnumeration.AccordingToProject.ToString();
                            }
                        }
                        else if (theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.Value.ToString() != EarthConnectionTypeOfEnumeration.Unknown.ToString())
                        {
                            // If property EquipotentialBoundingTypeOf was locked, the lock have to be removed and a message have to be emitte
                            var theLabelBusbarEquipontential = theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.DisplayedValue;
                            if (theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.IsLocked)
                            {
                                theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.IsLocked = false;
                                SendUseCaseMessage("CTRL.USECASE.COMPONENT.BUSBAR.EquipotentialBounding.EarthingSystemLockedSourceChanged",
                                    theConnectedObject.Name, theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf,
                                    ElectricalPropertyBuilder.Build(theLabelBusbarEquipontential));
                            }
                            theConnectedObject.ElectricalComponent.EquipotentialBoundingTypeOf.Value = EarthConnectionTypeOfEnumeration.Unknown.ToString();
                        }
                    }
                }

                if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Vr" || theElectricalPropertyToModify.Key == "EC.TR2.ATT.Insulation"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.Sr"
                || theElectricalPropertyToModify.Key == "EC.CMP.ATT.Sr"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.LossesType"
                || theElectricalPropertyToModify.Key == "EC.CMP.ATT.CoherenceMode"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.Type"
                || theElectricalPropertyToModify.Key == "EC.CMP.ATT.AmbientTemperatureAir")
                {

                    // The selection's return value replaces the result of this treatment for every
                    // key in this list.
                    result = ((UseCaseChoiceLVLVPowerTransformer)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceLVPowerTransformer))
                   .LaunchUseCase(ownerComponent);
                }

                if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Ra")
                {
                    // The Ra value is passed on to the related components through the shared power
                    // transformer use case.
                    var theRaProperty = theElectricalPropertyToModify as DoubleElectricalProperty;
                    var electricalComponent = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((IIdentifiable)ownerComponent).Id);
                    UseCaseChangePropertyPowerTransformer.SetRaToComponents(this, electricalComponent, theRaProperty.Value, theRaProperty.ShortLabel, theRaProperty.DisplayedValue);
                }
                // Calcul the Pktr if Ukr is changed : Pktr  = (Ukr /(Ustr/Sr)²)et le remis dans [0,var.max]
                //                             if Pktr is changed : Ukr = (Pktr *Sr²) / Ustr² et le remis dans [0,var.max]
                if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Ukr"
                    || theElectricalPropertyToModify.Key == "EC.CMP.ATT.Pr"
                    || theElectricalPropertyToModify.Key == "EC.TR2.ATT.Uit0"
                    || theElectricalPropertyToModify.Key == "EC.TR2.ATT.VrOutputNoLoad")
                {
                    if (theLVLVPowerTransfromer != null)
                    {
                        var Z = theLVLVPowerTransfromer.Z1.Value;
                        var R = theLVLVPowerTransfromer.R1.Value;
                        // Pr or Ukr is re-derived only while Z1 is below R1. Otherwise the edited
                        // value stands and only the alternate-result flag is set.
                        if (Z < R)
                        {
                            var Ustr = theLVLVPowerTransfromer.VrOutputNoLoad.Value;
                            var Sr = theLVLVPowerTransfromer.Sr.Value;

                            if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Ukr")
                            {
                                // Derives Pr from Z. With Z = 0.02, Ustr = 400 and Sr = 100000,
                                // Ustr/Sr = 0.004, its square is 1.6e-5, and Pr = 1250. The result
                                // is capped at Pr.Maximum before it is reported.
                                double UkrCalcul = Z / Math.Pow(Ustr / Sr, 2);
                                if (UkrCalcul > theLVLVPowerTransfromer.Pr.Maximum)
                                {
                                    UkrCalcul = theLVLVPowerTransfromer.Pr.Maximum;
                                }
                                SendUseCaseMessage("CTRL.USECASE.COMPONENT.LVLVPOWERTRANSFORMER.PkrT.UkrChanged", MessageBehavior.WriteInReport
                                    , theNetLVPowerTransformer.Name, ElectricalPropertyBuilder.Build(UkrCalcul, Power10Ratio.KILO, MksaUnit.W), theLVLVPowerTransfromer.Pr);
                                // The stored value is 1% below the reported one. With 1250
                                // reported, Pr becomes 1237.5.
                                theLVLVPowerTransfromer.Pr.Value = UkrCalcul - UkrCalcul / 100;
                            }
                            else if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Pr")
                            {
                                // Derives Ukr from the resistance. With R1 = 0.016, Sr = 100000
                                // and Ustr = 400, this gives 0.016 × 100000 × 100 / 160000 = 1.0.
                                // The next line raises it to 1.01, and the result is capped at
                                // Ukr.Maximum.
                                double PkrCalcul = theLVLVPowerTransfromer.R1.Value * Sr * 100 / Math.Pow(Ustr, 2);
                                PkrCalcul = PkrCalcul + (PkrCalcul / 100); // Add the 1% to have the same value that is display in the main view
                                if (PkrCalcul > theLVLVPowerTransfromer.Ukr.Maximum)
                                {
                                    PkrCalcul = theLVLVPowerTransfromer.Ukr.Maximum;
                                }
                                SendUseCaseMessage("CTRL.USECASE.COMPONENT.LVLVPOWERTRANSFORMER.Ukr.PkrTChanged", MessageBehavior.WriteInReport
                                    , theNetLVPowerTransformer.Name, ElectricalPropertyBuilder.Build(PkrCalcul, Power10Ratio.ONE, MksaUnit.Percentage), theLVLVPowerTransfromer.Ukr);
                                theLVLVPowerTransfromer.Ukr.Value = PkrCalcul;
                            }

                        }
                        // This is set whenever one of these four keys is edited on an LVLV
                        // transformer, whether or not a value was re-derived.
                        theLVLVPowerTransfromer.WriteIsAlternateResult(true);
                    }
                }
            }
            return result;
        }

    }
}
