using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// A tolerance given as factors of the reference value, e.g. Min 0.9 and Max 1.1 around 100
	/// give 90 to 110.
	/// </summary>
	[Serializable]
	public class RelativeToleranceWrap : ToleranceWrap
	{
        private double valueToUseForZeroReference;

        public RelativeToleranceWrap(double min, double max)
            : this(min, max, 0)
		{
		}

        public RelativeToleranceWrap(double min, double max, double valueToUseForZeroReference)
            : base(min, max)
        {
            this.valueToUseForZeroReference = valueToUseForZeroReference;
        }

		internal override double GetLowValue(double x)
		{
			if (x == 0.0)
				return this.valueToUseForZeroReference * this.Min;
			return x * this.Min;
		}

		internal override double GetHighValue(double x)
		{
            if (x == 0.0)
                return this.valueToUseForZeroReference * this.Max;
            return x * this.Max;
		}
	}
}
