namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

    public class SurgeArresterSizingController : Neutral.SurgeArresterSizingController
    {
        protected internal SurgeArresterSizingController()
        {
            // Sets the base property, which the new typed ComponentSizingResult casts back when
            // read.
            this.ComponentSizingResult = new SurgeArresterSizingResult();
        }

        /// <summary>
        /// Hides the base property with a typed view; setting it is limited to this class.
        /// </summary>
        public new SurgeArresterSizingResult ComponentSizingResult
        {
            get
            {
                return (SurgeArresterSizingResult)base.ComponentSizingResult;
            }

            private set
            {
                base.ComponentSizingResult = value;
            }
        }

        public override bool Size(
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.SizingWishes wishes,
            Guid theSizedComponentId,
            string theSizedFunctionalBlockName,
            string theSizedComponentName,
            bool isFixedSizing)
        {
            // Wishes of any other type leave everything untouched, and the method returns false.
            SurgeArresterSizingWishes spdWishes = wishes as SurgeArresterSizingWishes;
            bool isFixed = false;
            if (spdWishes != null)
            {
                // The collection and the current result are reset before any lookup, so a failed
                // run never keeps the previous candidates.
                if (this.SurgeArresterSolutions != null)
                {
                    this.SurgeArresterSolutions.Clear();
                }
                else
                {
                    this.SurgeArresterSolutions = new SolutionCollection();
                }
                SurgeArresterSolution = null;
                ComponentSizingResult.SolutionList.Clear();
                ComponentSizingResult.CurrentSolution = null;
                var spdDataSolutionList = SurgeArresterRuntimeDatabase.GetAllSurgeArresters(spdWishes);

                // The catalogue query already applies the wishes; an empty result gives a message
                // built from voltage, polarity, earthing arrangement and disconnector type.
                if (spdDataSolutionList.Any())
                {
                    // An offer is kept when the wished Isc lies in its range, bounds included. For
                    // example, a range of 6 to 10 with Isc 10 passes. Rows for one SpdId are
                    // grouped into one solution.
                    var query = from spdSolution in spdDataSolutionList
                                where spdSolution.MinIsc <= spdWishes.Isc && spdSolution.MaxIsc >= spdWishes.Isc
                                group spdSolution by spdSolution.SpdId into g
                                select new { SPDId = g.Key, SPDDataSolution = g };

                    if (!query.Any())
                    {
                        SizingMessage illuminationMsg = new SizingMessage(theSizedComponentId, System.Guid.Empty, "Sizing.SurgeArrester.Error.WarningOnIscFilter", InternationalIecDictionaryAccessor.Instance, ElectricalPropertyBuilder.Build(spdWishes.Isc * 1000, Power10Ratio.Kilo, MksaUnit.Ampere));
                        ComponentSizingResult.SizingMessageCollection.Add(illuminationMsg);
                    }
                    else
                    {
                        SurgeArresterSolutions = new SolutionCollection();
                        foreach (var spd in query)
                        {
                            SurgeArresterSolution solution = new SurgeArresterSolution();
                            solution.SpdId = spd.SPDId;
                            // Device fields come from the group's first row, so the rows of one
                            // SpdId are taken to share them; only the breaker link and rating
                            // differ per row.
                            solution.AdditionalInstructions = spd.SPDDataSolution.First().AdditionalInstructions;
                            solution.Designation = spd.SPDDataSolution.First().Designation;
                            solution.DisconnectorType = spd.SPDDataSolution.First().DisconnectorType;
                            solution.Imax = spd.SPDDataSolution.First().Imax;
                            solution.IsIT440Device = spd.SPDDataSolution.First().IsIT440Device;
                            solution.Polarity = spd.SPDDataSolution.First().Polarity;
                            solution.RangeName = spd.SPDDataSolution.First().RangeName;
                            solution.ReferenceNumber = spd.SPDDataSolution.First().ReferenceNumber;
                            solution.TypeOrClass = spd.SPDDataSolution.First().TypeOrClass;
                            solution.Voltage = spdWishes.Voltage;
                            // Isc is set to the device's upper bound, not to the wished value.
                            solution.Isc = spd.SPDDataSolution.First().MaxIsc;
                            solution.AssociatedProtections = new List<AssociatedProtection>();
                            // Each grouped row adds one associated breaker, so one device lists
                            // every breaker rating it can pair with.
                            foreach (SurgeArresterDataSolution spdDataSolution in spd.SPDDataSolution)
                            {
                                solution.AssociatedProtections.Add(new AssociatedProtection() { CBLinkId = spdDataSolution.CBLinkId, Rating = spdDataSolution.CBRating });
                            }

                            SurgeArresterSolutions.Add(solution);
                        }

                        // Catalogue order decides the selection, because no sorting is done.
                        SurgeArresterSolution = SurgeArresterSolutions.ElementAt(0) as SurgeArresterSolution;
                        this.ComponentSizingResult.SolutionList = SurgeArresterSolutions;
                        this.ComponentSizingResult.CurrentSolution = SurgeArresterSolution;
                        // True only when at least one device passed the Isc filter.
                        isFixed = true;
                    }
                }
                else
                {
                    SizingMessage illuminationMsg = new SizingMessage(theSizedComponentId, System.Guid.Empty, "Sizing.SurgeArrester.Error.WarningOnSolutionNotFound", InternationalIecDictionaryAccessor.Instance, ElectricalPropertyBuilder.Build(spdWishes.Voltage, Power10Ratio.Unit, MksaUnit.Volt), ElectricalPropertyBuilder.Build(spdWishes.Polarity), ElectricalPropertyBuilder.Build(spdWishes.SystemEarthingArrangement), ElectricalPropertyBuilder.Build(spdWishes.DisconnectorType));
                    ComponentSizingResult.SizingMessageCollection.Add(illuminationMsg);
                }
            }

            return isFixed;
        }
    }
}
