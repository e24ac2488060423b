namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    #region Used Namespaces
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    #endregion
    public class CableManualChoiceController : ManualChoiceController
    {
        #region Private Members
        private ManualChoiceStringCollectionElectricalProperty conductorConstitutionProperty;
        private bool hasNeutralProperty;
        private bool hasPENProperty;
        private bool hasPEProperty;
        private bool hasReducedNeutralProperty;
        private bool hasSeparatedPEProperty;
        private ManualChoiceStringCollectionElectricalProperty insulationProperty;
        private ManualChoiceStringCollectionElectricalProperty liveConductorTypeProperty;
        private ManualChoiceStringCollectionElectricalProperty multiConductorHasSeparatedPEProperty;
        private ManualChoiceStringCollectionElectricalProperty neutralConductorCoreProperty;
        private ManualChoiceStringCollectionElectricalProperty neutralConductorCrossSectionAreaProperty;
        private ManualChoiceStringCollectionElectricalProperty neutralConductorNumberOfProperty;
        private ManualChoiceStringCollectionElectricalProperty pEConductorCoreProperty;
        private ManualChoiceStringCollectionElectricalProperty pEConductorCrossSectionAreaProperty;
        private ManualChoiceStringCollectionElectricalProperty pEConductorNumberOfProperty;
        private ManualChoiceStringCollectionElectricalProperty pEConductorTypeProperty;
        private ManualChoiceStringCollectionElectricalProperty pENConductorCoreProperty;
        private ManualChoiceStringCollectionElectricalProperty pENConductorCrossSectionAreaProperty;
        private ManualChoiceStringCollectionElectricalProperty pENConductorNumberOfProperty;
        private ManualChoiceStringCollectionElectricalProperty phaseConductorCoreProperty;
        private ManualChoiceStringCollectionElectricalProperty phaseConductorCrossSectionAreaProperty;
        private ManualChoiceStringCollectionElectricalProperty phaseConductorNumberOfProperty;
        private bool isCableWithDifferentMetal;
        private int phasesCount;
        #endregion
        #region Private Class/Enums
        /// <summary>
        /// The member names must equal the strings from BuildConductorConstitution, because the
        /// value lists compare them through ToString.
        /// </summary>
        private enum CableConstitutionEnumeration
        {
            _1P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _1P_TrueN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _2P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _2P_FalseN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_FalsePE_FalsePEN_TrueNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_TruePE_FalsePEN_TrueNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_FalseN_FalsePE_TruePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE,
            _3P_FalseN_FalsePE_TruePEN_TrueNr_TrueMulti_FalseInsulated_FalseSepPE,

            _1P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE,
            _2P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE,
            _3P_FalseN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE,
            _3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE,
            _3P_TrueN_TruePE_FalsePEN_TrueNr_TrueMulti_FalseInsulated_TrueSepPE,
            _3P_FalseN_FalsePE_TruePEN_FalseNr_TrueMulti_FalseInsulated_TrueSepPE,
            _3P_FalseN_FalsePE_TruePEN_TrueNr_TrueMulti_FalseInsulated_TrueSepPE,

            _1P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _1P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _1P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _2P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _2P_FalseN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_FalsePE_FalsePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_TrueN_TruePE_FalsePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE,
            _3P_FalseN_FalsePE_TruePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE,

            _1P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _1P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _1P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _2P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _2P_FalseN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_TrueN_FalsePE_FalsePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_TrueN_TruePE_FalsePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE,
            _3P_FalseN_FalsePE_TruePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE,
        }
        #endregion
        #region Methods/Properties
        #region public

        #region Properties
        public ManualChoiceStringCollectionElectricalProperty LiveConductorType
        {
            get
            {
                return liveConductorTypeProperty;
            }
            protected set
            {
                liveConductorTypeProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PhaseConductorCore
        {
            get
            {
                return phaseConductorCoreProperty;
            }
            protected set
            {
                phaseConductorCoreProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty Insulation
        {
            get
            {
                return insulationProperty;
            }
            protected set
            {
                insulationProperty = value;
            }
        }

        public bool IsCableWithDifferentMetal
        {
            get
            {
                return isCableWithDifferentMetal;
            }
            protected set
            {
                isCableWithDifferentMetal = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty MultiConductorHasSeparatedPE
        {
            get
            {
                return multiConductorHasSeparatedPEProperty;
            }
            protected set
            {
                multiConductorHasSeparatedPEProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty ConductorConstitution
        {
            get
            {
                return conductorConstitutionProperty;
            }
            protected set
            {
                conductorConstitutionProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PhaseConductorCrossSectionArea
        {
            get
            {
                return phaseConductorCrossSectionAreaProperty;
            }
            protected set
            {
                phaseConductorCrossSectionAreaProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PhaseConductorNumberOf
        {
            get
            {
                return phaseConductorNumberOfProperty;
            }
            protected set
            {
                phaseConductorNumberOfProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty NeutralConductorCore
        {
            get
            {
                return neutralConductorCoreProperty;
            }
            protected set
            {
                neutralConductorCoreProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty NeutralConductorNumberOf
        {
            get
            {
                return neutralConductorNumberOfProperty;
            }
            set
            {
                neutralConductorNumberOfProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty NeutralConductorCrossSectionArea
        {
            get
            {
                return neutralConductorCrossSectionAreaProperty;
            }
            set
            {
                neutralConductorCrossSectionAreaProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PEConductorType
        {
            get
            {
                return pEConductorTypeProperty;
            }
            protected set
            {
                pEConductorTypeProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PEConductorCore
        {
            get
            {
                return pEConductorCoreProperty;
            }
            protected set
            {
                pEConductorCoreProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PEConductorNumberOf
        {
            get
            {
                return pEConductorNumberOfProperty;
            }
            set
            {
                pEConductorNumberOfProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PEConductorCrossSectionArea
        {
            get
            {
                return pEConductorCrossSectionAreaProperty;
            }
            set
            {
                pEConductorCrossSectionAreaProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PENConductorCore
        {
            get
            {
                return pENConductorCoreProperty;
            }
            protected set
            {
                pENConductorCoreProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PENConductorNumberOf
        {
            get
            {
                return pENConductorNumberOfProperty;
            }
            set
            {
                pENConductorNumberOfProperty = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PENConductorCrossSectionArea
        {
            get
            {
                return pENConductorCrossSectionAreaProperty;
            }
            set
            {
                pENConductorCrossSectionAreaProperty = value;
            }
        }

        public bool HasPE
        {
            get
            {
                return hasPEProperty;
            }
        }

        public bool HasPEN
        {
            get
            {
                return hasPENProperty;
            }
        }
        #endregion

        #region Methods
        public CableManualChoiceController(SolutionCollection theSolutionCollection)
            : base(ManualChoiceControllerTypeEnumeration.Cable)
        {
            InitializeAlternateSolutionsCollection(theSolutionCollection);

            BuildProperties();

            // Updates the list of the properties in ascending order with respect to their occurrence dependency.
            UpdateAllLowerProperties(null);
        }

        public CableManualChoiceController(SolutionCollection theSolutionCollection, ElectricalComponent component)
            : this(theSolutionCollection)
        {
            // This throws if component is not a Cable, because the cast result is used without a
            // null check.
            Cable theCable = component as Cable;
            IsCableWithDifferentMetal = theCable.IsCableWithDifferentMetal.Value;
        }
        #endregion

        #endregion

        #region protected

        #region Properties
        protected override string ElectricalPropertyKeyPrefix
        {
            get
            {
                return "CABLE.MAN.ATT.";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Properties must be built in this sequence before subscribing to their change events. The
        /// base class relies on the creation order.
        /// </summary>
        private void BuildProperties()
        {
            //#####################################################
            // Order of creation of property is important !! 
            //#####################################################

            #region !!!!---DONT CHANGE---!!!!

            liveConductorTypeProperty = BuildStringCollectionProperty("LiveConductorType");
            insulationProperty = BuildStringCollectionProperty("Insulation");
            multiConductorHasSeparatedPEProperty = BuildStringCollectionProperty("MultiConductorHasSeparatedPE");
            conductorConstitutionProperty = BuildStringCollectionProperty("ConductorConstitution");
            phaseConductorCoreProperty = BuildStringCollectionProperty("PhaseConductorCore");
            phaseConductorCrossSectionAreaProperty = BuildStringCollectionProperty("PhaseConductorCrossSectionArea");
            phaseConductorNumberOfProperty = BuildStringCollectionProperty("PhaseConductorNumberOf");
            neutralConductorCoreProperty = BuildStringCollectionProperty("NeutralConductorCore");
            neutralConductorCrossSectionAreaProperty = BuildStringCollectionProperty("NeutralConductorCrossSectionArea");
            neutralConductorNumberOfProperty = BuildStringCollectionProperty("NeutralConductorNumberOf");
            pEConductorTypeProperty = BuildStringCollectionProperty("PEConductorType");
            pEConductorCoreProperty = BuildStringCollectionProperty("PEConductorCore");
            pEConductorCrossSectionAreaProperty = BuildStringCollectionProperty("PEConductorCrossSectionArea");
            pEConductorNumberOfProperty = BuildStringCollectionProperty("PEConductorNumberOf");
            pENConductorCoreProperty = BuildStringCollectionProperty("PENConductorCore");
            pENConductorCrossSectionAreaProperty = BuildStringCollectionProperty("PENConductorCrossSectionArea");
            pENConductorNumberOfProperty = BuildStringCollectionProperty("PENConductorNumberOf");

            //#####################################################


            //PropertyChanged event subscription for properties of type ManualChoiceElectricalProperty
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
            #endregion

            BuildOrderList();

        }

        /// <summary>
        /// Sets the order in which the choices are offered. ConductorConstitution comes before
        /// Insulation here, unlike the creation order, and PEConductorType and
        /// MultiConductorHasSeparatedPE are not in it.
        /// </summary>
        private void BuildOrderList()
        {
            ChooseOrderList.Add(this.liveConductorTypeProperty);
            ChooseOrderList.Add(this.conductorConstitutionProperty);
            ChooseOrderList.Add(this.insulationProperty);
            ChooseOrderList.Add(this.phaseConductorCoreProperty);
            ChooseOrderList.Add(this.phaseConductorCrossSectionAreaProperty);
            ChooseOrderList.Add(this.phaseConductorNumberOfProperty);
            ChooseOrderList.Add(this.neutralConductorCoreProperty);
            ChooseOrderList.Add(this.neutralConductorCrossSectionAreaProperty);
            ChooseOrderList.Add(this.neutralConductorNumberOfProperty);
            ChooseOrderList.Add(this.pEConductorCoreProperty);
            ChooseOrderList.Add(this.pEConductorCrossSectionAreaProperty);
            ChooseOrderList.Add(this.pEConductorNumberOfProperty);
            ChooseOrderList.Add(this.pENConductorCoreProperty);
            ChooseOrderList.Add(this.pENConductorCrossSectionAreaProperty);
            ChooseOrderList.Add(this.pENConductorNumberOfProperty);
        }

        /// <summary>
        /// return the allowed values for the electricalProperty given
        /// </summary>
        /// <param name="electricalProperty">electricalProperty</param>
        /// <returns></returns>
        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> theResult = new List<string>();
            // Without a full database catalogue, every key gets an empty list.
            if (IsFullDatabaseCatalog)
            {
                try
                {
                    // A null insulation falls back to the enum's default member. A non-null text
                    // that is not a member name makes Enum.Parse throw, and the catch below
                    // rethrows it unchanged.
                    CableInsulation theInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), this.Insulation.Value ?? default(CableInsulation).ToString());
                    bool theIsMultiConductor = false;
                    if (this.LiveConductorType.Value == CableLiveConductorType.MultiConductor.ToString())
                    {
                        theIsMultiConductor = true;
                    }
                    bool theIsSingleConductor = false;
                    if (this.LiveConductorType.Value == CableLiveConductorType.SingleConductor.ToString())
                    {
                        theIsSingleConductor = true;
                    }
                    DistributedConstantConductorCore thePhaseConductorCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.phaseConductorCoreProperty.Value ?? default(DistributedConstantConductorCore).ToString());
                    // When the neutral fields are not applicable, the neutral core and
                    // cross-section are taken from the phase fields. The PE and PEN cross-section
                    // lookups then always get a usable neutral value.
                    DistributedConstantConductorCore theNeutralConductorCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), (this.neutralConductorCoreProperty.IsApplicable ? this.neutralConductorCoreProperty : this.phaseConductorCoreProperty).Value ?? default(DistributedConstantConductorCore).ToString());
                    DistributedConstantConductorCore thePEConductorCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), this.pEConductorCoreProperty.Value ?? default(DistributedConstantConductorCore).ToString());
                    // Every value here is computed before the switch, whichever key is asked for.
                    // A null or unparsable cross-section string therefore fails the call for all
                    // keys, not only for the cross-section ones. Cross-sections are parsed with
                    // the current culture, the same culture used when they are written in
                    // InitWithSolution.
                    double theNeutralConductorCrossSectionArea = this.neutralConductorCrossSectionAreaProperty.IsApplicable ? Convert.ToDouble(this.neutralConductorCrossSectionAreaProperty.Value, CultureInfo.CurrentCulture) : Convert.ToDouble(this.phaseConductorCrossSectionAreaProperty.Value, CultureInfo.CurrentCulture);

                    switch (electricalProperty.Key)
                    {
                        case "CABLE.MAN.ATT.LiveConductorType":
                            theResult = this.LiveConductorType.ValueList.Keys.ToList<string>();
                            break;
                        case "CABLE.MAN.ATT.MultiConductorHasSeparatedPE":
                            theResult = this.multiConductorHasSeparatedPEProperty.ValueList.Keys.ToList<string>();
                            break;
                        case "CABLE.MAN.ATT.ConductorConstitution":
                            if (theIsMultiConductor)
                            {
                                // For multi-conductor cables the list comes from the catalogue.
                                // Insulated is passed as false, so it always ends in
                                // "_FalseInsulated".
                                theResult = BuildConductorConstitutionList(theIsMultiConductor, false, ManualChoiceCableRuntimeDatabase.ReadManualChoiceConductorConstitution(theIsMultiConductor));
                            }
                            else if (!theIsSingleConductor)
                            {
                                theResult = new List<string>() 
                                        {
                                            CableConstitutionEnumeration._1P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._1P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._1P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._2P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._2P_FalseN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),                                            
                                            CableConstitutionEnumeration._3P_TrueN_FalsePE_FalsePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_TrueN_TruePE_FalsePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),                                            
                                            CableConstitutionEnumeration._3P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_FalseInsulated_FalseSepPE.ToString(),                                            
                                            CableConstitutionEnumeration._3P_FalseN_FalsePE_TruePEN_TrueNr_FalseMulti_FalseInsulated_FalseSepPE.ToString()
                                        };
                            }
                            else
                            {
                                theResult = new List<string>()
                                        {
                                            CableConstitutionEnumeration._1P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._1P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._1P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._2P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._2P_FalseN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_FalseN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),                                            
                                            CableConstitutionEnumeration._3P_TrueN_TruePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_TrueN_FalsePE_FalsePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_TrueN_FalsePE_FalsePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_TrueN_TruePE_FalsePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),
                                            CableConstitutionEnumeration._3P_FalseN_FalsePE_TruePEN_FalseNr_FalseMulti_TrueInsulated_FalseSepPE.ToString(),                                            
                                            CableConstitutionEnumeration._3P_FalseN_FalsePE_TruePEN_TrueNr_FalseMulti_TrueInsulated_FalseSepPE.ToString()
                                        };
                            }
                            break;
                        case "CABLE.MAN.ATT.Insulation":
                            theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceInsulation(theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, theIsSingleConductor);
                            break;
                        case "CABLE.MAN.ATT.PhaseConductorCore":
                            theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceConductorCore(theInsulation, CableConductors.Phase, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, theIsSingleConductor);
                            break;
                        case "CABLE.MAN.ATT.PhaseConductorCrossSectionArea":
                            // Re-parses the constitution before the cross-section lookup so the
                            // has* flags passed below match the current ConductorConstitution
                            // value. The conductor lists in the earlier cases use whatever flags
                            // were last parsed.
                            UpdateConstitutionProperties(ConductorConstitution.Value);
                            theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceCrossSection(theInsulation, CableConductors.Phase, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, thePhaseConductorCore, theNeutralConductorCore, thePEConductorCore, 0.0, 0.0, theIsSingleConductor);
                            break;
                        case "CABLE.MAN.ATT.PhaseConductorNumberOf":
                            theResult = PhaseConductorNumberOf.ValueList.Keys.ToList<string>();
                            break;
                        case "CABLE.MAN.ATT.NeutralConductorCore":
                            theResult = new List<string>() { PhaseConductorCore.Value };
                            break;
                        case "CABLE.MAN.ATT.NeutralConductorCrossSectionArea":
                            UpdateConstitutionProperties(ConductorConstitution.Value);
                            theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceCrossSection(theInsulation, CableConductors.Neutral, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, thePhaseConductorCore, theNeutralConductorCore, thePEConductorCore, Convert.ToDouble(phaseConductorCrossSectionAreaProperty.Value, CultureInfo.CurrentCulture), 0.0, theIsSingleConductor);
                            break;
                        case "CABLE.MAN.ATT.NeutralConductorNumberOf":
                            // A multi-conductor neutral must have the same count as the phases.
                            if (LiveConductorType.Value == CableLiveConductorType.MultiConductor.ToString())
                            {
                                theResult = new List<string>() { PhaseConductorNumberOf.Value };
                            }
                            else
                            {
                                theResult = PhaseConductorNumberOf.ValueList.Keys.ToList<string>();
                            }
                            break;
                        case "CABLE.MAN.ATT.PEConductorCore":
                            // For a multi-conductor cable without a separated PE, the PE core
                            // follows the phase core, unless the cable mixes metals.
                            if (LiveConductorType.Value == CableLiveConductorType.MultiConductor.ToString() && !hasSeparatedPEProperty)
                            {
                                // there is no PE in this case
                                if (IsCableWithDifferentMetal)
                                    theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceConductorCore(theInsulation, CableConductors.PE, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, theIsSingleConductor);
                                else
                                    theResult = new List<string>() { PhaseConductorCore.Value };
                            }
                            else
                                theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceConductorCore(theInsulation, CableConductors.PE, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, theIsSingleConductor);
                            break;
                        case "CABLE.MAN.ATT.PEConductorCrossSectionArea":
                            UpdateConstitutionProperties(ConductorConstitution.Value);
                            theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceCrossSection(theInsulation, CableConductors.PE, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, thePhaseConductorCore, theNeutralConductorCore, thePEConductorCore, Convert.ToDouble(phaseConductorCrossSectionAreaProperty.Value, CultureInfo.CurrentCulture), theNeutralConductorCrossSectionArea, theIsSingleConductor);
                            break;

                        case "CABLE.MAN.ATT.PEConductorNumberOf":
                            if (LiveConductorType.Value == CableLiveConductorType.MultiConductor.ToString() && !hasSeparatedPEProperty)
                            {
                                theResult = new List<string>() { PhaseConductorNumberOf.Value };
                            }
                            else
                            {
                                theResult = PhaseConductorNumberOf.ValueList.Keys.ToList<string>();
                            }
                            break;
                        case "CABLE.MAN.ATT.PENConductorCore":
                            theResult = new List<string>() { PhaseConductorCore.Value };
                            break;
                        case "CABLE.MAN.ATT.PENConductorCrossSectionArea":
                            UpdateConstitutionProperties(ConductorConstitution.Value);
                            theResult = ManualChoiceCableRuntimeDatabase.ReadManualChoiceCrossSection(theInsulation, CableConductors.PEN, theIsMultiConductor, hasSeparatedPEProperty, hasNeutralProperty, hasPEProperty, hasPENProperty, hasReducedNeutralProperty, thePhaseConductorCore, theNeutralConductorCore, thePEConductorCore, Convert.ToDouble(phaseConductorCrossSectionAreaProperty.Value, CultureInfo.CurrentCulture), theNeutralConductorCrossSectionArea, theIsSingleConductor);
                            break;
                        case "CABLE.MAN.ATT.PENConductorNumberOf":
                            if (LiveConductorType.Value == CableLiveConductorType.MultiConductor.ToString() && !hasSeparatedPEProperty)
                            {
                                theResult = new List<string>() { PhaseConductorNumberOf.Value };
                            }
                            else
                            {
                                theResult = PhaseConductorNumberOf.ValueList.Keys.ToList<string>();
                            }
                            break;
                    }
                }
                catch (Exception)
                {
                    throw;
                }

            }

            return theResult;
        }

        protected override void UpdateIsApplicableProperties()
        {
            if (hasNeutralProperty)
            {
                neutralConductorCoreProperty.IsApplicable = true;
                neutralConductorCrossSectionAreaProperty.IsApplicable = true;
                neutralConductorNumberOfProperty.IsApplicable = true;
            }
            else
            {
                neutralConductorCoreProperty.IsApplicable = false;
                neutralConductorCrossSectionAreaProperty.IsApplicable = false;
                neutralConductorNumberOfProperty.IsApplicable = false;
            }
            if (hasPEProperty)
            {
                pEConductorCoreProperty.IsApplicable = true;
                pEConductorCrossSectionAreaProperty.IsApplicable = true;
                pEConductorNumberOfProperty.IsApplicable = true;
            }
            else
            {
                pEConductorCoreProperty.IsApplicable = false;
                pEConductorCrossSectionAreaProperty.IsApplicable = false;
                pEConductorNumberOfProperty.IsApplicable = false;
            }
            if (hasPENProperty)
            {
                pENConductorCoreProperty.IsApplicable = true;
                pENConductorCrossSectionAreaProperty.IsApplicable = true;
                pENConductorNumberOfProperty.IsApplicable = true;
            }
            else
            {
                pENConductorCoreProperty.IsApplicable = false;
                pENConductorCrossSectionAreaProperty.IsApplicable = false;
                pENConductorNumberOfProperty.IsApplicable = false;
            }
            // Clears ResultOrderList after the applicability changes.
            ResultOrderList.Clear();
        }

        /// <summary>
        /// Produces the segment text in this fixed order: phases, N, PE, PEN, Nr, Multi, Insulated,
        /// SepPE. UpdateConstitutionProperties and the CableConstitutionEnumeration names depend on
        /// this format. For example, 3 phases, a neutral and a PE, multi-conductor and not
        /// separated give "_3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE".
        /// bool.ToString yields "True" and "False" in any culture.
        /// </summary>
        private static string BuildConductorConstitution(bool separatedPE, int numberOfPhases, bool hasNeutral, bool HasPE, bool HasPEN, bool HasReducedNeutral, bool IsMultiConductor, bool IsInsulatedConductor)
        {
            StringBuilder strConductorConstitution = new StringBuilder();
            strConductorConstitution.Append("_" + Convert.ToString(numberOfPhases, CultureInfo.InvariantCulture) + "P");
            strConductorConstitution.Append("_" + Convert.ToString(hasNeutral, CultureInfo.InvariantCulture) + "N");
            strConductorConstitution.Append("_" + Convert.ToString(HasPE, CultureInfo.InvariantCulture) + "PE");
            strConductorConstitution.Append("_" + Convert.ToString(HasPEN, CultureInfo.InvariantCulture) + "PEN");
            strConductorConstitution.Append("_" + Convert.ToString(HasReducedNeutral, CultureInfo.InvariantCulture) + "Nr");
            strConductorConstitution.Append("_" + Convert.ToString(IsMultiConductor, CultureInfo.InvariantCulture) + "Multi");
            strConductorConstitution.Append("_" + Convert.ToString(IsInsulatedConductor, CultureInfo.InvariantCulture) + "Insulated");
            strConductorConstitution.Append("_" + Convert.ToString(separatedPE, CultureInfo.InvariantCulture) + "SepPE");
            return strConductorConstitution.ToString();
        }

        /// <summary>
        /// Builds one constitution string per catalogue row and removes duplicates. For rows that
        /// have a PE or PEN, it also adds a separated-PE variant. The list is sorted ordinally by
        /// string, so the order follows the text and not the enum order.
        /// </summary>
        private static List<string> BuildConductorConstitutionList(bool multiconductor, bool Insulated, System.Data.DataTable theCableTypeDataTable)
        {
            List<string> listConductorConstitution = new List<string>();
            foreach (System.Data.DataRow row in theCableTypeDataTable.Rows)
            {
                bool separatedPE = false;
                bool HasPE = (bool)row["HasPE"];
                // for single Conductor separatedPE flag = true
                if (!multiconductor)
                {
                    // A non-multi-conductor listing always marks the PE as separated.
                    separatedPE = true;
                }
                // check if the PE and PEN is available as free congiguration for multicondcutor , single conductor is stucked to true
                // building the condcutor constitution for given property setting
                string buildConductorConstitution = BuildConductorConstitution(separatedPE, (int)row["PhasesNumber"], (bool)row["HasNeutral"], HasPE, (bool)row["HasPEN"], (bool)row["HasReducedNeutral"], (bool)row["IsMultiConductor"], Insulated);
                if (!listConductorConstitution.Contains(buildConductorConstitution))
                {
                    listConductorConstitution.Add(buildConductorConstitution);
                }
                else
                {
                    // Has no effect on the result.
                    buildConductorConstitution = buildConductorConstitution == null ? "" : buildConductorConstitution; // to ignore resharper "condition is always false" warning
                }
                if ((HasPE || (bool)row["HasPEN"]))
                {
                    // Adds the same row with SepPE forced to True, so a multi-conductor cable with
                    // a PE or PEN can be offered with either a mixed or a separated PE.
                    string buildConductorConstitutionExtra = BuildConductorConstitution(true, (int)row["PhasesNumber"], (bool)row["HasNeutral"], HasPE, (bool)row["HasPEN"], (bool)row["HasReducedNeutral"], (bool)row["IsMultiConductor"], Insulated);
                    if (!listConductorConstitution.Contains(buildConductorConstitutionExtra))
                    {
                        listConductorConstitution.Add(buildConductorConstitutionExtra);
                    }
                }
            }
            listConductorConstitution.Sort();
            return listConductorConstitution;
        }

        private void UpdateConstitutionProperties(string theCableConstitution)
        {
            // A null constitution leaves every flag and phasesCount as they were. The last parsed
            // constitution therefore stays in force until a non-null value is parsed.
            if (theCableConstitution != null)
            {
                // Reads the phase count from the second character of the constitution string, so
                // it assumes the "_<digit>P_" prefix from BuildConductorConstitution. With two or
                // more digits of phases only the first digit is read, e.g. "_12P_..." gives 1.
                phasesCount = Convert.ToInt32(theCableConstitution.Substring(1, 1), CultureInfo.InvariantCulture);
                // The flag checks depend on the leading and trailing underscores. "_TruePE_"
                // cannot match inside "_TruePEN_" because the next character is "N" and not "_",
                // and "_TrueN_" cannot match "_TrueNr_".
                if (theCableConstitution.Contains("_TrueN_"))
                {
                    hasNeutralProperty = true;
                }
                else
                {
                    hasNeutralProperty = false;
                }

                if (theCableConstitution.Contains("_TruePE_"))
                {
                    hasPEProperty = true;
                }
                else
                {
                    hasPEProperty = false;
                }

                if (theCableConstitution.Contains("_TruePEN_"))
                {
                    hasPENProperty = true;
                }
                else
                {
                    hasPENProperty = false;
                }

                if (theCableConstitution.Contains("_TrueNr_"))
                {
                    hasReducedNeutralProperty = true;
                }
                else
                {
                    hasReducedNeutralProperty = false;
                }

                // Matches "_TrueSepPE" without a trailing underscore because SepPE is the last
                // segment of the constitution string. Besides the flag, this step also writes
                // PEConductorType, so reading a constitution changes that property as a side
                // effect.
                if (theCableConstitution.Contains("_TrueSepPE"))
                {
                    hasSeparatedPEProperty = true;
                    this.PEConductorType.Value = CablePEConductorType.SeparatedPE.ToString();
                }
                else
                {
                    hasSeparatedPEProperty = false;
                    this.PEConductorType.Value = CablePEConductorType.MixedConductor.ToString();
                }
            }
        }

        /// <summary>
        /// Check required data !
        /// </summary>
        /// <returns>bool</returns>
        public override bool CheckRequiredData()
        {
            bool dataComplete = true;

            // Completeness is only checked for multi-conductor cables; for any other live
            // conductor type the method returns true at once. Note that this check re-points
            // fields as a side effect, and BuildDbSolutionFromUserSelection relies on it being run
            // first.
            if (liveConductorTypeProperty.Value == CableLiveConductorType.MultiConductor.ToString())
            {
                if ((hasNeutralProperty == true) && (neutralConductorCoreProperty.IsApplicable == false))
                {
                    // For a multi-conductor cable whose neutral fields are not applicable, the
                    // neutral fields are pointed at the phase property objects themselves. This
                    // shares the instances rather than copying values, so later edits to either
                    // field show in both. The neutral cross-section is only shared when the
                    // constitution has no reduced neutral ("TrueNr"), because a reduced neutral
                    // keeps its own section.
                    neutralConductorCoreProperty = phaseConductorCoreProperty;
                    if (!ConductorConstitution.Value.Contains("TrueNr"))
                    {
                        neutralConductorCrossSectionAreaProperty = phaseConductorCrossSectionAreaProperty;
                    }
                    neutralConductorNumberOfProperty = PhaseConductorNumberOf;
                }

                // Without a separated PE, a PEN cable's PE fields are pointed at the neutral
                // property objects, which may by now be the phase ones. Convert.ToBoolean throws
                // if the separated-PE value is not "True" or "False" text, and returns false if it
                // is null.
                if ((hasPENProperty == true) && (Convert.ToBoolean(multiConductorHasSeparatedPEProperty.Value, CultureInfo.InvariantCulture) == false))
                {
                    pEConductorCoreProperty = neutralConductorCoreProperty;
                    pEConductorCrossSectionAreaProperty = neutralConductorCrossSectionAreaProperty;
                    pEConductorNumberOfProperty = neutralConductorNumberOfProperty;
                }

                dataComplete &= PropertiesSelectorController.CheckRequiredData(insulationProperty);
                dataComplete &= PropertiesSelectorController.CheckRequiredData(phaseConductorCoreProperty);
                dataComplete &= PropertiesSelectorController.CheckRequiredData(phaseConductorNumberOfProperty);
                dataComplete &= PropertiesSelectorController.CheckRequiredData(phaseConductorCrossSectionAreaProperty);
                if (hasNeutralProperty == true)
                {
                    if (neutralConductorCoreProperty.IsApplicable)
                    {
                        dataComplete &= PropertiesSelectorController.CheckRequiredData(neutralConductorCoreProperty);
                    }
                    if (neutralConductorCrossSectionAreaProperty.IsApplicable)
                    {
                        dataComplete &= PropertiesSelectorController.CheckRequiredData(neutralConductorCrossSectionAreaProperty);
                    }
                    if (neutralConductorNumberOfProperty.IsApplicable)
                    {
                        dataComplete &= PropertiesSelectorController.CheckRequiredData(neutralConductorNumberOfProperty);
                    }
                }
                if (hasPEProperty == true)
                {
                    dataComplete &= PropertiesSelectorController.CheckRequiredData(pEConductorCoreProperty);
                    dataComplete &= PropertiesSelectorController.CheckRequiredData(pEConductorCrossSectionAreaProperty);
                    dataComplete &= PropertiesSelectorController.CheckRequiredData(pEConductorNumberOfProperty);
                }
            }
            return dataComplete;
        }

        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            bool theActionResult = true;
            CableSolution cableSolution = theSolution as CableSolution;
            Cable cable = theElectricalComponent as Cable;
            if (cable != null)
            {
                // The cable carries Multi_core or Single_core; this controller's list and checks read
                // MultiConductor and SingleConductor.
                liveConductorTypeProperty.Value = (cable.LiveConductorType.Value == CableLiveConductorType.Multi_core.ToString() ? CableLiveConductorType.MultiConductor : CableLiveConductorType.SingleConductor).ToString();
                pEConductorCoreProperty.Value = cable.PEConductorCore.Value;
                bool IsMultiConductor = false;
                if (liveConductorTypeProperty.Value == CableLiveConductorType.MultiConductor.ToString())
                {
                    IsMultiConductor = true;
                }
                bool halfNeutral = false;
                bool neutralConductors = false;
                bool pEConductors = false;
                bool pENConductors = false;
                int thePhases = 0;
                if (cableSolution != null)
                {
                    halfNeutral = cableSolution.HalfNeutral;
                    thePhases = cableSolution.PhaseCount;
                    if (cableSolution.NeutralConductorNumber > 0)
                    {
                        neutralConductors = true;
                    }
                    if (cableSolution.PEConductorNumber > 0)
                    {
                        pEConductors = true;
                    }
                    if (cableSolution.PENConductorNumber > 0)
                    {
                        pENConductors = true;
                    }
                }
                else
                {
                    // With no solution, the phase count and presence flags are decoded from the
                    // Conductors bit mask. Bits 2, 4 and 8 are phases, 16 is neutral, 1 is PE and
                    // 32 is PEN. For example, 2|4|8|16|1 = 31 gives 3 phases, a neutral and a PE.
                    if ((cable.Conductors.Value & 2) > 0)
                    {
                        thePhases = thePhases + 1;
                    }
                    if ((cable.Conductors.Value & 4) > 0)
                    {
                        thePhases = thePhases + 1;
                    }
                    if ((cable.Conductors.Value & 8) > 0)
                    {
                        thePhases = thePhases + 1;
                    }
                    neutralConductors = (cable.Conductors.Value & 16) > 0;
                    pEConductors = (cable.Conductors.Value & 1) > 0;
                    pENConductors = (cable.Conductors.Value & 32) > 0;
                }
                // The separated-PE choice is only "True" for a multi-conductor cable whose PE type
                // is SeparatedPE or SinglePE and that has a PE or PEN. Otherwise it is always
                // "False".
                if ((cable.PEConductorType.Value == CablePEConductorType.SeparatedPE.ToString() || cable.PEConductorType.Value == CablePEConductorType.SinglePE.ToString()) && IsMultiConductor)
                {
                    if (pEConductors || pENConductors)
                    {
                        multiConductorHasSeparatedPEProperty.Value = Convert.ToString(true, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        multiConductorHasSeparatedPEProperty.Value = Convert.ToString(false, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    multiConductorHasSeparatedPEProperty.Value = Convert.ToString(false, CultureInfo.InvariantCulture);
                }
                // The single-conductor flag is passed as the Insulated segment of the
                // constitution.
                bool theIsSingleConductor = false;
                if (liveConductorTypeProperty.Value == CableLiveConductorType.SingleConductor.ToString())
                {
                    theIsSingleConductor = true;
                }
                conductorConstitutionProperty.Value = BuildConductorConstitution(Convert.ToBoolean(multiConductorHasSeparatedPEProperty.Value, CultureInfo.InvariantCulture), thePhases, neutralConductors, pEConductors, pENConductors, halfNeutral, IsMultiConductor, theIsSingleConductor);
                phaseConductorCoreProperty.Value = cable.PhaseConductorCore.Value;
                neutralConductorCoreProperty.Value = cable.NeutralConductorCore.Value;
                insulationProperty.Value = cable.Insulation.Value;
                if (cableSolution != null)
                {
                    if (cableSolution.PhaseConductorResult != null)
                    {
                        phaseConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolution.PhaseConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    phaseConductorNumberOfProperty.Value = Convert.ToString(cableSolution.PhaseConductorNumber, CultureInfo.InvariantCulture);
                    if (cableSolution.NeutralConductorResult != null)
                    {
                        neutralConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolution.NeutralConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    neutralConductorNumberOfProperty.Value = Convert.ToString(cableSolution.NeutralConductorNumber, CultureInfo.InvariantCulture);
                    if (cableSolution.PEConductorResult != null)
                    {
                        pEConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolution.PEConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    pEConductorNumberOfProperty.Value = Convert.ToString(cableSolution.PEConductorNumber, CultureInfo.InvariantCulture);
                    if (cableSolution.PENConductorResult != null)
                    {
                        pENConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolution.PENConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    pENConductorNumberOfProperty.Value = Convert.ToString(cableSolution.PENConductorNumber, CultureInfo.InvariantCulture);
                }
            }
            return theActionResult;
        }

        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            bool theActionResult = true;
            CableSolutionWishes cableSolutionWishes = theSolutionWishes as CableSolutionWishes;
            Cable cable = theElectricalComponent as Cable;
            if (cable != null)
            {
                // The cable carries Multi_core or Single_core; this controller's list and checks read
                // MultiConductor and SingleConductor.
                liveConductorTypeProperty.Value = (cable.LiveConductorType.Value == CableLiveConductorType.Multi_core.ToString() ? CableLiveConductorType.MultiConductor : CableLiveConductorType.SingleConductor).ToString();
                bool IsMultiConductor = false;
                if (liveConductorTypeProperty.Value == CableLiveConductorType.MultiConductor.ToString())
                {
                    IsMultiConductor = true;
                }
                bool halfNeutral = false;
                bool neutralConductors = false;
                bool pEConductors = false;
                bool pENConductors = false;
                int thePhases = 0;
                if (cableSolutionWishes != null)
                {
                    halfNeutral = cableSolutionWishes.HalfNeutral;
                    thePhases = cableSolutionWishes.PhaseCount;
                    if (cableSolutionWishes.NeutralConductorNumber > 0)
                    {
                        neutralConductors = true;
                    }
                    if (cableSolutionWishes.PEConductorNumber > 0)
                    {
                        pEConductors = true;
                    }
                    if (cableSolutionWishes.PENConductorNumber > 0)
                    {
                        pENConductors = true;
                    }
                }
                else
                {
                    if ((cable.Conductors.Value & 2) > 0)
                    {
                        thePhases = thePhases + 1;
                    }
                    if ((cable.Conductors.Value & 4) > 0)
                    {
                        thePhases = thePhases + 1;
                    }
                    if ((cable.Conductors.Value & 8) > 0)
                    {
                        thePhases = thePhases + 1;
                    }
                    neutralConductors = (cable.Conductors.Value & 16) > 0;
                    pEConductors = (cable.Conductors.Value & 1) > 0;
                    pENConductors = (cable.Conductors.Value & 32) > 0;
                }
                if ((cable.PEConductorType.Value == CablePEConductorType.SeparatedPE.ToString() || cable.PEConductorType.Value == CablePEConductorType.SinglePE.ToString()) && IsMultiConductor)
                {
                    if (pEConductors || pENConductors)
                    {
                        multiConductorHasSeparatedPEProperty.Value = Convert.ToString(true, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        multiConductorHasSeparatedPEProperty.Value = Convert.ToString(false, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    multiConductorHasSeparatedPEProperty.Value = Convert.ToString(false, CultureInfo.InvariantCulture);
                }
                bool theIsSingleConductor = false;
                if (liveConductorTypeProperty.Value == CableLiveConductorType.SingleConductor.ToString())
                {
                    theIsSingleConductor = true;
                }
                conductorConstitutionProperty.Value = BuildConductorConstitution(Convert.ToBoolean(multiConductorHasSeparatedPEProperty.Value, CultureInfo.InvariantCulture), thePhases, neutralConductors, pEConductors, pENConductors, halfNeutral, IsMultiConductor, theIsSingleConductor);
                insulationProperty.Value = cable.Insulation.Value;
                phaseConductorCoreProperty.Value = cable.PhaseConductorCore.Value;
                if (cableSolutionWishes != null)
                {
                    // This check compares with the culture-default ToString, while the value is
                    // written with CurrentCulture. If the wished section is not offered, the
                    // wishes are dropped, and every later count and section is then left unset.
                    // A missing PhaseConductorResult skips only the phase section.
                    if (cableSolutionWishes.PhaseConductorResult != null && phaseConductorCrossSectionAreaProperty.AllowedDisplayedValues.Contains(cableSolutionWishes.PhaseConductorResult.ConductorCrossSection.ToString()))
                    {
                        phaseConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolutionWishes.PhaseConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    else if (cableSolutionWishes.PhaseConductorResult != null)
                    {
                        cableSolutionWishes = null;
                    }
                    if (cableSolutionWishes != null)
                    {
                        phaseConductorNumberOfProperty.Value = Convert.ToString(cableSolutionWishes.PhaseConductorNumber, CultureInfo.InvariantCulture);
                    }
                }
                if (cableSolutionWishes != null)
                {
                    if (cableSolutionWishes.PENConductorResult != null)
                    {
                        pENConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolutionWishes.PENConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    pENConductorNumberOfProperty.Value = Convert.ToString(cableSolutionWishes.PENConductorNumber, CultureInfo.InvariantCulture);
                }
                pEConductorCoreProperty.Value = cable.PEConductorCore.Value;
                if (cableSolutionWishes != null)
                {
                    if (cableSolutionWishes.PEConductorResult != null)
                    {
                        pEConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolutionWishes.PEConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    pEConductorNumberOfProperty.Value = Convert.ToString(cableSolutionWishes.PEConductorNumber, CultureInfo.InvariantCulture);
                }
                neutralConductorCoreProperty.Value = cable.NeutralConductorCore.Value;
                if (cableSolutionWishes != null)
                {
                    if (cableSolutionWishes.NeutralConductorResult != null)
                    {
                        neutralConductorCrossSectionAreaProperty.Value = Convert.ToString(cableSolutionWishes.NeutralConductorResult.ConductorCrossSection, CultureInfo.CurrentCulture);
                    }
                    neutralConductorNumberOfProperty.Value = Convert.ToString(cableSolutionWishes.NeutralConductorNumber, CultureInfo.InvariantCulture);
                }
            }
            return theActionResult;
        }

        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            return new List<Guid>();
        }

        protected override Solution BuildDbSolutionFromUserSelection()
        {
            CableSolution theManualChoiceSolution = null;
            // Returns null when the required data is incomplete. phasesCount and the has* flags
            // come from the last UpdateConstitutionProperties call, not from the properties read
            // here.
            if (CheckRequiredData())
            {
                theManualChoiceSolution = CableSolutionFactory.Instance.CreateSolution();
                theManualChoiceSolution.PhaseConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
                theManualChoiceSolution.PhaseCount = phasesCount;
                theManualChoiceSolution.PhaseConductorResult.NumberOfConductor = Convert.ToInt32(PhaseConductorNumberOf.Value, CultureInfo.InvariantCulture);
                theManualChoiceSolution.PhaseConductorResult.OfferConductorSection = Convert.ToDouble(PhaseConductorCrossSectionArea.Value, CultureInfo.CurrentCulture);
                if (hasNeutralProperty == true)
                {
                    theManualChoiceSolution.NeutralConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
                    if (NeutralConductorNumberOf.IsApplicable == true)
                    {
                        theManualChoiceSolution.NeutralConductorResult.NumberOfConductor = Convert.ToInt32(NeutralConductorNumberOf.Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // A neutral that is not applicable inherits the phase conductor count and
                        // section. For example, 2 phase conductors of 95 give a neutral of 2 × 95.
                        theManualChoiceSolution.NeutralConductorResult.NumberOfConductor = theManualChoiceSolution.PhaseConductorResult.NumberOfConductor;
                    }
                    if (NeutralConductorCrossSectionArea.IsApplicable == true)
                    {
                        theManualChoiceSolution.NeutralConductorResult.OfferConductorSection = Convert.ToDouble(NeutralConductorCrossSectionArea.Value, CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        theManualChoiceSolution.NeutralConductorResult.OfferConductorSection = theManualChoiceSolution.PhaseConductorResult.OfferConductorSection;
                    }
                }
                if (hasPEProperty == true)
                {
                    theManualChoiceSolution.PEConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
                    // Number-of values are parsed with the invariant culture and sections with the
                    // current culture, matching how InitWithSolution writes them.
                    theManualChoiceSolution.PEConductorResult.NumberOfConductor = Convert.ToInt32(PEConductorNumberOf.Value, CultureInfo.InvariantCulture);
                    theManualChoiceSolution.PEConductorResult.OfferConductorSection = Convert.ToDouble(PEConductorCrossSectionArea.Value, CultureInfo.CurrentCulture);
                }
                if (hasPENProperty == true)
                {
                    theManualChoiceSolution.PENConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
                    theManualChoiceSolution.PENConductorResult.NumberOfConductor = Convert.ToInt32(PENConductorNumberOf.Value, CultureInfo.InvariantCulture);
                    theManualChoiceSolution.PENConductorResult.OfferConductorSection = Convert.ToDouble(PENConductorCrossSectionArea.Value, CultureInfo.CurrentCulture);
                }
                if (hasReducedNeutralProperty == true)
                {
                    theManualChoiceSolution.HalfNeutral = true;
                }
                else
                {
                    theManualChoiceSolution.HalfNeutral = false;
                }
            }
            return theManualChoiceSolution;
        }
        #endregion

        #endregion
        #endregion

    }
}
