using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.InternationalIec
{
    [Serializable]
    public class ConductorResult : Neutral.ConductorResult
    {
	    /// <summary>
        /// Initializes a new instance of the <see cref="Solutions.Neutral.ConductorResult"/> class.
        /// </summary>
        protected internal ConductorResult()
        {
        }

		/// <summary>
        /// Updates the data for impedance and reactance.
        /// </summary>
        /// <param name="frequencyRatio">The frequency ratio.</param>
        /// <param name="conductorCore">The conductor core.</param>
        /// <param name="cable">The cable.</param>
        public override void UpdateDataForImpedanceAndReactance(double frequencyRatio, string conductorCore, Cable cable)
        {
            // Throws InvalidCastException unless the cable is the IEC Cable type, because the
            // trefoil-or-flat arrangement is only read from its method of installation.
            UpdateDataForImpedanceAndReactance(frequencyRatio, conductorCore, cable.Length.Value, cable.LiveConductorType.Value, ((ElectricalEquipment.InternationalIec.Cable)cable).MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value, cable.Insulation.Value);
        }

        /// <summary>
        /// Updates the data for impedance and reactance.
        /// </summary>
        /// <param name="frequencyRatio">The frequency ratio.</param>
        /// <param name="conductorCore">The conductor core.</param>
        /// <param name="length">The length.</param>
        /// <param name="liveConductorTypeValue">The live conductor type value.</param>
        /// <param name="conductorArrangementTrefoilOrFlatValue">The conductor arrangement trefoil or flat value.</param>
        /// <param name="insulationValue">The insulation value.</param>
        public override void UpdateDataForImpedanceAndReactance(double frequencyRatio, string conductorCore, double length, string liveConductorTypeValue, string conductorArrangementTrefoilOrFlatValue, string insulationValue)
        {
            // The core name must parse exactly as a DistributedConstantConductorCore member, or
            // Enum.Parse throws ArgumentException. Resistivity is then looked up by that enum's
            // name. Lambda depends only on the conductor type and its arrangement.
            this.FrequencyRatio = frequencyRatio;
            this.ConductorCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), conductorCore);
            this.Length = length;
            this.Lambda = ElectricalResourcesFactory.Instance.RetrieveCableReactivity(liveConductorTypeValue, conductorArrangementTrefoilOrFlatValue);
            this.Rh0 = ElectricalResourcesFactory.Instance.RetrieveCableResistivity(this.ConductorCore.ToString());

            //Cast sur l'enum PermissibleTemperature
            this.Theta = this.ReadTheta(insulationValue);
        }
    }
}
