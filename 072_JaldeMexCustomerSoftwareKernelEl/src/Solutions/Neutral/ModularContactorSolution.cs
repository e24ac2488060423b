using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	/// <summary>
	/// Class representing Modular Contactor solution.
	/// </summary>
	[Serializable()]
	public class ModularContactorSolution : Solution
	{
		#region ModularContactor native reference parameters

		/// <summary>
		/// Gets or sets the ModularContactor internal reference.
		/// </summary>
		/// <value>The ModularContactor id.</value>
		public int ModularContactorId { get; set; }


		/// <summary>
		/// Get or set the compatible MCB of the Modular Contactor
		/// </summary>
		/// <value>The Compatible Modular Contactor Id.</value>
		public string ModularContactorCompatibleBreakerId { get; set; }


		/// <summary>
		/// Gets or sets the ModularContactor designation.
		/// </summary>
		/// <value>The ModularContactor designation.</value>
		public string ModularContactorDesignation { get; set; }


        /// <summary>
        /// Gets or sets the ModularContactor number of detected poles.
        /// </summary>
        /// <value>number of detected poles.</value>
        public string ModularContactorDetectedPoles { get; set; }

        /// <summary>
        /// Gets or sets the ModularContactor number of interrupted poles.
        /// </summary>
        /// <value>number of interrupted poles.</value>
        public string ModularContactorInterruptedPoles { get; set; }

		/// <summary>
		/// Gets or sets the ModularContactor rating.
		/// </summary>
		/// <value>The ModularContactor rating.</value>
		public double ModularContactorRating { get; set; }

		/// <summary>
		/// Gets or sets the LAMP Power.
		/// </summary>
		/// <value>The LAMP power.</value>
		public double LAMPPower { get; set; }

        /// <summary>
        /// Gets or sets the Min lamp count.
        /// </summary>
        /// <value>The Min lamp count.</value>
        public double MinLampCount { get; set; }

        /// <summary>
        /// Gets or sets the Max lamp count.
        /// </summary>
        /// <value>The Max lamp count.</value>
        public double MaxLampCount { get; set; }

        /// <summary>
        /// Gets or sets the Marketing order.
        /// </summary>
        /// <value>The Marketing order.</value>
        public double MarketingOrder { get; set; }



        #endregion

		#region Clone
		/// <summary>
		/// Clone this instance.
		/// </summary>
		/// <returns>Return a new instance with the same data as this one.</returns>
		public ModularContactorSolution Clone()
		{
			// The copy is created through the configured factory, so it has the same concrete type
			// as other solutions created that way.
			ModularContactorSolution modularContactorSolution = ElectricalSolutionRessources.Instance.ModularContactorSolutionFactory.CreateModularContactorSolution();
			modularContactorSolution.ModularContactorId = ModularContactorId;
			modularContactorSolution.ModularContactorDesignation = ModularContactorDesignation;
			modularContactorSolution.ModularContactorRating = ModularContactorRating;
            modularContactorSolution.ModularContactorInterruptedPoles = ModularContactorInterruptedPoles;
            modularContactorSolution.ModularContactorDetectedPoles = ModularContactorDetectedPoles;
			modularContactorSolution.ModularContactorCompatibleBreakerId = ModularContactorCompatibleBreakerId;
            // MarketingOrder is copied as well.
            modularContactorSolution.MarketingOrder = MarketingOrder;
            modularContactorSolution.LAMPPower = LAMPPower;
            modularContactorSolution.MinLampCount = MinLampCount;
            modularContactorSolution.MaxLampCount = MaxLampCount;

			// The string properties are shared references, which is harmless because strings are
			// immutable.
			return modularContactorSolution;
		}
		#endregion

		#region UpdateComponent
		/// <summary>
		/// Updates the component with solution.
		/// </summary>
		/// <param name="electricalComponent">The electrical component.</param>
		public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
		{
		}
		#endregion
	}
}
