using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
	/// <summary>
	/// The class managing a lighting busbar trunking on the International Iec line of offer.
	/// </summary>
	[Serializable]
	public class BtsLighting : Bts, IDistributionComponent
    {
        #region Constructors

        /// <summary>
		/// Empty constructor for this class (not accessible just by clients).
		/// </summary>
		BtsLighting()
		{
            BuildCommonProperties();
		}

		/// <inheritdoc />
		protected override void SetCoherenceMode(string coherenceMode)
		{
            // The base modes are applied first, and this override then forces application type and
            // power supply location to calculated and polarity to sizable.
            base.SetCoherenceMode(coherenceMode);
			ApplicationTypeOf.InputMode = InputMode.Calculable;
			PowerSupplyLocation.InputMode = InputMode.Calculable;
            Polarity.InputMode = InputMode.Sizable;
		}
		/// <summary>
		/// Used to build an instance of this class (inside kernel).
		/// </summary>
		/// <returns>returns an instance of this class</returns>
		protected internal static BtsLighting CreateBtsLighting()
		{
		    return new BtsLighting();
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets the list of compatible application Types for this busbar trunking
        /// </summary>
        public override List<BtsApplicationTypeOf> BtsPossibleApplicationTypes => new List<BtsApplicationTypeOf>(new[] {BtsApplicationTypeOf.LightingChanelHole});

        #endregion
     }
}
