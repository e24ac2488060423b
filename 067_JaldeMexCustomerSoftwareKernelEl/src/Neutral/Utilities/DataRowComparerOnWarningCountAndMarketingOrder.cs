using System;
using System.Collections.Generic;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Utilities
{
    /// <summary>
    /// Ranks catalogue rows: fewer warnings first, then breaker range marketing order, then
    /// polarity preference, then trip unit marketing order, then option order.
    /// </summary>
    internal class DataRowComparerOnWarningCountAndMarketingOrder : IComparer<DataRow>
    {
        private readonly CircuitBreakerSizingWishes theSizingWishes;

        public DataRowComparerOnWarningCountAndMarketingOrder(CircuitBreakerSizingWishes wishes)
        {
            theSizingWishes = wishes;
        }

        #region IComparer<DataRow> Members

        public int Compare(DataRow x, DataRow y)
        {
            //By default good !
            int comparison = -1;

            // The row columns are cast straight to int, so a DBNull or non-int value here throws
            // an InvalidCastException.
            if ((int)x["WARNING_COUNT"] > (int)y["WARNING_COUNT"])
            {
                comparison = 1;
            }
            else if ((int)x["WARNING_COUNT"] < (int)y["WARNING_COUNT"])
            {
                comparison = -1;
            }
            else if ((int)x["BREAKERRANGE_MarketingOrder"] > (int)y["BREAKERRANGE_MarketingOrder"])
            {
                comparison = 1;
            }

            else if ((int)x["BREAKERRANGE_MarketingOrder"] < (int)y["BREAKERRANGE_MarketingOrder"])
            {
                comparison = -1;
            }

            else
            {
                // The main polarity list is searched first; the alternative list is used only when
                // the main list has no match.
                PolarityForSizing polx = theSizingWishes.PolarityList.Find(
                                             FindCorrectPolarityForSizing(x));

                if (polx == null)
                {
                    polx = theSizingWishes.PolarityListAlternative.Find(
                               FindCorrectPolarityForSizing(x));
                }

                PolarityForSizing poly = theSizingWishes.PolarityList.Find(FindCorrectPolarityForSizing(y));

                if (poly == null)
                {
                    poly = theSizingWishes.PolarityListAlternative.Find(
                               FindCorrectPolarityForSizing(y));
                }

                // Both lookups are dereferenced, so every row reaching this point must match an
                // entry in one of the two lists or a NullReferenceException follows.
                if (!polx.IsAlternative && poly.IsAlternative)
                {
                    comparison = -1;
                }
                else if (polx.IsAlternative && !poly.IsAlternative)
                {
                    comparison = 1;
                }
                else if (polx.Order > poly.Order)
                {
                    comparison = 1;
                }
                else if (polx.Order < poly.Order)
                {
                    comparison = -1;
                }
                else
                {
                    int orderX = -1;
                    int orderY = -1;

                    // The RCD-associated marketing order columns are used only when an RCD
                    // association is wished and possible; otherwise the plain columns apply.
                    if (!theSizingWishes.IsDDRAssociation ||
                        theSizingWishes.DDRImplementation == RcdImplementation.IsNotPossible)
                    {
                        // Any of the three feeder protection flags selects the feeder column;
                        // otherwise the row is ranked as an incomer.
                        if (theSizingWishes.IsBTSFeederProtection ||
                            theSizingWishes.IsDSFeederProtection ||
                            theSizingWishes.IsMLVSFeederProtection)
                        {
                            orderX = (int)x["TU_FeederMarketingOrder"];
                            orderY = (int)y["TU_FeederMarketingOrder"];
                        }
                        else
                        {
                            orderX = (int)x["TU_IncomerMarketingOrder"];
                            orderY = (int)y["TU_IncomerMarketingOrder"];
                        }
                    }
                    else
                    {
                        if (theSizingWishes.IsBTSFeederProtection ||
                            theSizingWishes.IsDSFeederProtection ||
                            theSizingWishes.IsMLVSFeederProtection)
                        {
                            orderX = (int)x["TU_DDRFeederMarketingOrder"];
                            orderY = (int)y["TU_DDRFeederMarketingOrder"];
                        }
                        else
                        {
                            orderX = (int)x["TU_DDRIncomerMarketingOrder"];
                            orderY = (int)y["TU_DDRIncomerMarketingOrder"];
                        }
                    }

                    if (orderX > orderY)
                    {
                        comparison = 1;
                    }
                    else if (orderX < orderY)
                    {
                        comparison = -1;
                    }
                    else if (x["TU_OptionOrder"] == DBNull.Value || y["TU_OptionOrder"] == DBNull.Value)
                    {
                        comparison = 0;
                    }
                    else if ((int)x["TU_OptionOrder"] > (int)y["TU_OptionOrder"])
                    {
                        comparison = 1;
                    }
                    else if ((int)x["TU_OptionOrder"] < (int)y["TU_OptionOrder"])
                    {
                        comparison = -1;
                    }
                    else
                    {
                        comparison = 0;
                    }
                }
            }

            return comparison;
        }

        /// <summary>
        /// Builds a predicate matching a polarity entry to a row by interrupted poles, detected
        /// poles and neutral type.
        /// </summary>
        private static Predicate<PolarityForSizing> FindCorrectPolarityForSizing(DataRow dr)
        {
            return delegate(PolarityForSizing polarityForSizing)
                       {
                           if (polarityForSizing.Pole.InterruptedPoles == (int)dr["BREAKER_InterruptedPoles"])
                           {
                               // When the trip unit has a neutral type, its detected pole count
                               // includes the neutral, so one is taken off before comparing; e.g.
                               // 4 detected poles with a neutral match a wished 3.
                               if (((int)dr["TU_NeutralTypeFlags"] == (int)TripUnitNeutralTypeFlags.None
                                    && polarityForSizing.Pole.DetectedPoles == (int)dr["TU_DetectedPoles"])
                                   || ((int)dr["TU_NeutralTypeFlags"] != (int)TripUnitNeutralTypeFlags.None
                                       && polarityForSizing.Pole.DetectedPoles == (int)dr["TU_DetectedPoles"] - 1))
                               {
                                   // The neutral CSA ratio and the row's neutral type flags are
                                   // bit masks; any shared bit counts as a match.
                                   return ((int)polarityForSizing.Pole.NeutralPhaseCsaRatio
                                           & (int)dr["TU_NeutralTypeFlags"]) != 0;
                               }
                           }
                           return false;
                       };
        }

        #endregion
    }
}
