using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Named numeric constant with a display label and a symbol; the parameterless constructor
    /// leaves both strings null and the value at zero.
    /// </summary>
    [Serializable]
    public class Constant
    {
        private string labelValue;
        private string symbolValue;
        private double valueValue;

        public Constant()
        {
        }

        public Constant(string label, double constantValue, string symbol)
        {
            Label = label;
            Symbol = symbol;
            Value = constantValue;
        }

        public string Label
        {
            get
            {
                return labelValue;
            }
            set
            {
                labelValue = value;
            }
        }

        public double Value
        {
            get
            {
                return valueValue;
            }
            set
            {
                valueValue = value;
            }
        }

        public string Symbol
        {
            get
            {
                return symbolValue;
            }
            set
            {
                symbolValue = value;
            }
        }
    }
}
