/*
 * Carries one VIP relay offer: its designation in Range, its minimum and maximum rating, and a
 * list of rating settings that the constructor starts empty so converters can add to it.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class MVProtectionVIPOfferData : IMVProtectionVIPOfferData
    {
        public MVProtectionVIPOfferData()
        {
            RatingSettings = new List<double>();
        }

        public string Range { get; internal set; }
        public double MinRating { get; internal set; }
        public double MaxRating { get; internal set; }
        public List<double> RatingSettings { get; internal set; }
    }
}
