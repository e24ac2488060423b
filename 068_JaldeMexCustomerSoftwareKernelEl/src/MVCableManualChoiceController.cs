using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    public class MVCableManualChoiceController : ManualChoiceController
    {
        ManualChoiceStringCollectionElectricalProperty liveConductorTypeProperty;
        ManualChoiceStringCollectionElectricalProperty conductorCoreProperty;
        ManualChoiceDoubleCollectionElectricalProperty voltageProperty;
        ManualChoiceDoubleCollectionElectricalProperty crossSectionAreaProperty;
        ManualChoiceDoubleCollectionElectricalProperty conductorNumberProperty;

        protected override string ElectricalPropertyKeyPrefix
        {
            get { return "MVCBL.MAN.ATT."; }
        }

        public override string ControllerLabel
        {
            get { return NeutralDictionaryAccessor.Instance.GetString("ManualChoiceController.ControllerLabel.MVCable"); }
        }

        public MVCableManualChoiceController(SolutionCollection theSolutionCollection)
            : base(ManualChoiceControllerTypeEnumeration.MVCable)
        {
            // The alternate solutions must be in place before the properties are built and
            // refreshed, because the non-catalogue lists are read from them.
            InitializeAlternateSolutionsCollection(theSolutionCollection);
            BuildProperties();

            // notify all updated properties
            UpdateAllLowerProperties(null);
        }

        void BuildProperties()
        {
            // Properties are built in a different order from the choose order; the choose order is
            // fixed separately by BuildOrderList.
            liveConductorTypeProperty = BuildStringCollectionProperty("LiveConductorType");
            crossSectionAreaProperty = BuildDoubleCollectionProperty("CrossSectionArea");
            voltageProperty = BuildDoubleCollectionProperty("Voltage");
            conductorNumberProperty = BuildDoubleCollectionProperty("ConductorNumber");
            conductorCoreProperty = BuildStringCollectionProperty("ConductorCore");

            // Subscription happens after every property exists, so change handlers never see an
            // unbuilt field.
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();

            BuildOrderList();
        }

        void BuildOrderList()
        {
            // This order sets the narrowing cascade: each later property's list depends on the
            // values of all earlier ones, matching the filters used in GetListOfValues.
            ChooseOrderList.Add(liveConductorTypeProperty);
            ChooseOrderList.Add(conductorCoreProperty);
            ChooseOrderList.Add(voltageProperty);
            ChooseOrderList.Add(crossSectionAreaProperty);
            ChooseOrderList.Add(conductorNumberProperty);
        }

        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> theList = new List<string>();
            // Values come either from the full catalogue database or only from the already
            // proposed alternatives, with the same filter chain in both branches.
            if (this.IsFullDatabaseCatalog)
            {
                switch (electricalProperty.Key)
                {
                    case "MVCBL.MAN.ATT.LiveConductorType":
                        theList = ManualChoiceMVCableRuntimeDatabase.ReadManualChoiceAvaillableLiveConductorType();
                        break;

                    case "MVCBL.MAN.ATT.ConductorCore":
                        theList = ManualChoiceMVCableRuntimeDatabase.ReadManualChoiceAvaillableConductorCore(liveConductorTypeProperty.Value);
                        break;

                    case "MVCBL.MAN.ATT.Voltage":
                        theList = ManualChoiceMVCableRuntimeDatabase.ReadManualChoiceAvaillableVoltage(liveConductorTypeProperty.Value, conductorCoreProperty.Value);
                        break;

                    case "MVCBL.MAN.ATT.CrossSectionArea":
                        theList = ManualChoiceMVCableRuntimeDatabase.ReadManualChoiceAvaillableCrossSectionArea(liveConductorTypeProperty.Value, conductorCoreProperty.Value, voltageProperty.Value);
                        break;

                    case "MVCBL.MAN.ATT.ConductorNumber":
                        theList = ManualChoiceMVCableRuntimeDatabase.ReadManualChoiceAvaillableConductorNumber(liveConductorTypeProperty.Value, conductorCoreProperty.Value, voltageProperty.Value, crossSectionAreaProperty.Value);
                        break;
                }
            }
            else
            {
                switch (electricalProperty.Key)
                {
                    case "MVCBL.MAN.ATT.LiveConductorType":
                        theList = ReadManualChoiceAvaillableLiveConductorTypeFromAlternateSolution();
                        break;
                    case "MVCBL.MAN.ATT.ConductorCore":
                        theList = ReadManualChoiceAvaillableConductorCoreFromAlternateSolution(liveConductorTypeProperty.Value);
                        break;
                    case "MVCBL.MAN.ATT.Voltage":
                        theList = ReadManualChoiceAvaillableVoltageFromAlternateSolution(liveConductorTypeProperty.Value, conductorCoreProperty.Value);
                        break;
                    case "MVCBL.MAN.ATT.CrossSectionArea":
                        theList = ReadManualChoiceAvaillableCrossSectionAreaFromAlternateSolution(liveConductorTypeProperty.Value, conductorCoreProperty.Value, voltageProperty.Value);
                        break;
                    case "MVCBL.MAN.ATT.ConductorNumber":
                        theList = ReadManualChoiceAvaillableConductorNumberFromAlternateSolution(liveConductorTypeProperty.Value, conductorCoreProperty.Value, voltageProperty.Value, crossSectionAreaProperty.Value);
                        break;

                }
            }
            return theList;
        }

        List<string> ReadManualChoiceAvaillableConductorNumberFromAlternateSolution(string liveConductorType, string conductorCore, double voltage, double conductorNumber)
        {
            return AlternateSolutionsCollection.Where(s => ((MVCableSolution)s).LiveConductorType.ToString() == liveConductorType
                                                                && ((MVCableSolution)s).ConductorCore.ToString() == conductorCore
                                                                    && ((MVCableSolution)s).RatedVoltage == voltage
                                                                        && ((MVCableSolution)s).CrossSectionArea == crossSectionAreaProperty.Value)
                                                            .Select(s => ((MVCableSolution)s).ConductorNumber.ToString(CultureInfo.CurrentUICulture)).Distinct().ToList();
        }
        List<string> ReadManualChoiceAvaillableCrossSectionAreaFromAlternateSolution(string liveConductorType, string conductorCore, double voltage)
        {
            return AlternateSolutionsCollection.Where(s => ((MVCableSolution)s).LiveConductorType.ToString() == liveConductorType
                                                                    && ((MVCableSolution)s).ConductorCore.ToString() == conductorCore
                                                                        && ((MVCableSolution)s).RatedVoltage == voltage)
                                                         .Select(s => ((MVCableSolution)s).CrossSectionArea.ToString(CultureInfo.CurrentUICulture)).Distinct().ToList();
        }
        List<string> ReadManualChoiceAvaillableVoltageFromAlternateSolution(string liveConductorType, string conductorCore)
        {
            return AlternateSolutionsCollection.Where(s => ((MVCableSolution)s).LiveConductorType.ToString() == liveConductorType
                                                                && ((MVCableSolution)s).ConductorCore.ToString() == conductorCore)
                                                    .Select(s => ((MVCableSolution)s).RatedVoltage.ToString(CultureInfo.CurrentUICulture)).Distinct().ToList();
        }
        List<string> ReadManualChoiceAvaillableConductorCoreFromAlternateSolution(string liveConductorType)
        {
            // Distinct keeps each choice once when several alternatives share a value.
            return AlternateSolutionsCollection.Where(s => ((MVCableSolution)s).LiveConductorType.ToString() == liveConductorType)
                                                .Select(s => ((MVCableSolution)s).ConductorCore.ToString()).Distinct().ToList();
        }
        List<string> ReadManualChoiceAvaillableLiveConductorTypeFromAlternateSolution()
        {
            // Every alternative is cast to MVCableSolution; the collection is expected to hold
            // only that type, otherwise the cast throws.
            return AlternateSolutionsCollection.Select(s => ((MVCableSolution)s).LiveConductorType.ToString()).Distinct().ToList();
        }

        public override bool CheckRequiredData()
        {
            // No mandatory field is checked, so building a solution is always attempted.
            return true;
        }

        /// <summary>
        /// Seeding from an existing solution is rejected; only solution wishes can prefill the
        /// choices.
        /// </summary>
        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returns true even when the wishes or component are of another type; in that case no
        /// property is changed.
        /// </summary>
        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            bool returnValue = true;
            MVCableSolutionWishes theWishes = theSolutionWishes as MVCableSolutionWishes;
            if ((theElectricalComponent is MVCable) && (theWishes != null))
            {
                // Values are assigned in the choose order so that each property is set after those
                // it depends on.
                liveConductorTypeProperty.Value = theWishes.LiveConductorType.ToString();
                conductorCoreProperty.Value = theWishes.ConductorCore.ToString();
                voltageProperty.Value = theWishes.RatedVoltage;
                crossSectionAreaProperty.Value = theWishes.CrossSectionArea;
                conductorNumberProperty.Value = theWishes.ConductorNumber;
            }
            return returnValue;
        }

        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            // A candidate matches only if all five chosen values match exactly; doubles are
            // compared with ==, so a catalogue value that differs by rounding yields no match and
            // an empty id list.
            return AlternateSolutionsCollection.Where(s => ((MVCableSolution)s).LiveConductorType.ToString() == liveConductorTypeProperty.Value
                                                                && ((MVCableSolution)s).ConductorCore.ToString() == conductorCoreProperty.Value
                                                                    && ((MVCableSolution)s).RatedVoltage == voltageProperty.Value
                                                                        && ((MVCableSolution)s).ConductorNumber == conductorNumberProperty.Value
                                                                            && ((MVCableSolution)s).CrossSectionArea == crossSectionAreaProperty.Value)
                                                          .Select(s => s.Id);
        }

        protected override Solution BuildDbSolutionFromUserSelection()
        {
            MVCableSolution theSolution = null;

            if (CheckRequiredData())
            {
                // Created before the lookup so that a non-null, default solution is returned even
                // when no single catalogue offer matches.
                theSolution = MVCableSolutionFactory.Instance.CreateSolution();

                List<IMVCableOfferData> theList = 
                    ManualChoiceMVCableRuntimeDatabase.ReadManualChoice(liveConductorTypeProperty.Value,
                                                                         conductorCoreProperty.Value,
                                                                            voltageProperty.Value,
                                                                                crossSectionAreaProperty.Value,
                                                                                    (int)conductorNumberProperty.Value);
                // A solution is built only when the catalogue returns exactly one offer; zero or
                // several matches leave the freshly created empty solution from the factory as the
                // result.
                if(theList.Count == 1)
                {
                    theSolution = MVCableSizingController.ConvertMVCableDataToMVCableSolution(theList.First());
                }
            }
            return theSolution;
        }
    }
}
