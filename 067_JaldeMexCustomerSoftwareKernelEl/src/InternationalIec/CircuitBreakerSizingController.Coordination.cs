using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using SizingComponentWishes = JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec {
    public partial class CircuitBreakerSizingController : ElectricalEquipmentSizing.CircuitBreakerSizingController {
        /// <summary>
        /// Keeps breakers approved for the LV transformer at the requested voltage, only where the
        /// trip unit matches the approved pairing and its rating covers ISize.
        /// </summary>
        static IEnumerable<DataRow> JoinFilterOnTransformerCoordination(IEnumerable<DataRow> circuitBreakerList, SizingComponentWishes.CircuitBreakerSizingWishes wishes)
        {
            // CopyToDataTable throws on an empty sequence, so the caller must pass at least one
            // breaker row.
            using (DataTable DTbreaker = circuitBreakerList.CopyToDataTable())
            using (DataTable DTTransformerToLV = ElectricalSolutionRuntimeData.CircuitBreakerRuntimeDatabase.isCircuitBreakerAllowedWithTransformerLV(wishes.Voltage, wishes.TheLVTransformerId))
            {
                return (from protection in DTbreaker.AsEnumerable()
                        join lvToCb in DTTransformerToLV.AsEnumerable()
                        on protection.Field<int>("BREAKER_BreakerId") equals lvToCb.Field<int>("TRANSFOLVTOCB_BreakerId")
                        
                        select new {protection=protection, lvToCb= lvToCb } into c
                        where c.protection.Field<double>("TU_Rating") >= wishes.ISize
                        && c.protection.Field<int>("TU_TripUnitId") == c.lvToCb.Field<int>("TRANSFOLVTOCB_TripUnitId")
                        select c.protection);
            }
        }
        static IEnumerable<DataRow> FilterOnUpsDownstreamCoordination(IEnumerable<DataRow> circuitBreakerList, SizingComponentWishes.CircuitBreakerSizingWishes wishes)
        { 
            return JoinFilterOnUpsDownStreamCoordination(circuitBreakerList, wishes);
        }

        /// <summary>
        /// Keeps breakers whose breaker and trip unit pair the downstream UPS accepts, rated from
        /// ISize up to the UPS trip unit limit.
        /// </summary>
        static IEnumerable<DataRow> JoinFilterOnUpsDownStreamCoordination(IEnumerable<DataRow> circuitBreakerList, SizingComponentWishes.CircuitBreakerSizingWishes wishes)
        {
            using (DataTable DTbreaker = circuitBreakerList.CopyToDataTable())
            {
                // Ids seen in the incoming rows narrow the UPS table before the join, so unrelated
                // UPS pairings are never compared.
                List<int> cbIds = new List<int>();
                List<int> tripUnitIds = new List<int>();
                foreach (var protection in circuitBreakerList)
                {
                    if (!cbIds.Contains(protection.Field<int>("BREAKER_BreakerId")))
                    {
                        cbIds.Add(protection.Field<int>("BREAKER_BreakerId"));
                    }

                    if (!tripUnitIds.Contains(protection.Field<int>("TU_TripUnitId")))
                    {
                        tripUnitIds.Add(protection.Field<int>("TU_TripUnitId"));
                    }
                }
                using (DataTable DTUpsToBreaker = ElectricalSolutionRuntimeData.CircuitBreakerRuntimeDatabase.isCircuitBreakerAllowedWithDownstreamUps(wishes.TheDownstreamUpsId))
                {
                    // Distinct on DataRow compares references, so it only removes repeats of the
                    // same row object.
                    var upsToCbPreFilter = DTUpsToBreaker.AsEnumerable().Where(upsToCb => cbIds.Contains(upsToCb.Field<int>("Input_Ups_CBId")) && tripUnitIds.Contains(upsToCb.Field<int>("Input_Ups_TUId"))).Distinct();
                    var protectionPreFilter = DTbreaker.AsEnumerable().Where(protection => protection.Field<double>("TU_Rating") >= wishes.ISize).Distinct();

                    return (from protection in protectionPreFilter
                            join upsToCb in upsToCbPreFilter
                                on protection.Field<int>("BREAKER_BreakerId") equals upsToCb.Field<int>("Input_Ups_CBId")
                            select new { protection = protection, upsToCb = upsToCb } into c
                            where
                            c.protection.Field<int>("TU_TripUnitId") == c.upsToCb.Field<int>("Input_Ups_TUId")
                            && c.protection.Field<double>("TU_Rating") <= BaseRuntimeDatabase.ToDouble(c.upsToCb["input_Ups_TURating"], -1)
                            select c.protection).Distinct();
                }
            }
        }

        /// <summary>
        /// applicationField names the row column that isApplicationTypeAllowed checks against the
        /// requested application type.
        /// </summary>
        static IEnumerable<DataRow> FilterOnApplicationType(IEnumerable<DataRow> circuitBreakerList, string applicationField, SizingComponentWishes.CircuitBreakerSizingWishes wishes) {
            return circuitBreakerList.Where(row => {
                return ElectricalSolutionRuntimeData.CircuitBreakerRuntimeDatabase.isApplicationTypeAllowed(
                row, wishes.ApplicationType, applicationField);
            });
        }

      
    }
}
