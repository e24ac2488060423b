using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc
{
    /// <summary>
    /// Reads the French NF C cable tables for the active conductor, using the table reference
    /// chosen by ReadCSAReference.
    /// </summary>
    public class ActiveConductorSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.ActiveConductorSizingController
    {
       
        #region Attributes
        /// <summary>
        /// This field is set only by ReadCSAReference, which must run before the table reads that
        /// use it.
        /// </summary>
        private NFCNormativeTableEnum CSAReference;
        #endregion

        #region Constructors
        protected internal ActiveConductorSizingController()
            : base() 
        {
        }
        #endregion
        #region AccesorsUseCase

        /// <summary>
        /// See base class.
        /// </summary>
        public new ConductorResult ConductorResult
        {
            get { return base.ConductorResult as ConductorResult; }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// See base class.
        /// </summary>
        public new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable CableToSize
        {
            get { return base.CableToSize as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable; }
        }

        public new static JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.CableNormativeElement CableNormativeElement
        {
            // Reuses the International IEC element cast to the French type; this gives null if
            // that element is of another type.
            get { return JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.ActiveConductorSizingController.CableNormativeElement as JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.CableNormativeElement; }
        }

        /// <summary>
        /// Reads the section and Iz from the table, retrying with the current needed per conductor
        /// if the first read falls short.
        /// </summary>
        protected override double ReadNormativeSection()
        {
            double normativeSection = 0;
            double izTemp = 0;

            Logger.Indent();

            /*default reference*/
            CableIzAndSectionNormative normativeSectionWithIz = CableNormativeElement.ReadNormativeIzAndSection(
                this.CSAReference, this.InstallationReferenceMethod, this.CableToSize.Insulation.Value, NumberOfCore, (DistributedConstantConductorCore)(System.Enum.Parse(typeof(DistributedConstantConductorCore), ActiveConductorCore)), this.ConductorResult.MinimalIz, this.CableToSize.IzTolerance.Value);
            // Current per conductor excludes touching circuits. For example, 300 A with 5 in
            // parallel and 2 touching circuits gives 100 A. When the two counts are equal, the
            // division gives infinity or NaN.
            izTemp =  ISize / (NumberOfTotalConductorInParallel - (this.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value));
            // The first read uses MinimalIz with the cable's tolerance; the retry uses the larger
            // current and a tolerance of zero.
            if (double.IsNaN(normativeSectionWithIz.IzNormativeRms) || normativeSectionWithIz.IzNormativeRms < izTemp)
            {
                normativeSectionWithIz =
                CableNormativeElement.ReadNormativeIzAndSection(this.CSAReference, this.InstallationReferenceMethod,
                                                                this.CableToSize.Insulation.Value, NumberOfCore,
                                                                (DistributedConstantConductorCore)
                                                                (System.Enum.Parse(typeof (DistributedConstantConductorCore),
                                                                                   ActiveConductorCore)),
                                                                System.Math.Max(izTemp, ConductorResult.MinimalIz),
                                                                0
                                                                );
            } 

            //------------------------------------------------
            //--- Calculate the sizing  -----------------------
            if (double.IsNaN(normativeSectionWithIz.IzNormativeRms))
            {
                // A NaN Iz means no table row matched; a section of 0 signals that no size was
                // found.
                ConductorResult.NormativeIz = 0;
                normativeSection = 0;
            }
            else
            {
                ConductorResult.NormativeIz = normativeSectionWithIz.IzNormativeRms;
                normativeSection = normativeSectionWithIz.NormativeSection;
            }

            Logger.Unindent();

            return normativeSection;
        }

        public override string  ReadCSAReference()
        {
            CSAReference = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.CableNormativeElement.ReadNormativeSectionReference(InstallationReferenceMethod);
            ConductorResult.CSAReferenceString = CSAReference.ToString();
            return ConductorResult.CSAReferenceString;
        }

        protected override CableIzAndSectionNormative ReadNextNormativeSection()
        {
            // ActiveConductorCore must be the exact name of a DistributedConstantConductorCore
            // member, otherwise Enum.Parse throws.
            DistributedConstantConductorCore mDistributedConstantConductorCore = (DistributedConstantConductorCore)(System.Enum.Parse(typeof(DistributedConstantConductorCore), ActiveConductorCore));
            // The next row is looked up above the Iz currently held in the result, so NormativeIz
            // must already be set.
            return CableNormativeElement.ReadNextNormativeIzAndSection
                (this.CSAReference, this.InstallationReferenceMethod, this.CableToSize.Insulation.Value,
                                                                mDistributedConstantConductorCore, NumberOfCore,ConductorResult.NormativeIz);
        }

        protected override double ReadMaxNormativeSection()
        {
            DistributedConstantConductorCore mDistributedConstantConductorCore = (DistributedConstantConductorCore)(System.Enum.Parse(typeof(DistributedConstantConductorCore), ActiveConductorCore));
            return CableNormativeElement.ReadNormativeMaxSection(this.CSAReference,this.InstallationReferenceMethod, this.CableToSize.Insulation.Value,mDistributedConstantConductorCore, NumberOfCore);
        }
        #endregion //Protected methods
    }
}
