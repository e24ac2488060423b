using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Handles transformer property edits: reselects the transformer, spreads Ra across the
    /// subnetwork, and keeps Pr and Ukr consistent with each other.
    /// </summary>
    public class UseCaseChangePropertyPowerTransformer : UseCaseChangeProperty
    {
        #region constructor
        public UseCaseChangePropertyPowerTransformer(KernelController theParentController)
            : base(theParentController)
        {
        }
        #endregion

        protected override bool CheckComponentType(ElectricalEquipment.ElectricalProperties.IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(PowerTransformer));
        }

        /// <summary>
        /// Connection input and output can't be edited on the FranceNfc transformer; every other
        /// edit is allowed.
        /// </summary>
        public override bool CheckPreconditions(ElectricalEquipment.ElectricalProperties.IHasElectricalProperty ownerComponent, ElectricalEquipment.ElectricalProperties.ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            bool result = true;

            PowerTransformer powerTransformer = ownerComponent as PowerTransformer;
            if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.ConnectionInput"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.ConnectionOutput")
            {
                result = !(powerTransformer is ElectricalEquipment.FranceNfc.PowerTransformer);
            }
    
            return result;
        }

        protected override bool UseCaseTreatment(ElectricalEquipment.ElectricalProperties.IHasElectricalProperty ownerComponent, ElectricalEquipment.ElectricalProperties.ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            bool result = true;

            // The new value is stored first, so the transformer choice and the Pr/Ukr checks below
            // see the edited value.
            SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);

            // Each of these keys feeds transformer selection, so the choice is run again and its
            // result becomes the use case result.
            if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Vr"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.Insulation"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.Sr"
                || theElectricalPropertyToModify.Key == "EC.CMP.ATT.Sr"
                || theElectricalPropertyToModify.Key == "EC.TR2.ATT.LossesType"
                || theElectricalPropertyToModify.Key == "EC.CMP.ATT.CoherenceMode")
            {
                UseCaseChoicePowerTransformer theUseCaseChoicePowerTransformer = (UseCaseChoicePowerTransformer)this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoicePowerTransformer);
                result = theUseCaseChoicePowerTransformer.LaunchUseCase(ownerComponent);
            }

            // Ra is copied to every bonding point of the subnetwork fed by this transformer.
            if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Ra")
            {
                DoubleElectricalProperty theNewElectricalProperty = theElectricalPropertyToModify as DoubleElectricalProperty;
                ElectricalNetworkComponent theElectricalNetworkComponent = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id);
                SetRaToComponents(this, theElectricalNetworkComponent, theNewElectricalProperty.Value, theNewElectricalProperty.ShortLabel, theNewElectricalProperty.DisplayedValue);
            }
            if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Ukr" ||
                theElectricalPropertyToModify.Key == "EC.CMP.ATT.Pr" ||
                theElectricalPropertyToModify.Key == "EC.TR2.ATT.Uit0" ||
                theElectricalPropertyToModify.Key == "EC.TR2.ATT.VrOutputNoLoad")
            {
                NetPowerTransformer theNetPowerTransformer = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as NetPowerTransformer;
                PowerTransformer powerTransformer = ownerComponent as PowerTransformer;
                if (powerTransformer != null)
                {
                    // When Z1 falls below R1 the impedance data contradict each other, so the
                    // other value of the Ukr/Pr pair is pulled back.
                    if (powerTransformer.Z1.Value < powerTransformer.R1.Value)
                    {           
                        if (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Ukr")
                        {
                            // The impedance is turned back into a power with the base impedance
                            // (un/Sr)^2. Example: un = 400, Sr = 400000 gives 0.4, squared 0.16,
                            // so Z1 = 0.016 gives 0.1.
                            double un = powerTransformer.VrOutputNoLoad.Value;
                            double stherique = powerTransformer.Sr.Value;
                            double z1 = powerTransformer.Z1.Value / Math.Pow((un / stherique), 2);
                            // The result is capped at the Pr maximum before the message and the
                            // assignment.
                            if (z1 > powerTransformer.Pr.Maximum)
                            {
                                z1 = powerTransformer.Pr.Maximum;
                            }
                            if (theNetPowerTransformer != null)
                            {
                                // The message is only sent when the transformer has a network
                                // component, because it needs that component's name.
                                this.SendUseCaseMessage("CTRL.USECASE.COMPONENT.POWERTRANSFORMER.PkrT.UkrChanged", MessageBehavior.DisplayMsgBoxInformative, theNetPowerTransformer.Name, ElectricalPropertyBuilder.Build(z1, Power10Ratio.Kilo, MksaUnit.W), powerTransformer.Pr);
                            }
                            // Stored 1 % below the limit so that Pr stays under it. Example: 1000
                            // becomes 990.
                            powerTransformer.Pr.Value = z1 - (z1 / 100);
                        }
                        else if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Pr")
                        {
                            double un = powerTransformer.VrOutputNoLoad.Value;
                            double stherique = powerTransformer.Sr.Value;
                            // Short-circuit voltage in percent from R1: R1*Sr*100/un^2. Example:
                            // R1 = 0.004, Sr = 400000, un = 400 gives 1.0.
                            double pkr = powerTransformer.R1.Value * stherique * 100 / Math.Pow((un), 2);
                            // Raised by 1 % so that Ukr stays above the limit, then capped at the
                            // Ukr maximum.
                            pkr += pkr / 100;
                            if (pkr > powerTransformer.Ukr.Maximum)
                            {
                                pkr = powerTransformer.Ukr.Maximum;
                            }
                            if (theNetPowerTransformer != null)
                            {
                                this.SendUseCaseMessage("CTRL.USECASE.COMPONENT.POWERTRANSFORMER.Ukr.PkrTChanged", MessageBehavior.DisplayMsgBoxInformative, theNetPowerTransformer.Name, ElectricalPropertyBuilder.Build(pkr, Power10Ratio.Unit, MksaUnit.Percentage), powerTransformer.Ukr);
                            }
                            powerTransformer.Ukr.Value = pkr;
                        }
                    }
                    // Marks the transformer as holding alternate results after any of these four
                    // keys, whether or not a value was corrected.
                    powerTransformer.WriteIsAlternateResult(true);
                }
            }

            return result;
        }

        /// <summary>
        /// Set the Ra for all the NetBonding of the subnetwork if they not already have the same value
        /// </summary>
        public static void SetRaToComponents(KernelUseCase theKernelUseCase, ElectricalNetworkComponent theElectricalNetworkComponent, double theNewRa, string shortLabelRa, string displayRaValue)
        {
            // Set only when an IT earthing component actually gets a new Ra; only then is the user
            // told.
            bool changed = false;
            if (theElectricalNetworkComponent != null)
            {
                // The subnetwork's low-voltage sources are found by looking upstream from the
                // first connected output terminal.
                List<ElectricalNetworkComponent> aSubNetworkLowVoltageSources = Propagate.GetSubNetworkLowVoltageSources(theKernelUseCase.ParentController.CurrentProject.CurrentElectricalNetwork, null
                    , theElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.OutputTerminal)
                    , NetworkLookDirectionEnumeration.UpNetwork).ElectricalNetworkComponentDictionary.Values.ToList();

                foreach (ElectricalNetworkComponent anElectricalNetworkComponent in aSubNetworkLowVoltageSources)
                {
                    IConnectedToEquipotentialBounding connectedToEquipotentialBounding = anElectricalNetworkComponent.ElectricalComponent as IConnectedToEquipotentialBounding;
                    // Components that already hold the same Ra are left alone, so they don't
                    // trigger the message.
                    if (connectedToEquipotentialBounding != null && connectedToEquipotentialBounding.Ra.Value != theNewRa)
                    {
                        connectedToEquipotentialBounding.Ra.Value = theNewRa;
                        if (connectedToEquipotentialBounding.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
                        {
                            changed = true;
                        }
                    }
                }
            }
            if (changed)
            {
                theKernelUseCase.SendUseCaseMessage("CTRL.USECASE.COMPONENT.Ra.RaAppliedToOtherComponents", ElectricalPropertyBuilder.Build(displayRaValue),
                    ElectricalPropertyBuilder.Build(shortLabelRa));
            }
        }
    }
}
