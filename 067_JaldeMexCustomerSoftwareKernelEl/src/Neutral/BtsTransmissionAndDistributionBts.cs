namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;


    public partial class BtsTransmissionAndDistributionBts : IComparer<BtsSolution>
    {
        #region Constructors

        private readonly PolarityEnumeration polarity;

        public BtsTransmissionAndDistributionBts(PolarityEnumeration polarity)
        {
            this.polarity = polarity;
        }
        #endregion


        /// <summary>
        /// Ranks power-distribution options with the lowest rating first; message count, then
        /// marketing order, then phase I2t, then designation break ties.
        /// </summary>
        public int Compare(BtsSolution x, BtsSolution y)
        {
            if (x.Rating < y.Rating)
            {
                return -1;
            }

            if (x.Rating > y.Rating)
            {
                return 1;
            }

            if (x.SizingMessageList.Count < y.SizingMessageList.Count)
            {
                return -1;
            }

            if (x.SizingMessageList.Count > y.SizingMessageList.Count)
            {
                return 1;
            }

            // CepStructurIsBetter is called in both directions, so when neither is better the
            // comparison falls through to marketing order.
            if (CepStructurIsBetter(x, y))
            {
                return -1;
            }

            if (CepStructurIsBetter(y, x))
            {
                return 1;
            }

            if (x.MarketingOrder < y.MarketingOrder)
            {
                return -1;
            }

            if (x.MarketingOrder > y.MarketingOrder)
            {
                return 1;
            }

            // I2t ph
            if (x.I2tPh < y.I2tPh)
            {
                return -1;
            }

            if (x.I2tPh > y.I2tPh)
            {
                return 1;
            }

            return String.Compare(x.Designation, y.Designation, StringComparison.CurrentCulture);
        }


        /// <summary>
        /// The PE conductor structure of x is better than that of y.
        /// </summary>
        private static bool CepStructurIsBetter(BtsSolution x, BtsSolution y)
        {
            return IsPeBetter(x.PeTypeOf, y.PeTypeOf);
        }

        /// <summary>
        /// Only Iso is better than Connected; every other pair, including equal types, returns
        /// false, so this never rates two types as mutually better.
        /// </summary>
        private static bool IsPeBetter(BtsPeType x, BtsPeType y)
        {
            if (x == BtsPeType.Iso && y == BtsPeType.Connected)
            {
                return true;
            }

            return false;
        }
    }
}
