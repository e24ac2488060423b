using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc
{

    /// <summary>
    /// French supply feeder: choosing the source type sets a default earthing system.
    /// </summary>
    [global::System.Serializable]
    public class LVNetworkFeeder : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.LVNetworkFeeder
    {
        protected internal LVNetworkFeeder()
        {
            // Hooked in the constructor so every feeder reacts from creation, including when the
            // type is first assigned.
            this.TypeOf.PropertyChanged += new PropertyChangedEventHandler(TypeOf_PropertyChanged);
        }

        /// <summary>
        /// A generator source defaults to IT and a MV/LV transformer source to TN-S. Each default
        /// is applied only when the arrangement list offers it; otherwise the current value is
        /// left.
        /// </summary>
        private void TypeOf_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                if (this.TypeOf.Value == LvFeederTypeofSourceEnumeration.Generator.ToString())
                {
                    if (this.SystemEarthingArrangement.ValueList.ContainsKey(SystemEarthingArrangementEnumeration.IT.ToString()))
                    {
                        this.SystemEarthingArrangement.Value = SystemEarthingArrangementEnumeration.IT.ToString();
                    }
                }
            }

            if (e.PropertyName == "Value")
            {
                if (this.TypeOf.Value == LvFeederTypeofSourceEnumeration.TrMvLv.ToString())
                {
                    if (this.SystemEarthingArrangement.ValueList.ContainsKey(SystemEarthingArrangementEnumeration.TNS.ToString()))
                    {
                        this.SystemEarthingArrangement.Value = SystemEarthingArrangementEnumeration.TNS.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// In short-circuit power mode the source type becomes user-enterable. The mode string must
        /// name a member of the IEC feeder mode enum, or Enum.Parse throws.
        /// </summary>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            base.SetCoherenceMode(coherenceMode);
            if ((LVNetworkFeederInternationalIecCoherenceMode)System.Enum.Parse(typeof(LVNetworkFeederInternationalIecCoherenceMode), coherenceMode) == LVNetworkFeederInternationalIecCoherenceMode.ShortcircuitPower)
            {
                this.TypeOf.InputMode = InputMode.Seizable;
            }
        }
    }
}
