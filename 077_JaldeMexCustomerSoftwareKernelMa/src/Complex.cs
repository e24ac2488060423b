using System;
using JaldeMex.CustomerSoftware.Kernel.Mathematics.Exceptions;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Resources;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    /// <summary>
    /// Represents complex numbers.
    /// Complex numbers have two parts, an imaginary part and a real part.
    /// </summary>
    [Serializable]
    public struct Complex
    {
        /// <summary>
        /// This is a mutable struct. Mutating methods called on a readonly field or on a value
        /// returned by a property change a copy, not the stored value.
        /// </summary>
        private double _Re;
        private double _Im;

        /// <summary>
        /// Initializes a new instance of the <see cref="Complex"/> struct.
        /// </summary> 
        /// <param name="real">The real value.</param>
        public Complex(double real)
            : this(real, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Complex"/> struct.
        /// </summary> 
        /// <param name="real">The real value.</param>
        /// <param name="imaginary">The imaginary value.</param>
        public Complex(double real, double imaginary)
        {
            this._Re = real;
            this._Im = imaginary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Complex"/> struct.
        /// </summary> 
        /// <param name="complex">The Complex value.</param>
        public Complex(Complex complex)
        {
            this._Re = complex._Re;
            this._Im = complex._Im;
        }

        /// <summary>
        /// Gets or sets the value of the real part of the complex number.
        /// </summary>
        /// <value>The real value.</value>
        public double Re
        {
            get
            {
                return this._Re;
            }

            set
            {
                this._Re = value;
            }
        }

        /// <summary>
        ///  Gets or sets the value of the imaginary part of the complex number.
        /// </summary>
        /// <value>The imaginary value.</value>
        public double Im
        {
            get
            {
                return this._Im;
            }

            set
            {
                this._Im = value;
            }
        }

        /// <summary>
        /// Gets the modulus. <c>Modulus = sqrt(Re²+Im²)</c>
        /// </summary>
        public double Modulus
        {
            get
            {
                // Rounding to 13 decimals makes (3, 4) give exactly 5, but any modulus below 5e-14
                // reads as 0. Squares overflow to infinity once a part exceeds about 1.34e154.
                return Math.Round(Math.Sqrt(this._Re * this._Re + this._Im * this._Im), 13);
            }
        }

        /// <summary>
        /// Gets the Rounded (2) modulus.
        /// </summary>
        public double RoundedModulus
        {
            get
            {
                // This rounds the already rounded modulus. Math.Round defaults to rounding
                // midpoints to even, so 0.125 gives 0.12.
                return Math.Round(this.Modulus, 2);
            }
        }

        /// <summary>
        /// Gets the Rounded (2) real part.
        /// </summary>
        public double RoundedRe
        {
            get
            {
                return Math.Round(this._Re, 2);
            }
        }

        /// <summary>
        /// Gets the Rounded (2) imaginary part.
        /// </summary>
        public double RoundedIm
        {
            get
            {
                return Math.Round(this.Im, 2);
            }
        }

        /// <summary>
        /// Gets the conjugate.
        /// conjugate of a complex number <c>a + bi</c> is <c>a – bi</c>.
        /// </summary>
        public Complex Conjugate
        {
            get
            {
                return new Complex(this._Re, -this._Im);
            }
        }

        /// <summary>
        /// Plus the specified complex value.
        /// </summary>
        /// <param name="complex">The complex value to add.</param>
        public void Plus(Complex complex)
        {
            // Same effect as Add.
            this._Re += complex._Re;
            this._Im += complex._Im;
        }

        /// <summary>
        /// Normalize the complex number.
        /// </summary>
        public void Normalize()
        {
            // Divides by the rounded modulus, so (3, 4) becomes (0.6, 0.8). A value whose modulus
            // rounds to 0 is left unchanged rather than divided by zero.
            double r = this.Modulus;
            if (r == 0)
            {
                return;
            }

            this._Re /= r;
            this._Im /= r;
        }

        /// <summary>
        /// Add a complex number to the current instance.
        /// </summary>
        /// <param name="complex">The complex value.</param>
        public void Add(Complex complex)
        {
            this._Re += complex._Re;
            this._Im += complex._Im;
        }

        /// <summary>
        /// Subtracts a complex number to the current instance.
        /// </summary>
        /// <param name="complex">The complex value.</param>
        public void Subtract(Complex complex)
        {
            this._Re -= complex._Re;
            this._Im -= complex._Im;
        }

        /// <summary>
        /// Multiplies a complex number to the current instance.
        /// </summary>
        /// <param name="complex">The complex value.</param>
        public void Multiply(Complex complex)
        {
            // Both parts are computed before either field is written, because the imaginary part
            // needs the original _Re. For example, (1+2i)(3+4i) = -5+10i.
            double realPart = (this._Re * complex._Re) - (this._Im * complex._Im);
            double imaginaryPart = (this._Re * complex._Im) + (this._Im * complex._Re);

            this._Re = realPart;
            this._Im = imaginaryPart;
        }

        /// <summary>
        /// Divides a complex number from the current instance.
        /// </summary>
        /// <param name="complex">The complex value.</param>
        public void Divide(Complex complex)
        {
            // we need to cache the current instance
            double reA = this._Re;
            // Both operands are copied first because the fields are overwritten below. This also
            // keeps x.Divide(x) correct.
            double imA = this._Im;

            double reB = complex._Re;
            double imB = complex._Im;

            double invDiv = reB * reB + imB * imB;
            // double.Epsilon is about 4.9e-324, so this catches an exact zero divisor and divisors
            // whose parts are both below about 1.5e-162, where the squares underflow.
            if (invDiv <= double.Epsilon)
            {
                // Unlike operator /, which returns Zero, a zero divisor leaves both parts NaN
                // here.
                this._Re = double.NaN;
                this._Im = double.NaN;

                return;
            }

            // for division see en.wikipedia.org/wiki/Complex_number#Division
            this._Re = (reA * reB + imA * imB) / invDiv;
            this._Im = (imA * reB - reA * imB) / invDiv;
        }

        /// <summary>
        /// Negates the current instance.
        /// </summary>
        public void Negate()
        {
            this._Re = -this._Re;
            this._Im = -this._Im;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR ignores order, so (a, b) and (b, a) share a hash.
            return this._Re.GetHashCode() ^ this._Im.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null and any type other than Complex compare unequal.
            if (!(obj is Complex))
            {
                return false;
            }

            Complex secondValue = (Complex)obj;
            return this == secondValue;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Formatted with the current culture. For example, (3, 4) gives "3 + i*4 =>
            // Z = 5".
            return this._Re.ToString() + " + i*" + this._Im.ToString() + " => Z = " + this.Modulus.ToString();
        }

        #region Operator overload of Complex type

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(Complex firstValue, Complex secondValue)
        {
            // double.Epsilon is the smallest positive double, so this is exact comparison in
            // practice. For example, 0.1+0.2 and 0.3 differ by about 5.6e-17 and compare unequal.
            // NaN parts never compare equal. IsEqual takes a tolerance.
            return (Math.Abs(firstValue.Re - secondValue.Re) <= double.Epsilon) && (Math.Abs(firstValue.Im - secondValue.Im) <= double.Epsilon);
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="complexValue">The complex value.</param>
        /// <param name="realValue">The real value.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(Complex complexValue, double realValue)
        {
            // The real value becomes a complex number with a zero imaginary part.
            return complexValue == (Complex)realValue;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <param name="complexValue">The complex value.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(double realValue, Complex complexValue)
        {
            return ((Complex)realValue) == complexValue;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(Complex firstValue, Complex secondValue)
        {
            return !(firstValue == secondValue);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="complexValue">The complex value.</param>
        /// <param name="realValue">The real value.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(Complex complexValue, double realValue)
        {
            return !(complexValue == realValue);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <param name="complexValue">The complex value.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(double realValue, Complex complexValue)
        {
            return !(realValue == complexValue);
        }

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="complexValue">The complex value.</param>
        /// <param name="realValue">The real value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator +(Complex complexValue, double realValue)
        {
            return complexValue + (Complex)realValue;
        }

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <param name="complexValue">The complex value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator +(double realValue, Complex complexValue)
        {
            return (Complex)realValue + complexValue;
        }

        /// <summary>
        /// Implements the operator +.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator +(Complex firstValue, Complex secondValue)
        {
            return new Complex(firstValue._Re + secondValue._Re, firstValue._Im + secondValue._Im);
        }

        /// <summary>
        /// Negates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator -(Complex value)
        {
            return new Complex(-value._Re, -value._Im);
        }

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator -(Complex firstValue, Complex secondValue)
        {
            return new Complex(firstValue._Re - secondValue._Re, firstValue._Im - secondValue._Im);
        }

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="complexValue">The complex value.</param>
        /// <param name="realValue">The real value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator -(Complex complexValue, double realValue)
        {
            return complexValue - (Complex)realValue;
        }

        /// <summary>
        /// Implements the operator -.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <param name="complexValue">The complex value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator -(double realValue, Complex complexValue)
        {
            return (Complex)realValue - complexValue;
        }

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="complexValue">The complex value.</param>
        /// <param name="realValue">The real value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator *(Complex complexValue, double realValue)
        {
            return complexValue * (Complex)realValue;
        }

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <param name="complexValue">The complex value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator *(double realValue, Complex complexValue)
        {
            // Multiplication commutes, so operand order does not change the result.
            return complexValue * (Complex)realValue;
        }

        /// <summary>
        /// Implements the operator *.
        /// </summary>
        /// <param name="firstComplex">The first complex Value.</param>
        /// <param name="secondComplex">The second complex Value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator *(Complex firstComplex, Complex secondComplex)
        {
            double a = firstComplex.Re;
            double b = firstComplex.Im;
            double c = secondComplex.Re;
            double d = secondComplex.Im;

            // (a+bi)(c+di) = (ac-bd) + (ad+bc)i. For example, (1+2i)(3+4i) = -5+10i.
            return new Complex((a * c) - (b * d), a * d + b * c);
        }

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="complexValue">The complex value.</param>
        /// <param name="realValue">The real value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator /(Complex complexValue, double realValue)
        {
            return complexValue / (Complex)realValue;
        }

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <param name="complexValue">The complex value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator /(double realValue, Complex complexValue)
        {
            return (Complex)realValue / complexValue;
        }

        /// <summary>
        /// Implements the operator /.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result of the operator.</returns>
        public static Complex operator /(Complex firstValue, Complex secondValue)
        {
            double a = firstValue.Re;
            double b = firstValue.Im;
            double c = secondValue.Re;
            double d = secondValue.Im;

            double invDiv = c * c + d * d;
            // Only an exact zero divisor is caught here. It yields Zero, so 1/Complex.Zero ==
            // Complex.Zero, unlike Divide, which yields NaN.
            if (invDiv == 0)
            {
                return Complex.Zero;
            }

            // for division see en.wikipedia.org/wiki/Complex_number#Division
            double realPart = ((a * c) + (b * d)) / invDiv;
            // Example: (1+2i)/(3+4i) gives realPart = 11/25 = 0.44 and imaginaryPart = 2/25 = 0.08.
            double imaginaryPart = ((b * c) - (a * d)) / invDiv;

            return new Complex(realPart, imaginaryPart);
        }
        #endregion

        #region cast operator : explicit
        /// <summary>
        /// Performs an explicit conversion from <see cref="int"/> to <see cref="Complex"/>.
        /// </summary>
        /// <param name="integerValue">The integer value.</param>
        /// <returns>The result of the conversion.</returns>
        public static explicit operator Complex(int integerValue)
        {
            return new Complex((double)integerValue, 0.0);
        }

        /// <summary>
        /// Performs an explicit conversion from <see cref="float"/> to <see cref="Complex"/>.
        /// </summary>
        /// <param name="floatValue">The float value.</param>
        /// <returns>The result of the conversion.</returns>
        public static explicit operator Complex(float floatValue)
        {
            return new Complex((double)floatValue, 0.0);
        }

        /// <summary>
        ///  Performs an explicit conversion from <see cref="System.Double"/> to <see cref="Complex"/>.
        /// </summary>
        /// <param name="realValue">The real value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static explicit operator Complex(double realValue)
        {
            return new Complex((double)realValue, 0.0);
        }


        /// <summary>
        /// Performs an explicit conversion from <see cref="JaldeMex.CustomerSoftware.Kernel.Mathematics.Complex"/> to <see cref="int"/>.
        /// </summary>
        /// <param name="complex">The complex.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static explicit operator int(Complex complex)
        {
            // The imaginary part is discarded and the real part is truncated toward zero: 2.9
            // gives 2, and -2.9 gives -2.
            return (int)complex.Re;
        }

        /// <summary>
        /// Performs an explicit conversion from <see cref="JaldeMex.CustomerSoftware.Kernel.Mathematics.Complex"/> to <see cref="float"/>.
        /// </summary>
        /// <param name="complex">The complex.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static explicit operator float(Complex complex)
        {
            // The imaginary part is discarded, and precision drops to float.
            return (float)complex.Re;
        }

        /// <summary>
        /// Performs an explicit conversion from <see cref="JaldeMex.CustomerSoftware.Kernel.Mathematics.Complex"/> to <see cref="double"/>.
        /// </summary>
        /// <param name="complex">The complex.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static explicit operator double(Complex complex)
        {
            // The imaginary part is discarded.
            return (double)complex.Re;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Constructs a new Complex value from modulus and argument.
        /// </summary>
        /// <param name="modulus">The modulus.</param>
        /// <param name="argument">The argument.</param>
        /// <returns>the new complex number.</returns>
        public static Complex FromModulusArgument(double modulus, double argument)
        {
            // The argument is in radians. For modulus 2 and argument π/2, the result is about
            // (1.2e-16, 2), because cos(π/2) is not exactly 0.
            var CosArg = modulus * Math.Cos(argument);
            var SinArg = modulus * Math.Sin(argument);

            return new Complex(CosArg, SinArg);
        }

        /// <summary>
        /// Gets the real part from modulus and the imaginary part.
        /// </summary>
        /// <param name="modulus">The modulus.</param>
        /// <param name="xImaginary">The imaginary.</param>
        /// <returns>The real part.</returns>
        public static double RealPartFromModulusAndImaginaryPart(double modulus, double xImaginary)
        {
            // Returns only the non-negative root, so the sign of the real part is lost. For
            // example, modulus 5 and imaginary part 3 give 4. When |imaginary| ≥ modulus, the
            // result is 0 rather than NaN.
            var result = modulus * modulus - xImaginary * xImaginary;

            return result > 0 ? Math.Sqrt(result) : 0;
        }

        /// <summary>
        /// Gets the Imaginary part from modulus and real part.
        /// </summary>
        /// <param name="modulus">The modulus.</param>
        /// <param name="realPart">The real part.</param>
        /// <returns>The imaginary part.</returns>
        public static double ImaginaryPartFromModulusAndRealPart(double modulus, double realPart)
        {
            // Returns only the non-negative root. For example, modulus 5 and real part 4 give 3.
            // When |real| ≥ modulus, the result is 0.
            var result = modulus * modulus - realPart * realPart;

            return result > 0 ? Math.Sqrt(result) : 0;
        }

        /// <summary>
        /// Gets the modulus from the real part and the phase angle.
        /// </summary>
        /// <param name="real">The real part.</param>
        /// <param name="phaseAngle">The phase angle.</param>
        /// <returns>The modulus.</returns>
        public static double ModulusFromRAndPhaseAngle(double real, double phaseAngle)
        {
            // Real 3 at angle 0 gives 3. The angle is in radians.
            var cosArg = Math.Cos(phaseAngle);

            // A zero real part is rejected even at angles where the modulus could be non-zero.
            if (Math.Abs(real) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("real", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullRealPart"));
            }

            // Only a cosine within double.Epsilon of zero is rejected. cos(π/2) is about 6.1e-17,
            // so it passes and gives a modulus near 1.6e16 times the real part.
            if (Math.Abs(cosArg) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("phaseAngle", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullCosePhaseAngle"));
            }

            return real / cosArg;
        }

        /// <summary>
        /// gets the modulus from imaginary and the phase angle.
        /// </summary>
        /// <param name="imaginary">The imaginary.</param>
        /// <param name="phaseAngle">The phase angle.</param>
        /// <returns>the modulus.</returns>
        public static double ModulusFromXAndPhaseAngle(double imaginary, double phaseAngle)
        {
            var sinArg = Math.Sin(phaseAngle);

            // A zero imaginary part is rejected.
            if (Math.Abs(imaginary) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("imaginary", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullImaginaryPart"));
            }

            // Only a sine within double.Epsilon of zero is rejected. sin(π) is about 1.2e-16, so
            // it passes and gives a very large modulus.
            if (Math.Abs(sinArg) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("phaseAngle", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullCosePhaseAngle"));
            }

            return imaginary / sinArg;
        }

        /// <summary>
        /// Gets the real part from modulus and the phase angle.
        /// </summary>
        /// <param name="modulus">The module.</param>
        /// <param name="phaseAngle">The phase angle.</param>
        /// <returns>The real value.</returns>
        public static double RealPartFromModulusAndPhaseAngle(double modulus, double phaseAngle)
        {
            // The angle is in radians.
            return modulus * Math.Cos(phaseAngle);
        }

        /// <summary>
        /// Gets the imaginary part from modulus and phase angle.
        /// </summary>
        /// <param name="modulus">The module.</param>
        /// <param name="phaseAngle">The phase angle.</param>
        /// <returns>The imaginary part.</returns>
        public static double ImaginaryPartFromModulusAndPhaseAngle(double modulus, double phaseAngle)
        {
            // The angle is in radians.
            return modulus * Math.Sin(phaseAngle);
        }

        /// <summary>
        /// Determines whether the specified first value is equal.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified first value is equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsEqual(Complex firstValue, Complex secondValue, double tolerance)
        {
            // The comparison is strict and each part is checked on its own (a square, not a
            // circle). A tolerance of 0 is never met. With tolerance 0.01, (1, 1) and (1.005,
            // 0.995) are equal.
            return (Math.Abs(firstValue._Re - secondValue._Re) < tolerance)
                && (Math.Abs(firstValue._Im - secondValue._Im) < tolerance);
        }

        #endregion

        #region Constante public static members

        /// <summary>
        /// Represents Zero value.
        /// </summary>
        public static readonly Complex Zero = new Complex(0.0, 0.0);

        /// <summary>
        /// Represents i.
        /// </summary>
        public static readonly Complex I = new Complex(0.0, 1.0);

        /// <summary>
        /// Represents the maximum value.
        /// </summary>
        public static readonly Complex MaxValue = new Complex(Double.MaxValue, Double.MaxValue);
        #endregion
    }
}
