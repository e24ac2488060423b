using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PortugalIec
{
    public class CableSizingController : EuropeCenelec.CableSizingController
    {
        #region private fields

        /// <summary>
        /// Reference to the located native implementation of
        /// <see cref="Kernel.ElectricalResources.PortugalIec.CableNormativeElement"/>.
        /// </summary>
        private readonly Kernel.ElectricalResources.PortugalIec.CableNormativeElement portugalIecCableNormative;

        #endregion private fields

        #region Constructors an initialization

        /// <summary>
        /// The field stays null if the factory's element is not the Portugal type.
        /// </summary>
        protected internal CableSizingController()
        {
            portugalIecCableNormative =
                ElectricalResourcesFactory.Instance.CableNormativeElement as
                Kernel.ElectricalResources.PortugalIec.CableNormativeElement;
        }

        #endregion Constructors an initialization

        #region Controller abstract implementation

        protected Kernel.ElectricalEquipment.PortugalIec.Cable CableToSize
        {
            get { return base.CableToSize as Kernel.ElectricalEquipment.PortugalIec.Cable; }
        }

        /// <summary>
        /// Provides the <see cref="Kernel.ElectricalResources.PortugalIec.CableNormativeElement"/>
        /// associated to this conductor sizing controller.
        /// </summary>
        protected Kernel.ElectricalResources.PortugalIec.CableNormativeElement CableNormativeElement
        {
            get { return portugalIecCableNormative; }
        }

        protected override double MaxNormativeSection
        {
            get
            {
                Logger.Indent();
                // Runs first because NumberOfCores is passed to the reference lookup below.
                DetermineNumberOfCore();
                string instalmethod = CableToSize.MethodOfInstallation.ReferenceMethod.Value;
                string insulation = CableToSize.Insulation.Value;
                string materialofCore = CableToSize.PhaseConductorCore.Value;
                // Builds the reference from the cable's own installation method, insulation and
                // core material, not from a stored conductor result, so the largest section is
                // known before any conductor result exists.
                string csaReferenceString = CableNormativeElement.ReadNormativeSectionReference(instalmethod, insulation, NumberOfCores,
                                                                     materialofCore);
                double maxnormative =
                    CableNormativeElement.ReadNormativeMaxSection(csaReferenceString, InstallationReferenceMethod, materialofCore);
                
                Logger.Unindent();
                return maxnormative;
            }
        }

        protected override double ReadIzFromCsa(ElectricalSolution.Solutions.Neutral.ConductorResult conductorResult)
        {
            string csaReference = "";
            // With no reference stored on the active conductor result, an empty reference is
            // passed on to the Iz lookup.
            if (!string.IsNullOrEmpty(CurrentCableSolution.ActiveConductorResult.CSAReferenceString))
            {
                csaReference = CurrentCableSolution.ActiveConductorResult.CSAReferenceString;
            }
            // The core material and section come from the given result, but the reference always
            // comes from the active conductor.
            return CableNormativeElement.ReadIzFromCsa(csaReference, InstallationReferenceMethod, conductorResult.ConductorCore,
            conductorResult.OfferConductorSection);
        }

        #endregion Controller abstract implementation
    }
}
