using System;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    /// <summary>
    /// Use case "ChangePropertyLVNetworkFeeder"
    /// </summary>
    public class UseCaseChangePropertyLVNetworkFeeder : UseCaseChangeProperty
    {
        /// <summary>
        /// Initializes a new instance of the UseCaseChangePropertyLVNetworkFeeder class for the controller theParentController.
        /// </summary>
        /// <param name="theParentController">The inherited controller.</param>
        public UseCaseChangePropertyLVNetworkFeeder(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// It checks the preconditions.
        /// </summary>
        /// <param name="ownerComponent">The owner component.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">The optional parameters.</param>
        /// <returns>
        /// True or False.
        /// </returns>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Any rejection below leaves this false, and the end of the method then re-dispatches
            // the property so the edit reverts to its previous value.
            bool retValue = true;

            LVNetworkFeeder fdr = ownerComponent as LVNetworkFeeder;
            switch (theElectricalPropertyToModify.Key)
            {
                case "EC.LVNF.ATT.IsEquipotentialBonding":
                    {
                        if (fdr != null)
                        {
                            // The bonding rule applies only when the feeder sits on a NetSource in
                            // the network; otherwise the edit passes unchecked.
                            NetSource source = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(fdr.Id) as NetSource;
                            if (source != null)
                            {
                                bool isEquipotentialBonding = Convert.ToBoolean(theNewValueToSet, CultureInfo.CurrentCulture);
                                // Switching bonding on is always accepted; only switching it off
                                // is checked against the first busbar downstream.
                                if (!isEquipotentialBonding)
                                {
                                    NetBusbar downstreamBusbar = FindDownstreamConnectedOtherFunctionalBlockComponent(source) as NetBusbar;
                                    if (downstreamBusbar != null)
                                    {
                                        Busbar downstreamElectricalBusbar = downstreamBusbar.ElectricalComponent;
                                        // The comparison is by enumeration name: a bonded busbar
                                        // carries "EquipotentialBounding" and blocks the change.
                                        if (downstreamElectricalBusbar != null && downstreamElectricalBusbar.EquipotentialBoundingTypeOf.Value.ToString() == EarthConnectionTypeOfEnumeration.EquipotentialBounding.ToString())
                                        {
                                            SendUseCaseMessage("CTRL.USECASE.COMPONENT.LVNetworkFeeder.POLARITY.NoEquipotentialBoundingOnDownstreamBusbar");
                                            retValue = false;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }

                case "EC.LVNF.ATT.TypeOf":
                    {
                        if (fdr != null)
                        {
                            // Enum.Parse throws if the new value is not a defined name of
                            // LvFeederTypeofSourceEnumeration, and the cast throws if the value is
                            // not a string.
                            LvFeederTypeofSourceEnumeration feederType = (LvFeederTypeofSourceEnumeration)Enum.Parse(typeof(LvFeederTypeofSourceEnumeration), (string)theNewValueToSet);

                            SystemEarthingArrangementEnumeration se = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), fdr.SystemEarthingArrangement.Value);
                            // A UTILITY source is refused under TN or TN_S earthing; the same rule
                            // is enforced from the other side when the earthing arrangement is
                            // edited.
                            if (se == SystemEarthingArrangementEnumeration.TN || se == SystemEarthingArrangementEnumeration.TN_S)
                            {
                                if (feederType == LvFeederTypeofSourceEnumeration.UTILITY)
                                {
                                    retValue = false;
                                    SendUseCaseMessage("SRPController.UseCaseChoiceLVNetworkFeeder.Error.TypeOfIsNotAllowed"); // "Such source can not be utility in TN earthing system")
                                }
                            }

                            // The cable default below is changed only when the check above has
                            // accepted the edit.
                            SourceBlock block;
                            // If no network component matches the feeder id, reading
                            // OwnerFunctionalBlock throws before the null check on the block.
                            block = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(fdr.Id).OwnerFunctionalBlock as SourceBlock;
                            if (retValue && block != null)
                            {
                                Cable cable;
                                cable = block.FirstLVWiringSystemItem.ElectricalComponent as Cable;
                                if (cable != null)
                                {
                                    // A UTILITY source defaults its first cable to NE polarity;
                                    // every other source type defaults to N.
                                    if (feederType == LvFeederTypeofSourceEnumeration.UTILITY)
                                    {
                                        cable.DefaultConductorsPolarity = PolarityEnumeration.NE;
                                    }
                                    else
                                    {
                                        cable.DefaultConductorsPolarity = PolarityEnumeration.N;
                                    }
                                }
                            }
                        }

                        break;
                    }

                case "EC.CMP.ATT.SystemEarthingArrangement":
                    {
                        if (fdr != null)
                        {
                            // The current source type comes from the feeder, and the proposed
                            // earthing arrangement comes from the new value, which mirrors the
                            // TypeOf case.
                            var feederType = (LvFeederTypeofSourceEnumeration)Enum.Parse(typeof(LvFeederTypeofSourceEnumeration), fdr.TypeOf.Value);
                            if (feederType == LvFeederTypeofSourceEnumeration.UTILITY)
                            {
                                var se = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), (string)theNewValueToSet);
                                if (se == SystemEarthingArrangementEnumeration.TN_S || se == SystemEarthingArrangementEnumeration.TN)
                                {
                                    retValue = false;
                                    SendUseCaseMessage("SRPController.UseCaseChoiceLVNetworkFeeder.Error.TypeOfIsNotAllowed"); // "Such source can not be utility in TN earthing system")
                                }
                            }
                        }

                        break;
                    }
            }

            // The property is re-dispatched with its stored value, so the display drops the
            // refused input.
            if (!retValue)
            {
                /* reload the previous value */
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }

            return retValue;
        }

        /// <summary>
        /// It checks if the component to see if it able to accept the use case.
        /// </summary>
        /// <param name="theComponent">The component type.</param>
        /// <returns>True if it can, False if not.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            if (theComponent == null)
            {
                throw new ArgumentNullException("theComponent");
            }

            // Only LVNetworkFeeder owners are handled by this use case.
            return this.CheckElectricalComponentWithType(theComponent, typeof(LVNetworkFeeder));
        }

        /// <summary>
        /// It launches the treatment of the current use case.
        /// </summary>
        /// <param name="ownerComponent">The component </param>
        /// <param name="theElectricalPropertyToModify">The electrical property to set a value.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">Optional parameters for subclasses.</param>
        /// <returns>
        /// True if the value has been set, False elsewhere.
        /// </returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Ir USER
            var lvNetworkFeeder = ownerComponent as LVNetworkFeeder;
            switch (theElectricalPropertyToModify.Key)
            {
                // The low-current warning is evaluated before the base class stores the value,
                // using the raw new value.
                case "EC.LVNF.ATT.Ir":
                    this.CheckSizingMessage(lvNetworkFeeder, theNewValueToSet);
                    break;
            }

            // Follow-up work runs only when the base treatment reports that the value was set.
            bool doBeforeExit = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);
            if (doBeforeExit)
            {
                if (theElectricalPropertyToModify.Key == "EC.LVNF.ATT.Ra")
                {
                    // A changed Ra value is passed on through the power transformer use case so
                    // that related components receive it.
                    var theNetComponent = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((IIdentifiable)ownerComponent).Id);
                    var property = theElectricalPropertyToModify as DoubleElectricalProperty;
                    UseCaseChangePropertyPowerTransformer.SetRaToComponents(this, theNetComponent, property.Value, property.ShortLabel, property.DisplayedValue);
                }

                // This runs for every key, but acts only when TypeOf changed.
                TarifJauneCurrentCustomization(ownerComponent, theElectricalPropertyToModify, lvNetworkFeeder);
            }

            return doBeforeExit;
        }

        private void TarifJauneCurrentCustomization(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, LVNetworkFeeder lvNetworkFeeder)
        {
            // The stored value is read back here, so this reflects what the base treatment
            // actually wrote.
            if (theElectricalPropertyToModify.Key == "EC.LVNF.ATT.TypeOf")
            {
                // For UTILITY, Ir is reset to its default and the warning is re-evaluated against
                // that default; for any other type, Ir goes through the locked-property use case
                // instead.
                if (theElectricalPropertyToModify.ReadValue().ToString() == LvFeederTypeofSourceEnumeration.UTILITY.ToString())
                {
                    ((ElectricalComponent)ownerComponent).Ir.WriteDefaultValue(true);
                    this.CheckSizingMessage(lvNetworkFeeder, ((ElectricalComponent)ownerComponent).Ir.DefaultValue);
                }
                else
                {
                    ((UseCaseChangePropertyLocked)this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLocked)).LaunchUseCase(((ElectricalComponent)ownerComponent).Ir, false);
                }
            }
        }

        /// <summary>
        /// Raises, or clears, the "current too low" warning for the source that carries this
        /// feeder. The warning is filtered per functional block id.
        /// </summary>
        private void CheckSizingMessage(LVNetworkFeeder lvNetworkFeeder, object theNewValueToSet)
        {
            if (lvNetworkFeeder != null)
            {
                NetSource netSource = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lvNetworkFeeder.Id) as NetSource;
                if (netSource != null)
                {
                    SizingMessage sizingMessage = null;
                    IComparable[] context = new IComparable[] { netSource.OwnerFunctionalBlock.Id.ToString() };
                    // This unboxes the value directly, so a boxed value that is not a double
                    // throws InvalidCastException.
                    var newDoubleValue = (double)theNewValueToSet;
                    // A zero or negative value never warns. Example: Ir 80 against a max demand of
                    // 100 warns; Ir 0 or Ir 120 does not.
                    if ((newDoubleValue > 0) && (newDoubleValue < netSource.CurrentMaxDemandWithKu))
                    {
                        sizingMessage = new SizingMessage(netSource.Id, Guid.Empty, "SRPController.UseCaseChoiceLVNetworkFeeder.Warning.CurrentToLow", this.ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(theNewValueToSet, Power10Ratio.None, netSource.ElectricalComponent.Ir.MksaUnit), ElectricalPropertyBuilder.Build(netSource.Name, Power10Ratio.None, MksaUnit.LabelWithoutUnit), ElectricalPropertyBuilder.Build(netSource.CurrentMaxDemandWithKu, Power10Ratio.None, netSource.ElectricalComponent.Ir.MksaUnit));
                    }

                    if (sizingMessage == null)
                    {
                        // When no warning applies, the filter for this block's context is removed
                        // so a warning raised earlier can no longer be suppressed.
                        MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceLVNetworkFeeder.Warning.CurrentToLow", context);
                    }
                    else
                    {
                        sizingMessage.SetContext(context);

                        KernelUseCase.SendUseCaseMessage(sizingMessage);

                        // The message is sent first, then filtered for this context and recorded
                        // in the source's sizing results.
                        MessagesNotifier.Instance.MessageFiltering.AddFilter(sizingMessage.Identifier, sizingMessage.GetContext());
                        netSource.SizingResult.SizingMessageCollection.Add(sizingMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Finds a downstream connected other functional block component.
        /// </summary>
        /// <param name="theNetComponent">The net component.</param>
        /// <returns>
        /// An ElectricalNetworkComponent.
        /// </returns>
        private static ElectricalNetworkComponent FindDownstreamConnectedOtherFunctionalBlockComponent(ElectricalNetworkComponent theNetComponent)
        {
            ElectricalNetworkComponent otherFunctionalBlockElecRoot = null;
            if (theNetComponent != null)
            {
                bool findMore = true;
                while (findMore)
                {
                    ElectricalNetworkComponent downstreamElecCompo = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork.GetOppositeComponent(theNetComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output));
                    if (downstreamElecCompo == null)
                    {
                        findMore = false;
                    }
                    else
                    {
                        // Each step is compared with the block of the previous component, not the
                        // original one; the two are the same while the walk stays inside one
                        // block.
                        if (downstreamElecCompo.OwnerFunctionalBlock.Id != theNetComponent.OwnerFunctionalBlock.Id)
                        {
                            otherFunctionalBlockElecRoot = downstreamElecCompo;
                            findMore = false;
                        }
                    }

                    theNetComponent = downstreamElecCompo;
                }
            }

            return otherFunctionalBlockElecRoot;
        }
    }
}
