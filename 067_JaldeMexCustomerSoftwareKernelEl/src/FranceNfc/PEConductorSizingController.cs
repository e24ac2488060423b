using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc
{
    /// <summary>
    /// The dedicated pe conductor sizing for France Nfc norm
    /// </summary>
    public class PEConductorSizingController : EuropeCenelec.PEConductorSizingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PEConductorSizingController"/> class.
        /// </summary>
        /// <param name="cableSizingWishes">The cable sizing wishes.</param>
        /// <param name="phaseConductorSection">Phase conductor section.</param>
        /// <param name="phaseConductorNumberOf">Phase conductor number of.</param>
        /// <param name="peMaximumSection">PE conductor maximum section.</param>
        /// <param name="maximumParallelConductor">PE conductor maximum parallel conductor.</param>
        protected internal PEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
            : base(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor)
        {
        }

        /// <summary>
        /// Gets the cable to size.
        /// </summary>
        /// <value>The cable to size.</value>
        public Cable CableToSize
        {
            get
            {
                return CableSizingWishes.CableToSize;
            }
        }

        /// <summary>
        /// Sizes the PE conductor core according the Cenelec norm.
        /// </summary>
        /// <param name="sizingMessageList">The sizing message list.</param>
        /// <returns>The updated peSection or 0 if non applicable</returns>
        protected override double SizePE(List<SizingMessage> sizingMessageList)
        {
            // Each call to SizePE indents the log once and unindents it once, so every return path
            // has to pass the Unindent below.
            Logger.Indent();

            var resultAreaSection = 0.0;
            // Method 3 is tried first only when the wishes allow it. If it gives 0, a warning is
            // recorded and the Cenelec methods of the base class give the section instead.
            if (CableSizingWishes.IsMethod3Callable)
            {
                resultAreaSection = this.SizePEMethod3();
                // A result of 0 means no normative table applies to the transformer insulation,
                // not a zero-section conductor.
                if (resultAreaSection == 0)
                {
                    var localizer = ElectricalEquipmentSizingResources.Instance.Dictionary;
                    // The message carries a resource key and is looked up through the localizer,
                    // so the key must match the entry in the dictionary resource.
                    sizingMessageList.Add(new SizingMessage(CableSizingWishes.DesignElectricalNetworkComponentId, Guid.Empty, "Sizing.Cable.Warning.Method3NotApplicable", localizer));

                    resultAreaSection = base.SizePE(sizingMessageList);
                }
            }
            else
            {
                resultAreaSection = base.SizePE(sizingMessageList);
            }

            Logger.Unindent();
            return resultAreaSection;
        }

        /// <summary>
        /// Sizes the PE conductor core according the method2.
        /// </summary>
        /// <param name="phaseCrossSectionArea">Is the actif conductor section</param>
        /// <param name="k1">Is the coefficient defined for the insulation normal</param>
        /// <param name="k2">Is the calculated coefficient for the cable to size</param>
        /// <param name="cableToSize">Is the cable to size</param>
        /// <returns>the PE conductor</returns>
        protected override double SizePEMethod2(double phaseCrossSectionArea, double k1, double k2, Cable cableToSize)
        {
            Logger.Indent();
            var sizePE = 0.0;

            // Automatic Eclairage (Notice.pdf p 81),Automatic Commerce (Notice.pdf p 83),Automatic Distribution Public (Notice.pdf p 86),Automatic Source remplacement (Notice.pdf p 89),Automatic Production Individuelle (Notice.pdf p 92)
            // Distributed Eclairage (Notice.pdf p 82),Distributed Commerce (Notice.pdf p 84),Distributed Distribution Public (Notice.pdf p 87),Distributed Source remplacement (Notice.pdf p 90),Distributed Production Individuelle (Notice.pdf p 93)
            if (phaseCrossSectionArea <= 16)
            {
                if (CableSizingWishes.CableToSize.PhaseConductorCore.Value == cableToSize.PEConductorCore.Value)
                {
                    sizePE = phaseCrossSectionArea;
                }
                else
                {
                    sizePE = (k1 * phaseCrossSectionArea) / k2;
                }
            }
            else if (phaseCrossSectionArea > 16 && phaseCrossSectionArea <= 35)
            {
                if (CableSizingWishes.CableToSize.PhaseConductorCore.Value == cableToSize.PEConductorCore.Value)
                {
                    sizePE = 16;
                }
                else
                {
                    sizePE = (k1 * 16) / k2;
                }
            }

            // Automatic Général,Distributed Général 
            else
            {
                if (CableSizingWishes.CableToSize.PhaseConductorCore.Value == cableToSize.PEConductorCore.Value)
                {
                    if (cableToSize.LiveConductorType.Value == CableLiveConductorType.MonoCore.ToString() && cableToSize.PEConductorType.Value == CablePEConductorType.integrated.ToString())
                    {
                        sizePE = phaseCrossSectionArea;
                    }
                    else
                    {
                        sizePE = phaseCrossSectionArea / 2;
                    }
                }
                else
                {
                    sizePE = (k1 * phaseCrossSectionArea) / (k2 * 2);
                }
            }

            // The Indent at the top of this method is matched by this Unindent.
            Logger.Unindent();
            return sizePE;
        }

        /// <summary>
        /// Reads the PE section from the normative table picked by the transformer insulation. It
        /// returns 0 when no table applies and throws when the picked table is outside Table15 to
        /// Table22.
        /// </summary>
        protected double SizePEMethod3()
        {
            Logger.Indent();
            var peSection = 0.0;
            NFCNormativeTableEnum nbTableToRead = CableNormativeElement.ReadNormativePESectionReferenceTable(this.CableSizingWishes.PowerTransformerInsulation);
            var cableNormativeElement = (CableNormativeElement)ElectricalResourcesFactory.Instance.CableNormativeElement;

            if (nbTableToRead != NFCNormativeTableEnum.NotApplicable)
            {
                if ((nbTableToRead >= NFCNormativeTableEnum.Table15) && (nbTableToRead <= NFCNormativeTableEnum.Table22))
                {
                    // The tabulated time is 0.2 s, and any HT protection time above 0.2 s moves to
                    // the 0.5 s column.
                    var tmax = 0.2;
                    if (this.CableSizingWishes.ProtectionHTTime > 0.2)
                    {
                        tmax = 0.5;
                    }

                    // Enum.Parse throws if the cable insulation or PE core string is not a member
                    // name of the target enum.
                    peSection = cableNormativeElement.ReadNormativePESection(nbTableToRead, this.CableSizingWishes.PowerTransformerPower, this.CableSizingWishes.ProtectionHTTypeOf, (CableInsulation)Enum.Parse(typeof(CableInsulation), this.CableToSize.Insulation.Value), (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.CableToSize.PEConductorCore.Value), tmax);
                }
                else
                {
                    Logger.Unindent();
                    throw new InvalidOperationException(ElectricalEquipmentSizingExceptionResources.GetString("Sizing.All.Cable.Error.NoTableFound", this.CableToSize.ToString()));
                }
            }
            
            Logger.Unindent();
            return peSection;
        }
    }
}
