using System;
using System.Linq;
using System.Text;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    [Serializable]
    public struct ElectricalPower
    {
        #region Variables

        /// <summary>
        /// Active power is the real part and reactive power is the imaginary part of this complex
        /// value.
        /// </summary>
        private MultiTypeComplex _ComplexPower;
      
        #endregion

        #region Constructors

        /// <summary>
        /// A purely active power, with zero reactive part.
        /// </summary>
        public ElectricalPower(double real) : this(real, 0) { }

        
        public ElectricalPower(double real, double imaginary)
        {
            this._ComplexPower = new MultiTypeComplex(real, imaginary);
        }

        public ElectricalPower(ComplexCreationTypeEnumeration theComplexCreationType, double apparent, double cosphi)
        {
            this._ComplexPower = new MultiTypeComplex(theComplexCreationType, apparent, cosphi);
        }


        public ElectricalPower(MultiTypeComplex complex)
        {
            this._ComplexPower = complex;
        }
        #endregion

        #region Properties

        public double ActivePower
        {
            get
            {
                return this._ComplexPower.Re;
            }
        }

        public double ReactivePower
        {
            get
            {
                return this._ComplexPower.Im;
            }
        }

        /// <summary>
        /// This is the modulus; for example active 3 and reactive 4 give apparent 5.
        /// </summary>
        public double ApparentPower
        {
            get
            {
                return this._ComplexPower.Modulus;
            }
        }

        /// <summary>
        /// Computed from the argument of the complex power. With a negative reactive part the
        /// argument is negative, but the cosine stays positive.
        /// </summary>
        public double CosPhi
        {
            get
            {
                return System.Math.Cos(this._ComplexPower.Argument);
            }
        }
        #endregion

        #region public function

        /// <summary>
        /// Returns the hash code
        /// </summary>
        /// <returns>Return the hash code</returns>
        public override int GetHashCode()
        {
            return this._ComplexPower.GetHashCode();
        }
        
        /// <summary>
        /// Check if a value equals to this one.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>Object is an equal ElectricalPower</returns>
        public override bool Equals(Object obj)
        {
            if (!(obj is ElectricalPower))
            {
                return false;
            }
            else
            {
                return (this == (ElectricalPower)obj);
            }
        }

        /// <summary>
        /// Print the current value
        /// </summary>
        /// <returns>Return the current value</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("Pr [");
            stringBuilder.Append(this.ActivePower.ToString(System.Globalization.CultureInfo.CurrentCulture));
            stringBuilder.Append("], Qr [");
            stringBuilder.Append(this.ReactivePower.ToString(System.Globalization.CultureInfo.CurrentCulture));
            stringBuilder.Append("], Sr [");
            stringBuilder.Append(this.ApparentPower.ToString(System.Globalization.CultureInfo.CurrentCulture));
            stringBuilder.Append("], CosPhi [");
            stringBuilder.Append(this.CosPhi.ToString(System.Globalization.CultureInfo.CurrentCulture));
            stringBuilder.Append("]");

            return stringBuilder.ToString();
        }
        #endregion

        #region operator

        /// <summary>
        /// Operator ==
        /// </summary>
        public static bool operator ==(ElectricalPower firstValue, ElectricalPower secondValue)
        {
            return (firstValue._ComplexPower == secondValue._ComplexPower);
        }

        /// <summary>
        /// Operator !=
        /// </summary>
        public static bool operator !=(ElectricalPower firstValue, ElectricalPower secondValue)
        {
            return (firstValue._ComplexPower != secondValue._ComplexPower);
        }

        /// <summary>
        /// Operator +
        /// </summary>
        public static ElectricalPower operator +(ElectricalPower firstValue, ElectricalPower secondValue)
        {
            return new ElectricalPower(firstValue._ComplexPower + secondValue._ComplexPower);
        }

        /// <summary>
        /// Operator -
        /// </summary>
        public static ElectricalPower operator -(ElectricalPower firstValue, ElectricalPower secondValue)
        {
            return new ElectricalPower(firstValue._ComplexPower - secondValue._ComplexPower);
        }

        /// <summary>
        /// Operator *
        /// </summary>
        public static ElectricalPower operator *(ElectricalPower electricalPower, double realValue)
        {
            return new ElectricalPower(electricalPower._ComplexPower * realValue);
        }

        /// <summary>
        /// Operator * (commutability)
        /// </summary>
        public static ElectricalPower operator *(double realValue, ElectricalPower electricalPower)
        {
            return electricalPower * realValue;
        }

        /// <summary>
        /// Operator *
        /// </summary>
        public static ElectricalPower operator *(ElectricalPower firstElectricalPower, ElectricalPower secondElectricalPower)
        {
            return new ElectricalPower(firstElectricalPower._ComplexPower * secondElectricalPower._ComplexPower);
        }

        /// <summary>
        /// Operator /
        /// </summary>
        public static ElectricalPower operator /(ElectricalPower electricalPower, double realValue)
        {
            return new ElectricalPower(electricalPower._ComplexPower / realValue);
        }

        /// <summary>
        /// Operator /
        /// </summary>
        public static ElectricalPower operator /(ElectricalPower firstElectricalPower, ElectricalPower secondElectricalPower)
        {
            return new ElectricalPower(firstElectricalPower._ComplexPower / secondElectricalPower._ComplexPower);
        }

        /// <summary>
        /// Compare two electrical power and returns true if equals.
        /// Compare is done with a specified tolerance
        /// </summary>
        /// <param name="firstValue">first value</param>
        /// <param name="secondValue">second value</param>
        /// <param name="tolerance">first tolerance</param>
        /// <returns>Return true if equals</returns>
        public static bool IsEqual(ElectricalPower firstValue, ElectricalPower secondValue, double tolerance)
        {
            return MultiTypeComplex.IsEqual(firstValue._ComplexPower, secondValue._ComplexPower, tolerance);
        }

        
        public static bool IsEqual(ElectricalPower firstValue, ElectricalPower secondValue)
        {
            return firstValue._ComplexPower == secondValue._ComplexPower;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// return the electrical power from active and reactive
        /// </summary>
        /// <param name="active">active</param>
        /// <param name="reactive">reactive</param>
        /// <returns>return the electrical power</returns>
        public static ElectricalPower CalculatePowerWithActiveReactive(double active, double reactive)
        {
            return new ElectricalPower(active, reactive);
        }


        /// <summary>
        /// return the electrical power from CosPhi and apparant
        /// </summary>
        /// <param name="apparent">apparent</param>
        /// <param name="cosphi">cosphi</param>
        /// <returns>return the electrical power</returns>
        public static ElectricalPower CalculatePowerWithApparentCosphi(double apparent, double cosphi)
        {
            // A zero apparent power returns Zero, so cosphi is ignored and not validated in that
            // case.
            if (apparent != 0)
            {
                return new ElectricalPower(ComplexCreationTypeEnumeration.ModulusCosphiComplex, apparent, cosphi);
            }
            return Zero;
        }
        
        /// <summary>
        /// return the electrical power from CosPhi and active
        /// </summary>
        /// <param name="active">active</param>
        /// <param name="cosphi">cosphi</param>
        /// <returns>return the electrical power</returns>
        public static ElectricalPower CalculatePowerWithActiveCosphi(double active, double cosphi)
        {
            // Acos(cosphi) is in 0 to pi, so the reactive part computed here takes its sign from
            // the active power and the angle, never from a separate sign. A cosphi outside -1..1
            // makes Acos return NaN.
            if (active != 0)
            {
                // The modulus is derived from the active power and the angle, and the imaginary
                // part from that modulus and the angle. For example, active 80 and cosphi 0.8 give
                // a modulus of 100 and a reactive part of 60.
                return new ElectricalPower(active, MultiTypeComplex.ImaginaryPartFromModulusAndPhaseAngle(
                    MultiTypeComplex.ModulusFromRAndPhaseAngle(active, Math.Acos(cosphi)), Math.Acos(cosphi)));
            }
            else
            {
                return Zero;
            }
        }

        /// <summary>
        /// return the electrical power from CosPhi and Reactive
        /// </summary>
        /// <param name="reactive">reactive</param>
        /// <param name="cosphi">cosphi</param>
        /// <returns>return the electrical power</returns>
        public static ElectricalPower CalculatePowerWithReactiveCosphi(double reactive, double cosphi)
        {
            if (reactive != 0)
            {
                // This mirrors the active case. For example, reactive 60 and cosphi 0.8 give a
                // modulus of 100 and an active part of 80.
                return new ElectricalPower(MultiTypeComplex.RealPartFromModulusAndPhaseAngle(
                    MultiTypeComplex.ModulusFromXAndPhaseAngle(reactive, Math.Acos(cosphi)), Math.Acos(cosphi)), reactive);
            }
            else
            {
                return Zero;
            }
        }

        /// <summary>
        /// return the electrical power from current and cosphi
        /// </summary>
        /// <param name="voltage">voltage in volts</param>
        /// <param name="current">current in amps</param>
        /// <param name="numberOfPhase">number of phases</param>
        /// <param name="cosphi">cosphi</param>
        /// <returns>return the electrical power</returns>
        public static ElectricalPower CalculatePowerWithCurrentPhaseNumberCosphi(double voltage, double current, int numberOfPhase, double cosphi)
        {
            // For example, 400 V and 10 A give 4000; with 3 phases this becomes about 6928, and
            // with 1 phase about 2309.
            double apparentPower = voltage * current;
            // Any phase count other than 1 or 3 leaves voltage times current unchanged.
            switch (numberOfPhase)
            {
                case 1:
                    {
                        apparentPower /= Math.Sqrt(3);
                        break;
                    }
                case 3:
                    {
                        apparentPower *= Math.Sqrt(3);
                        break;
                    }
            }

            return CalculatePowerWithApparentCosphi(apparentPower, cosphi);
        }

        /// <summary>
        /// Not supported for an electrical power.
        /// </summary>
        /// <param name="electricalPower">Electrical Power to add</param>
        public void Add(ElectricalPower electricalPower)
        {
            // These instance methods always throw; use the operators, which return new values.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported for an electrical power.
        /// </summary>
        /// <param name="electricalPower">Electrical Power to reduce</param>
        public void Subtract(ElectricalPower electricalPower)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported for an electrical power.
        /// </summary>
        /// <param name="electricalPower">Electrical Power used for multiplication</param>
        public void Multiply(ElectricalPower electricalPower)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported for an electrical power.
        /// </summary>
        /// <param name="electricalPower">Electrical Power used for division</param>
        public void Divide(ElectricalPower electricalPower)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// Zero electrical power.
        /// </summary>
        public static readonly ElectricalPower Zero = new ElectricalPower(ComplexCreationTypeEnumeration.ModulusCosphiComplex, 0, 1);
        
        #endregion
    }
}
