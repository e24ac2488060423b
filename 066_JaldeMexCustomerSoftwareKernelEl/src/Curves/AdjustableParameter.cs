/*
 * Base class for parameters that report themselves as adjustable; concrete subclasses must supply
 * the first and last values, their flags and how values are added.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;

    [Serializable]
    public abstract class AdjustableParameter : Parameter
    {
        protected AdjustableParameter(string label, ParameterSymbol symbol) : base(label, symbol)
        {
        }

        /// <summary>
        /// Fixed to true here, though subclasses may override it again.
        /// </summary>
        public override bool IsAdjustable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Re-declared abstract, forcing each concrete subclass to implement these members itself.
        /// </summary>
        public abstract override bool IsFirstValue { get; }

        public abstract override bool IsLastValue { get; }

        public abstract override double FirstValue { get; }

        public abstract override double LastValue { get; }

        public abstract override void AddValues(double[] values);
    }
}
