using System;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Current as a complex value: the real part is active current and the imaginary part is
    /// reactive current. As a struct it is copied on assignment.
    /// </summary>
    [Serializable]
    public struct ComplexCurrent
    {
        private MultiTypeComplex _ComplexPower;

        /// <summary>
        /// With a zero imaginary part, a positive real current has argument 0, so CosPhi is 1.
        /// </summary>
        public ComplexCurrent(double real)
            : this(real, 0)
        {
        }

        public ComplexCurrent(double real, double imaginary)
        {
            this._ComplexPower = new MultiTypeComplex(real, imaginary);
        }

        /// <summary>
        /// Builds the value from an apparent magnitude and a cos phi. How they are read depends on
        /// the creation type.
        /// </summary>
        public ComplexCurrent(ComplexCreationTypeEnumeration theComplexCreationType, double apparent, double cosphi)
        {
            this._ComplexPower = new MultiTypeComplex(theComplexCreationType, apparent, cosphi);
        }

        public ComplexCurrent(MultiTypeComplex complex)
        {
            this._ComplexPower = complex;
        }

        /// <summary>
        /// Return the real part of this complex number.
        /// </summary>
        public double ActiveCurrent
        {
            get
            {
                return this._ComplexPower.Re;
            }
        }

        /// <summary>
        /// Return the imaginary part of this complex number.
        /// </summary>
        public double ReactiveCurrent
        {
            get
            {
                return this._ComplexPower.Im;
            }
        }

        /// <summary>
        /// Return the modulus of this complex number.
        /// </summary>
        public double ApparentCurrent
        {
            get
            {
                return this._ComplexPower.Modulus;
            }
        }

        /// <summary>
        /// Method for the Cos phy of ComplexCurrent
        /// </summary>
        public double CosPhi
        {
            get
            {
                // The sign of the reactive part is lost here. Arguments of +0.5 and -0.5 rad both
                // give about 0.878.
                return Math.Cos(this._ComplexPower.Argument);
            }
        }

        /// <summary>
        /// Returns hash code for instance of ComplexCurrent struct.
        /// </summary>
        /// <returns>
        /// Hash code for instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is delegated to the wrapped value so that it stays consistent with the ==
            // operator.
            return this._ComplexPower.GetHashCode();
        }

        /// <overloads>
        /// Returns a value indicating whether this instance is equal to the specified
        /// ComplexCurrent structure, or a specified object.
        /// </overloads>
        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified
        /// object.
        /// </summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns>
        /// True if <c>obj</c> is an instance of ComplexCurrent and equals the
        /// value of this instance; otherwise, False.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null and boxed values of any other type compare unequal.
            if (!(obj is ComplexCurrent))
            {
                return false;
            }

            ComplexCurrent v = (ComplexCurrent)obj;

            return this == v;
        }

        /// <summary>
        /// Returns a text describing the values of this instance.
        /// </summary>
        /// <returns>A System.String containing the values of this instance.</returns>
        public override string ToString()
        {
            // Uses the current culture, so the decimal separator varies by machine. The text is
            // not meant to be parsed back.
            return "Pr [" + this.ActiveCurrent.ToString(CultureInfo.CurrentCulture) +
                   "], Qr [" + this.ReactiveCurrent.ToString(CultureInfo.CurrentCulture) +
                   "], Sr [" + this.ApparentCurrent.ToString(CultureInfo.CurrentCulture) +
                   "], CosPhi [" + this.CosPhi.ToString(CultureInfo.CurrentCulture) + "]";
        }

        /// <summary>
        /// Equal operator
        /// </summary>
        /// <param name="firstValue">a left operand</param>
        /// <param name="secondValue">a right operand</param>
        /// <returns>True if equal</returns>
        public static bool operator ==(ComplexCurrent firstValue, ComplexCurrent secondValue)
        {
            // Equality is exactly the wrapped MultiTypeComplex equality.
            return firstValue._ComplexPower == secondValue._ComplexPower;
        }

        /// <summary>
        /// Different operator
        /// </summary>
        /// <param name="firstValue">a left operand</param>
        /// <param name="secondValue">a right operand</param>
        /// <returns>True if differents</returns>
        public static bool operator !=(ComplexCurrent firstValue, ComplexCurrent secondValue)
        {
            return firstValue._ComplexPower != secondValue._ComplexPower;
        }
    }
}
