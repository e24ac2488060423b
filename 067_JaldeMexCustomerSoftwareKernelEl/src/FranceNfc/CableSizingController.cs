namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    using Cable = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable;
    using CableNormativeElement = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.CableNormativeElement;
    using NeutralResourcesFactory = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesFactory;
    using NfcResourcesFactory = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities.ElectricalResourcesFactory;

    /// <summary>
    /// Encapsulates a sizing controller for cables.
    /// </summary>
    public class CableSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.CableSizingController
    {
        /// <summary>
        /// Nfc cable normative data.
        /// </summary>
        private readonly CableNormativeElement nfcCableNormative;

        #region Properties
        /// <summary>
        /// Gets the cable to size.
        /// </summary>
        protected new Cable CableToSize => base.CableToSize as Cable;

        /// <summary>
        /// Gets the nfc cable normative.
        /// </summary>
        protected CableNormativeElement CableNormativeElement => this.nfcCableNormative;

        /// <summary>
        /// Gets the result from cable sizing process.
        /// </summary>
        public new CableSolution CurrentCableSolution => base.CurrentCableSolution;
        #endregion Properties

        /// <summary>
        /// Gets the maximum normative section.
        /// </summary>
        protected override double MaxNormativeSection
        {
            get
            {
                // Indent and Unindent are paired around the lookup; an exception in between skips
                // Unindent.
                Logger.Indent();
                // The core count must be determined before NumberOfCores is read for the table
                // lookup below.
                this.DetermineNumberOfCore();
                // The section table depends only on the reference method; the maximum section is
                // then read from that table.
                NFCNormativeTableEnum nfcNormativeTable = CableNormativeElement.ReadNormativeSectionReference(this.InstallationReferenceMethod);
                double maxNormativeSection = this.CableNormativeElement.ReadNormativeMaxSection(
                   nfcNormativeTable,
                   this.InstallationReferenceMethod,
                   this.CableToSize.Insulation.Value,
                   (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.PhaseConductorCore.Value),
                   this.NumberOfCores);
                Logger.Unindent();
                return maxNormativeSection;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CableSizingController"/> class.
        /// </summary>
        protected internal CableSizingController()
        {
            // The neutral factory instance is expected to hold the Nfc normative element;
            // otherwise the as cast leaves this field null.
            this.nfcCableNormative = NeutralResourcesFactory.Instance.CableNormativeElement as CableNormativeElement;
        }

        /// <summary>
        /// Initializes the sizing.
        /// </summary>
        /// <param name="cableSizingWishes">Cable sizing inputs.</param>
        protected override void InitializeSizing(CableSizingWishes cableSizingWishes)
        {
            // The base initialization runs first so CableToSize is available for the installation
            // method lookup.
            base.InitializeSizing(cableSizingWishes);
            // The as cast yields null if the factory instance is not the Nfc factory, and the next
            // call then fails.
            NfcResourcesFactory resFactory = NeutralResourcesFactory.Instance as NfcResourcesFactory;
            // The touching-circuit limit depends on the installation method number, while the
            // parallel-cable limit does not.
            int touchingCircuitsMaxNumber = resFactory.RetrieveCableTouchingCircuitsMaxNumber(this.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value);
            this.NumberTouchingCircuitsMax = touchingCircuitsMaxNumber;
            int cableParallelMaxNumber = resFactory.RetrieveCableParallelMaxNumber();
            this.NumberCableMax = cableParallelMaxNumber;
        }

        /// <summary>
        /// Checks depending of the case, if one more cable sizing has to be done.
        /// </summary>
        /// <returns>True if one more cable sizing has to be done.</returns>
        protected override bool ContinueOneMoreCableSizing()
        {
            bool ret = true;
            // Sizing stops when the parallel count exceeds the touching-circuit limit, when enough
            // solutions are collected, or when the parallel cables beyond the additional touching
            // circuits exceed the cable limit. The last rule applies only if the wishes ask for an
            // error past that limit. Example: with 2 additional touching circuits and a cable
            // limit of 4, 7 parallel cables give 5, which stops sizing.
            if ((this.NumberOfParallelCableForActiveConductor > this.NumberTouchingCircuitsMax) ||
                (this.CableResultCollection.Count >= this.NumberSolutionMax) ||
                (((this.NumberOfParallelCableForActiveConductor - this.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value) > this.NumberCableMax) && (this.CableSizingWishes.ErrorIfMoreThanMaxNumberOfCable)))
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Reads the i z from CSA.
        /// </summary>
        /// <param name="conductorResult">The conductor result.</param>
        /// <returns>The Maximum admissible current.</returns>
        protected override double ReadIzFromCsa(ConductorResult conductorResult)
        {
            // Table 0 is passed on when the active conductor has no CSA reference string, so the
            // normative lookup must accept that value.
            NFCNormativeTableEnum CSATable = 0;

            // The reference string always comes from the active conductor, even when the passed
            // result belongs to another conductor; only core and section are read from
            // conductorResult.
            if (!string.IsNullOrEmpty(this.CurrentCableSolution.ActiveConductorResult.CSAReferenceString))
            {
                CSATable = EnumUtils.Parse<NFCNormativeTableEnum>(this.CurrentCableSolution.ActiveConductorResult.CSAReferenceString);
            }

            return this.CableNormativeElement.ReadIzFromCsa(
                    CSATable,
                    this.InstallationReferenceMethod,
                    this.CableToSize.Insulation.Value,
                    this.NumberOfCores,
                    conductorResult.ConductorCore,
                    conductorResult.OfferConductorSection);
        }

        /// <summary>
        /// Check the method of installation for fixed tesselation.
        /// </summary>
        /// <param name="NbCableCurrent">Number of cables</param>
        /// <param name="sizingMessageList">Sizing message list</param>
        /// <returns>true or false.</returns>
        protected override bool CheckFixedCableMethodOfInstallation(int NbCableCurrent, List<SizingMessage> sizingMessageList)
        {
            bool ret = true;
            try
            {
                // Only the exception matters here; the factor itself is discarded. A throw means
                // no F2 correction exists for this cable and cable count under the fixed laying
                // method.
                var f2CorrectionFactor = CableSizingNormativeElement.GetF2CorrectionFactor(this.CableToSize, NbCableCurrent);
            }
            catch
            {
                IMessageLocalizer messageLocalizer = ElectricalEquipmentSizingResources.Instance.Dictionary;
                // The message refers to the network component from the wishes, with Guid.Empty as
                // its second identifier.
                sizingMessageList.Add(new SizingMessage(this.CableSizingWishes.DesignElectricalNetworkComponentId, Guid.Empty, "Sizing.Cable.Error.ImcompatibleFixedSolution", messageLocalizer));
                ret = false;
            }

            return ret;
        }
    }
}
