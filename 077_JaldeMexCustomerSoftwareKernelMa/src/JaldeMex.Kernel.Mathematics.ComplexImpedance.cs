using System;
using System.Globalization;


namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    /// <summary>
    /// Value type holding a resistance and reactance pair; ordering and Max/Min use only the
    /// magnitude, while equality compares the underlying complex value.
    /// </summary>
    [System.Serializable]
    public struct ComplexImpedance
    {
        /// <summary>
        /// Built from modulus 0 and cosphi 1, so both resistance and reactance are zero; MinNotNull
        /// treats this value as "not set".
        /// </summary>
        public static readonly ComplexImpedance Zero = new ComplexImpedance(ComplexCreationTypeEnumeration.ModulusCosphiComplex, 0, 1);

        private MultiTypeComplex _ComplexImpedance;

        public ComplexImpedance(double real)
            : this(real, 0)
        {

        }
        public ComplexImpedance(double real, double imaginary)
        {
            _ComplexImpedance = new MultiTypeComplex(real, imaginary);
        }

        public double Resistance
        {
            get { return _ComplexImpedance.Re; }
            // The wrapped complex is replaced rather than mutated, so the reactance is kept and
            // only the real part changes.
            set { _ComplexImpedance = new MultiTypeComplex(value, _ComplexImpedance.Im); }
        }

        public double Reactance
        {
            get { return _ComplexImpedance.Im; }
            set { _ComplexImpedance = new MultiTypeComplex(_ComplexImpedance.Re, value); }
        }



        public double Impedance
        {
            get { return _ComplexImpedance.Modulus; }
        }

        public override int GetHashCode()
        {
            return this._ComplexImpedance.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ComplexImpedance))
            {
                return false;
            }
            ComplexImpedance other = (ComplexImpedance)obj;
            return this == other;
        }

        #region operator

        private ComplexImpedance(ComplexCreationTypeEnumeration theComplexCreationType, double apparent, double cosphi)
        {
            _ComplexImpedance = new MultiTypeComplex(theComplexCreationType, apparent, cosphi);
        }

        private ComplexImpedance(MultiTypeComplex complex)
        {
            _ComplexImpedance = complex;
        }

        public override string ToString()
        {
            return "R [" + Resistance.ToString(CultureInfo.CurrentCulture) + "], Q [" + Reactance.ToString(CultureInfo.CurrentCulture) + "], Z [" + Impedance.ToString(CultureInfo.CurrentCulture) + "]";
        }

        /// <summary>
        /// Equality goes through the complex value, so two impedances with the same magnitude but
        /// different angles are not equal even though neither is greater than the other.
        /// </summary>
        public static bool operator ==(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            return (firstValue._ComplexImpedance == secondValue._ComplexImpedance);
        }

        public static bool operator>(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            if((firstValue.Impedance> secondValue.Impedance))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts in descending order: the larger magnitude returns -1. For magnitudes 5 and 3,
        /// Compare(5, 3) is -1.
        /// </summary>
        public static int Compare(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            if (firstValue.Impedance > secondValue.Impedance)
            {
                return -1;
            }
            if (firstValue.Impedance < secondValue.Impedance)
            {
                return 1;
            }
            return 0;
        }

        public static bool operator <(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            if (firstValue.Impedance < secondValue.Impedance)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// On equal magnitudes the second argument is returned.
        /// </summary>
        public static ComplexImpedance Max(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            if (firstValue > secondValue)
                return firstValue;
            return secondValue;
        }

        public static ComplexImpedance Min(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            if (firstValue < secondValue)
                return firstValue;
            return secondValue;
        }

        /// <summary>
        /// Returns the smaller magnitude, ignoring an operand equal to Zero; if both are Zero the
        /// result is Zero.
        /// </summary>
        public static ComplexImpedance MinNotNull(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            if(firstValue == Zero)
                return secondValue;

            if (secondValue == Zero)
                return firstValue;
            
            if (firstValue < secondValue)
                return firstValue;

            return secondValue;
        }


        public static bool operator !=(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            return (firstValue._ComplexImpedance != secondValue._ComplexImpedance);
        }

        public static ComplexImpedance operator +(ComplexImpedance firstValue, ComplexImpedance secondValue)
        {
            return new ComplexImpedance(firstValue._ComplexImpedance + secondValue._ComplexImpedance);
        }

        /// <summary>
        /// Scales resistance and reactance by the same factor, so the angle is unchanged for
        /// positive factors.
        /// </summary>
        public static ComplexImpedance operator *(ComplexImpedance ComplexImpedance, double realValue)
        {
            return new ComplexImpedance(ComplexImpedance._ComplexImpedance*realValue);
        }

        public void Add(ComplexImpedance ComplexImpedance)
        {
            throw new NotSupportedException();
        }

        public void Multiply(ComplexImpedance ComplexImpedance)
        {
            throw new NotSupportedException();
        }
        
        #endregion
    }
}
