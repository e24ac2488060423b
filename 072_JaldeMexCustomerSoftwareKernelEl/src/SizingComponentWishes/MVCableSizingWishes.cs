/*
 * Collects the values an MV cable sizing run must meet and turns them into a cache key string. The
 * key begins with the base GenerateKey result and then adds each of the five properties as a
 * ",Name=value" pair. Any two instances that match on all five values and on the base key produce
 * the same string, so they share a cached solution.
 */
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class MVCableSizingWishes : SizingWishes
    {
        private DistributedConstantConductorCore _conductorCore;
        private double _designCurrent;
        private double _designVoltage;
        private double _ik3max;
        private JaldeMex.CustomerSoftware.Kernel.ElectricalResources.MVCableLiveConductorType _liveConductorType;

        public MVCableSizingWishes()
        {
        }

        public DistributedConstantConductorCore ConductorCore
        {
            get { return _conductorCore; }
            set { _conductorCore = value; }
        }

        public double DesignCurrent
        {
            get { return _designCurrent; }
            set { _designCurrent = value; }
        }

        public double DesignVoltage
        {
            get { return _designVoltage; }
            set { _designVoltage = value; }
        }

        public double Ik3Max
        {
            get { return _ik3max; }
            set { _ik3max = value; }
        }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalResources.MVCableLiveConductorType LiveConductorType
        {
            get { return _liveConductorType; }
            set { _liveConductorType = value; }
        }

        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            StringBuilder builderStringPrecicion = new StringBuilder();
            builderStringPrecicion.Append(this.GenerateKey());

            // The order of the pairs and their labels fix the key format. Changing either one
            // changes every key, so entries cached under the old format no longer match.
            builderStringPrecicion.Append(",ConductorCore=" + this.ConductorCore.ToString());
            // Parameterless double.ToString() uses the current culture. For example, 12.5 may
            // appear as "12.5" or "12,5", so the same wishes can give different keys under
            // different cultures.
            builderStringPrecicion.Append(",DesignCurrent=" + this.DesignCurrent.ToString());
            builderStringPrecicion.Append(",DesignVoltage=" + this.DesignVoltage.ToString());
            builderStringPrecicion.Append(",Ik3Max=" + this.Ik3Max.ToString());
            builderStringPrecicion.Append(",LiveConductorType=" + this.LiveConductorType.ToString());
            return builderStringPrecicion.ToString();
        }
    }
}
