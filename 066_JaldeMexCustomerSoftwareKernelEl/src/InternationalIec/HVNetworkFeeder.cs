using System;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Class HVNetworkFeeder : Description of Medium Voltage Network Feeder.
    /// </summary>
    [Serializable]
    public class HVNetworkFeeder : ElectricalEquipment.HVNetworkFeeder
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal HVNetworkFeeder()
        {
			
			// Uncreated Electrical properties as IEC (these properties are defined in neutral but not needed in IEC) 
			
			
			Ir.IsApplicable = false;
            // Power and impedance ratings are hidden for this variant. The feeder is described
            // instead by Vr and the short-circuit powers Sk3min and Sk3max.
            Sr.IsApplicable = false;
            Pr.IsApplicable = false;
            Qr.IsApplicable = false;
            Z1.IsApplicable = false;
            R1.IsApplicable = false;
            X1.IsApplicable = false;
            // The short-circuit currents are filled from the values the base constructor left in
            // Vr, Sk3min and Z1MinFromHV.
            this.CalculateIk3max();
            this.CalculateIk3min();
        }

        /// <summary>
        /// Handle the setting of the coherence mode for this equipment.
        /// </summary>
        /// <param name="coherenceMode">The coherence mode to be applied</param>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            HVNetworkFeederInternationalIecCoherenceMode mode = (HVNetworkFeederInternationalIecCoherenceMode)Enum.Parse(typeof(HVNetworkFeederInternationalIecCoherenceMode), coherenceMode);

            Ik3max.InputMode = InputMode.Calculable;
          
            
            // A null Ik3min means the object came from deserialization without its non-serialized
            // properties. They are rebuilt and Ik3min recomputed before its input mode is set.
            if (this.Ik3min == null)
            {
                this.BuildNonSerializedProperties();
                this.CalculateIk3min();
            }
            Ik3min.InputMode = InputMode.Calculable;
                        

            // Frequency is rebuilt the same way, and the Vr list is refreshed because the
            // authorized voltages depend on it.
            if (this.Frequency == null)
            {
                this.BuildNonSerializedFrequecyProperty();
                this.UpdateVrValueList();
            }
            

            switch (mode)
            {
                case HVNetworkFeederInternationalIecCoherenceMode.Default:
                    this.UpdatePropertiesForMode1();
                    break;
                default:
                    break;
            }

        }

        private void UpdatePropertiesForMode1()
        {
            this.Polarity.InputMode = InputMode.Seizable;
            this.Vr.InputMode = InputMode.Seizable;
            this.R1DividedByX1.InputMode = InputMode.Evaluable;
            this.Thdi3.InputMode = InputMode.Seizable;
            this.AmbientTemperatureAir.InputMode = InputMode.Seizable;
            this.CosPhiRated.InputMode = InputMode.Calculable;
            this.Sk3min.InputMode = InputMode.Seizable;
            this.Sk3max.InputMode = InputMode.Seizable;

            // Events
            this.Frequency.ValueChanged += this.UpdateVrValueList;
            // The same handler is added twice, so the check runs twice on every VrFromTransformer
            // change.
            this.VrFromTransformer.ValueChanging += this.CheckSk3MinMax;
            this.VrFromTransformer.ValueChanging += this.CheckSk3MinMax;
            this.Vr.ValueChanging += this.CalculateIk3maxFromVr;
            this.Sk3min.ValueChanging += CheckSk3MinMaxAndCalculateZ1MaxFromLV;
            this.Sk3max.ValueChanging += CheckSk3MinMax;
            this.Sk3max.ValueChanging += CalculateIk3maxFromZ1min;

            // Update R1DividedByX1 value for Crossed Evaluation
            this.R1DividedByX1.Value = this.R1DividedByX1.Value;
        }

        private void CalculateIk3max()
        {
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();
            
            // Ik3max = cmax·Vr / (√3·Z1min). For example, cmax 1.1, Vr 20000 and Z1min 1 Ω give
            // about 12702 A. A zero Z1MinFromHV gives infinity, not an exception.
            this.Ik3max.Value = cmax * this.Vr.Value / (Math.Sqrt(3) * this.Z1MinFromHV);
        }

        private void CalculateIk3min()
        {
            double kCoefForIk3min = 1;
            // Ik3min = Sk3min / (√3·Vr) with factor 1. For example, 500 MVA at 20 kV gives about
            // 14434 A. A zero Vr gives infinity or NaN.
            this.Ik3min.Value = kCoefForIk3min * this.Sk3min.Value / (Math.Sqrt(3) * this.Vr.Value);
        }

        private void CheckSk3MinMax(object sender, CancelValueChangeEventArgs e)
        {
            this.CheckSk3maxLowerThanSk3min();
        }

        private void CheckSk3MinMaxAndCalculateZ1MaxFromLV(object sender, CancelValueChangeEventArgs e)
        {
            this.CheckSk3maxLowerThanSk3min();
            this.CalculateIk3min();
        }

        private void CalculateIk3maxFromZ1min(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculateIk3max();
            this.CalculateIk3min();
        }

        private void CalculateIk3maxFromVr(object sender, CancelValueChangeEventArgs e)
        {
            this.CalculateIk3max();
            this.CalculateIk3min();
        }


        private void UpdateVrValueList(object sender, EventArgs e)
        {
            this.UpdateVrValueList();
        }

        /// <summary>
        /// Update Vr value list according to value chosen for Frequency and Short circuit options.
        /// </summary>
        protected void UpdateVrValueList()
        {
            List<double> availableValues = this.FindVrAutorizedValues();

            // Nothing is changed when no authorized values are found, so Vr keeps its current
            // list.
            if (availableValues == null || availableValues.Count == 0)
            {
                return;
            }
            bool needToUpdateValueList = false;
            // The list is replaced only when its size differs or a value is missing. The key
            // lookup truncates each value to int, so fractional voltages compare by their integer
            // part.
            if (availableValues.Count != this.Vr.ValueList.Count)
            {
                needToUpdateValueList = true;
            }
            else
            {
                foreach (double availableValue in availableValues)
                {
                    int intAvailableValue = (int)availableValue;
                    if (!this.Vr.ValueList.ContainsKey(intAvailableValue))
                    {
                        needToUpdateValueList = true;
                        break;
                    }
                }
            }

            if (needToUpdateValueList)
            {
                double newValue = this.Vr.Value;
                // The current Vr is kept when it is still authorized. Otherwise it falls back to
                // the first value in the list.
                if (!availableValues.Contains(newValue))
                {
                    newValue = availableValues[0];
                }
                this.Vr.UpdateAuthorizedValues(availableValues, newValue);                
            }          
        }

        /// <summary>
        /// Find the list of autohrized voltage values in function of the frequency.
        /// </summary>
        protected virtual List<double> FindVrAutorizedValues()
        {
            return TransformerSearch.ReadListAuthorizedVrOfHVNetworkFeeder(this.Frequency.Value);
        }
    }
}
