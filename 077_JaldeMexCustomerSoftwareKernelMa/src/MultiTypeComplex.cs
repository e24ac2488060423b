#region Configuration
using System;

using JaldeMex.CustomerSoftware.Kernel.Mathematics.Exceptions;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    // NOTE: Do not implement interfaces IComparable and IComparable<MultiTypeComplex> because
    // it's mathematically impossible to determine a general order between complexes.  A
    // particular application may consider (1,1) to be larger than (0,0), but since (0,1) must
    // be LESS than (1,0), comparing all pairs does not produce a total order.

    [System.Serializable]
    public struct MultiTypeComplex
    {
		#region Static field members

		#region Constants values

		public static readonly MultiTypeComplex Zero = new MultiTypeComplex(0.0, 0.0);
		public static readonly MultiTypeComplex I = new MultiTypeComplex(0.0, 1.0);
        /// <summary>
        /// Both parts are double.MaxValue, so Modulus overflows to positive infinity when squared.
        /// </summary>
        public static readonly MultiTypeComplex MaxValue = new MultiTypeComplex(double.MaxValue, double.MaxValue);
        #endregion


		#endregion

		#region Private fields


        private ComplexCreationTypeEnumeration _complexCreationTypeProperty;

        private double _value1Property;

        private double _value2Property;
		#endregion
		
		#region Instance Constructor

        public MultiTypeComplex(double real) : this(real, 0) { }  // by default real complex

        public MultiTypeComplex(double real, double imaginary) : this(ComplexCreationTypeEnumeration.RealImaginaryComplex, real, imaginary) { }

        /// <summary>
        /// The meaning of theValue1 and theValue2 depends on the creation type: (re, im), (modulus,
        /// cosphi) or (real, cosphi). No range check is made here. Bad values only show up later,
        /// when Re, Im, Modulus or Cosphi are read.
        /// </summary>
        public MultiTypeComplex(ComplexCreationTypeEnumeration theComplexCreationTypeEnumeration, double theValue1, double theValue2)
		{
            _complexCreationTypeProperty = theComplexCreationTypeEnumeration;      
            _value1Property = theValue1;
            _value2Property = theValue2;          
        }

		/// <summary>
		/// The copy keeps the creation type along with both stored values, so the copy derives the
		/// same Re, Im, Modulus and Cosphi.
		/// </summary>
		public MultiTypeComplex(MultiTypeComplex complex)
		{
		    _complexCreationTypeProperty = complex._complexCreationTypeProperty;
			_value1Property = complex._value1Property;
			_value2Property = complex._value2Property;
		}
		#endregion

		#region public properties

        /// <summary>
        ///   Real part
        /// </summary>
        public double Re
        {
            get
            {
                 switch (this._complexCreationTypeProperty)
                 {
                        case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                        return _value1Property;
                     case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                         // ModulusCosphiComplex stores (modulus, cosphi). The imaginary part uses
                         // sin(acos(cosphi)), which lies in [0, 1], so Im always has the sign of
                         // the stored modulus. A cosphi outside [-1, 1] makes Im NaN. Example:
                         // (10, 0.8) gives Re 8 and Im 6.
                         return RealPartFromModulusAndCosphi(_value1Property, _value2Property);
                    case ComplexCreationTypeEnumeration.RealCosphiComplex:
                         // RealCosphiComplex stores (real, cosphi). Im and Modulus are derived
                         // through real / cosphi, so a cosphi of exactly 0 makes them throw
                         // ArgumentException. ToString reads both, so it throws too. Example: (8,
                         // 0.8) gives modulus 10 and Im 6.
                         return _value1Property;
                     default:
                        // invalid creation type
                        return 0;
                 }  
            }
        }

        /// <summary>
        ///   Imaginary part
        /// </summary>
        public double Im
        {
            get
            {
                 switch (this._complexCreationTypeProperty)
                 {
                     case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                        return _value2Property;
                     case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                         return ImaginaryPartFromModulusAndCosphi(_value1Property, _value2Property);
                    case ComplexCreationTypeEnumeration.RealCosphiComplex:
                         return ImaginaryPartFromRealAndCosphi(_value1Property, _value2Property);
                     default:
                        // invalid creation type
                        return 0;
                 }            
            }
        }

        /// <summary>
        ///   Calculate Modulus
        /// </summary>
        public double Modulus
        {
            get
            {
                 switch (this._complexCreationTypeProperty)
                 {
                     case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                        return ModulusFromRealAndImaginary(_value1Property, _value2Property);
                     case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                        return _value1Property ;
                     case ComplexCreationTypeEnumeration.RealCosphiComplex:
                        // This throws ArgumentException when the stored cosphi is exactly 0.
                        return ModulePartFromRealAndCosphi(_value1Property, _value2Property);
                     default:
                        // invalid creation type
                        return 0;
                 }             
            }
        }

        /// <summary>
        ///   Calculate cosphi
        /// </summary>
        public double Cosphi
        {
            get
            {
                 switch (this._complexCreationTypeProperty)
                 {
                     case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                        return CosphiFromRealAndImaginary(_value1Property, _value2Property);
                     case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                        return _value2Property;
                     case ComplexCreationTypeEnumeration.RealCosphiComplex:
                        return _value2Property;
                     default:
                        // invalid creation type
                        return 0;
                 }
            }
        }

        /// <summary>
        /// Modulus rounded to 2 digit after comma
        /// </summary>
		public double RoundedModulus
		{
			get
			{
                 
                    // Math.Round with no mode rounds midpoints to even. For example, 0.125 rounds
                    // to 0.12, not 0.13.
                    return (Math.Round(Modulus, 2));
            }
		}
		
         /// <summary>
        /// Real part rounded to 2 digit after comma
        /// </summary>
		public double RoundedRe
		{
			get
			{
                 return  (Math.Round(Re, 2));
			}
		}

        /// <summary>
        /// Imaginary part rounded to 2 digit after comma
        /// </summary>
		public double RoundedIm
		{
			get
			{
                 return  (Math.Round(Im, 2));
            }
		}

        /// <summary>
        /// complex argument
        /// the method Atan2 computes the arctangent of the quotient of its argument.
        /// Atan2 returns a value in the range -pi to pi, where the value indicates the quadrant that contains the point (x, y), 
        /// where x is real and y is imaginary.
        /// For example, the result of Atan2(-3, 4) is -0.643501108793284.
        /// </summary>
        /// <returns>The angle in radians between -pi and +pi whose tangent is x.</returns>
        public double Argument
        {
            get
            {
                 double _argument;
                 // Atan2 returns an angle in [-π, π] from the derived Re and Im, so the result is
                 // the same whatever the creation type. A zero value gives 0.
                 _argument  =  Math.Atan2(Im, Re);
                 return _argument;
            }
        }
		

        /// <summary>
        /// complex conjugate
        /// </summary>
        public MultiTypeComplex Conjugate
        {
            get
            {
                 // The conjugate is always built in RealImaginaryComplex form, whatever form this
                 // value uses.
                 return new MultiTypeComplex(Re, -Im);
            }
        }
		#endregion

		#region Public Methods

        /// <summary>
        /// Complex addition
        /// </summary>
        public void Plus(MultiTypeComplex complex)
        {
            // this = 0 + 0i
            if (IsExactlyEqualToZero())
            {
                // When this value is exactly zero, it takes over the other operand's creation type
                // as well as its values. The result of an addition can therefore change form.
                _complexCreationTypeProperty = complex._complexCreationTypeProperty;
                _value1Property = complex._value1Property;
                _value2Property = complex._value2Property;               
                return;
            }

            // complex = 0 + 0i
            if (complex.IsExactlyEqualToZero())
            {
                return;
            }

            switch (this._complexCreationTypeProperty)
            {
                case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                    // In rectangular form, complex's parts are derived from its own creation type
                    // before they are added.
                    _value1Property += complex.Re;
                    _value2Property += complex.Im;
                    break;

                case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                    // Cosphi is compared with exact double equality, and each side's Cosphi comes
                    // from its own creation type. The modulus shortcut is used only when the two
                    // values match bit for bit. Two numbers with the same direction can still miss
                    // it through rounding, and then they take the rectangular path below. Example:
                    // (10, 0.8) plus (5, 0.8) gives (15, 0.8), which is Re 12 and Im 9.
                    if (this.Cosphi == complex.Cosphi)
                    {
                        _value1Property += complex.Modulus;
                        // value2 stay the same
                    }
                    else
                    {
                       // Different directions are combined in rectangular form. The sum is then
                       // stored back as modulus and cosphi, so this instance keeps its
                       // ModulusCosphiComplex creation type.
                       MultiTypeComplex complexs = new MultiTypeComplex(this.Re + complex.Re, this.Im + complex.Im);
                       _value1Property = complexs.Modulus;    // new modulus
                       _value2Property = complexs.Cosphi;     // new argument 
                    } 
                    break;

                case ComplexCreationTypeEnumeration.RealCosphiComplex:
                    // With equal cosphi, the modulus is real / cosphi, so adding the real parts
                    // scales the modulus and the imaginary part together. Example: (8, 0.8) plus
                    // (4, 0.8) gives (12, 0.8), which is modulus 15 and Im 9.
                    if (this.Cosphi == complex.Cosphi)
                    {
                        _value1Property += complex.Re;
                    }
                    else
                    {
                       // The rectangular sum is stored as real part and cosphi, so this instance
                       // stays in RealCosphiComplex form.
                       MultiTypeComplex complexs = new MultiTypeComplex(this.Re + complex.Re, this.Im + complex.Im);
                       _value1Property = complexs.Re;    // new real
                       _value2Property = complexs.Cosphi;     // new argument 
                    }                
                    break;

                default:
                    // invalid complex
                    return;
            }
        }

        /// <summary>
        /// Complex addition
        /// </summary>
        public void Add(MultiTypeComplex complex)
        {
            Plus(complex);
        }

        /// <summary>
        /// Complex multiplication
        /// </summary>
        public void Multiply(MultiTypeComplex complex)
        {
           // a..., b... become two double crossmultiplied
            double a, b, c, d;

            a = this.Re;
            b = this.Im;
            c = complex.Re;
            d = complex.Im;

            MultiTypeComplex cResult = new MultiTypeComplex((a * c - b * d), (a * d + b * c));

            // The result is stored back in this instance's own form, as Plus does.
            _value1Property = (_complexCreationTypeProperty == ComplexCreationTypeEnumeration.ModulusCosphiComplex) ? cResult.Modulus : cResult.Re;
            _value2Property = (_complexCreationTypeProperty == ComplexCreationTypeEnumeration.RealImaginaryComplex) ? cResult.Im : cResult.Cosphi;
        }

        /// <summary>
        /// Complex divide
        /// </summary>
        public void Divide(MultiTypeComplex complex)
        {
            // a..., b... become fractional numbers
            double a, b, c, d;

            a = this.Re;
            b = this.Im;
            c = complex.Re;
            d = complex.Im;

            double temp = (c * c + d * d);
            MultiTypeComplex cResult;

            // A divisor of exactly 0 + 0i leaves Zero's parts as the result and does not throw.
            if (temp == 0)
            {
               cResult = Zero;
            }     
            else
            {
                cResult = new MultiTypeComplex((a * c + b * d) / temp, (b * c - a * d) / temp);
            }
            
            // The result is stored back in this instance's own form, as Plus does.
            _value1Property = (_complexCreationTypeProperty == ComplexCreationTypeEnumeration.ModulusCosphiComplex) ? cResult.Modulus : cResult.Re;
            _value2Property = (_complexCreationTypeProperty == ComplexCreationTypeEnumeration.RealImaginaryComplex) ? cResult.Im : cResult.Cosphi;
        }

        /// <summary>
        /// Complex substraction
        /// </summary>
        public void Subtract(MultiTypeComplex complex)
        {
            // this = 0 + 0i
            if (IsExactlyEqualToZero())
            {
                _complexCreationTypeProperty = complex._complexCreationTypeProperty;
                _value1Property = complex._value1Property;
                _value2Property = complex._value2Property; 
                // Zero minus complex is complex's opposite, so the copy is negated in its own form.
                Negate(this);
                return;
            }

            // complex = 0 + 0i
            if (complex.IsExactlyEqualToZero())
            {
                return;
            }

            switch (this._complexCreationTypeProperty)
            {
                case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                    // In rectangular form the parts are subtracted directly, whatever form complex
                    // uses.
                    _value1Property -= complex.Re;
                    _value2Property -= complex.Im;
                    break;

                case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                    if (this.Cosphi == complex.Cosphi)
                    {
                        // This shortcut is used only when the two cosphi values are exactly equal.
                        // It keeps the stored cosphi and subtracts the moduli.
                        _value1Property -= complex.Modulus;
                        // value2 stay the same
                    }
                    else
                    {
                       // Different directions are subtracted in rectangular form and stored back
                       // as modulus and cosphi.
                       MultiTypeComplex complexs = new MultiTypeComplex(this.Re - complex.Re, this.Im - complex.Im);
                       _value1Property = complexs.Modulus;    // new modulus
                       _value2Property = complexs.Cosphi;     // new argument 
                    }                
                    break;

                case ComplexCreationTypeEnumeration.RealCosphiComplex:
                    if (this.Cosphi == complex.Cosphi)
                    {
                        // With equal cosphi, subtracting the real parts scales the modulus and the
                        // imaginary part together.
                        _value1Property -= complex.Re;
                    }
                    else
                    {
                       MultiTypeComplex complexs = new MultiTypeComplex(this.Re - complex.Re, this.Im - complex.Im);
                       _value1Property = complexs.Re;    // new real
                       _value2Property = complexs.Cosphi;     // new argument 
                    }                
                    break;

                default:
                    // invalid complex
                    return;
            }
        }

        /// <summary>
        /// Sets this complex to the additive opposite of the specified value
        /// </summary>
        public void Negate(MultiTypeComplex value)
        {
             // The negation works on a copy of value. Its creation type is copied back with the two
             // stored values, which only mean something in that form.
             MultiTypeComplex complex = new MultiTypeComplex(value);

            switch (complex._complexCreationTypeProperty)
            {
                 case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                     complex._value1Property = -complex._value1Property;
                     complex._value2Property = -complex._value2Property;
                     break;

                 case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                     // Negating the modulus while keeping cosphi flips the signs of both Re and
                     // Im, because both are modulus times a factor that does not change.
                     complex._value1Property = -complex._value1Property;
                     break;

                 case ComplexCreationTypeEnumeration.RealCosphiComplex:
                     // Re flips sign directly. Modulus is real / cosphi, so it flips too, and Im
                     // follows it.
                     complex._value1Property = -complex._value1Property;
                     break;

             }

              _complexCreationTypeProperty = complex._complexCreationTypeProperty;
              _value1Property = complex._value1Property;
              _value2Property = complex._value2Property;
        }
		// Two floating point values x and y
		// are said to be approximately equal if
		// x is in the interval [y - tolerance, y + tolerance].
		// This test is reflexive (except for NaN), symmetric and transitive, and so
		// forms an equivalence relation on non-NaN floating point values.
		// How do you choose the tolerance?
		// First, there is no generally correct value to use for tolerance.
		// The choice of the tolerance value is dependent upon the operations you have performed
		// and the precision limit of your equipment.   
		// You must derive the tolerance from your knowledge, as a numerical analyst, of
		// the nature of the computations you have performed.
		// You can observe empirically what seems to be a best value to use for tolerance,
		// but unless you do a careful numerical analysis, you cannot be sure of the effect that
		// value will have when applied to other data.  

        /// <summary>
		/// Determines whether this complex is exactly equal to zero
		/// </summary>
		/// <returns>true if this complex is exactly zero; otherwise, false.</returns>
		public bool IsExactlyEqualToZero()
		{
             switch (this._complexCreationTypeProperty)
            {
                 case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                     if (_value1Property == 0.0 && _value2Property == 0.0)
                     {
                         return true;
                     } 
                     break;

                 case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                     // In the polar forms only the first stored value decides. A zero modulus, or
                     // a zero real part, means zero whatever cosphi holds. A negative zero also
                     // compares equal to 0.0.
                     if (_value1Property == 0.0 ) // can be negate
                     {
                         return true;
                     } 
                    break;

                 case ComplexCreationTypeEnumeration.RealCosphiComplex:
                     // A real part of 0 gives a modulus of 0 / cosphi, which is zero for any
                     // non-zero cosphi.
                     if (_value1Property == 0.0 ) 
                     {
                         return true;
                     } 
                    break;

                default:
                     if (_value1Property == 0.0 && _value2Property== 0.0) 
                     {
                         return true;
                     }  
                    break;
             }
               

			return false;
		}

        /// <summary>
        /// Converts the numeric value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the real part, imaginary part, modulus, cosphi and creation type of this instance.</returns>
		public override string ToString()
		{
            return  "re[" + this.Re.ToString() + "], im[" + this.Im.ToString() + "], mod[" + this.Modulus.ToString() + "], cosphi[" + this.Cosphi.ToString() + "], type[" + this._complexCreationTypeProperty.ToString() + "]";
        }

        /// <summary>
        /// Generates a hash code for the current Object.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
             return Re.GetHashCode() ^ Im.GetHashCode();
        }

		/// <summary>
		/// Determines whether this MultiTypeComplex instance and a specified object, which must also be a MultiTypeComplex object, have the same value.
		/// </summary>
		/// <param name="obj">An object to compare to this instance.</param>
		/// <returns>true if obj is a MultiTypeComplex object and its value is the same as this instance; otherwise, false. If obj is null, the method returns false.</returns>
		public override bool Equals(object obj)
		{
			// Equality goes through operator ==, so it inherits that operator's tolerances.
			if (!(obj is MultiTypeComplex))
			{
				return false;
			}
            MultiTypeComplex complexValue = (MultiTypeComplex)obj;
            return (this == complexValue); 
		}
		
		#endregion

		#region Public static Methods

        /// <summary>
        /// Compare two complex.
        /// </summary>
        /// <param name="firstValue">The first value to compare with second.</param>
        /// <param name="secondValue">The second value to compare with first.</param>
        /// <returns>true if firstValue is equals to secondValue, false otherwise.</returns>
		public static bool operator == (MultiTypeComplex firstValue, MultiTypeComplex secondValue)
		{
			// Complex comparison is done with tolerance. Precision tolerance is in the 
			// excess rate we accept, because to much precision calculation could cause
			// comparison failure.
             return ((Math.Abs (firstValue.Re - secondValue.Re) <= 1e-11)
				 && (Math.Abs(firstValue.Im - secondValue.Im) <= 1e-10));
		}

        /// <summary>
        /// Compare a complex with a real number.
        /// </summary>
        /// <param name="complexValue">The complex value to compare with second.</param>
        /// <param name="realValue">The real value to compare with first.</param>
        /// <returns>true if complexValue is equals to realValue, false otherwise.</returns>
        public static bool operator ==(MultiTypeComplex complexValue, double realValue)
        {
            // The real operand is turned into a RealImaginaryComplex with a zero imaginary part.
            // It then goes through the same tolerance test as two complexes.
            return (complexValue == ((MultiTypeComplex)realValue));
        }

        /// <summary>
        /// Compare a complex with a real number.
        /// </summary>
        /// <param name="realValue">The real value to compare with second.</param>
        /// <param name="complexValue">The complex value to compare with first.</param>
        /// <returns>true if realValue is equals to complexValue, false otherwise.</returns>
        public static bool operator ==(double realValue, MultiTypeComplex complexValue)
        {
            return ((MultiTypeComplex)realValue == complexValue);
        }

        /// <summary>
        /// Compare two complex.
        /// </summary>
        /// <param name="firstValue">The first value to compare with second.</param>
        /// <param name="secondValue">The second value to compare with first.</param>
        /// <returns>true if firstValue is not equals to secondValue, false otherwise.</returns>
		public static bool operator != (MultiTypeComplex firstValue, MultiTypeComplex secondValue)
		{
			return !(firstValue==secondValue);
		}

        /// <summary>
        /// Compare a complex with a real number.
        /// </summary>
        /// <param name="complexValue">The complex value to compare with second.</param>
        /// <param name="realValue">The real value to compare with first.</param>
        /// <returns>true if complexValue is not equals to realValue, false otherwise.</returns>
        public static bool operator !=(MultiTypeComplex complexValue, double realValue)
        {
            return !(complexValue == realValue);
        }

        /// <summary>
        /// Compare a complex with a real number.
        /// </summary>
        /// <param name="realValue">The real value to compare with second.</param>
        /// <param name="complexValue">The complex value to compare with first.</param>
        /// <returns>true if complexValue is not equals to realValue, false otherwise.</returns>
        public static bool operator !=(double realValue, MultiTypeComplex complexValue)
        {
            return !(realValue == complexValue);
        }

        /// <summary>
        /// Add a real number to this complex
        /// </summary>
        public static MultiTypeComplex operator +(MultiTypeComplex complexValue, double realValue)
        {
            // The real operand becomes x + 0i, and the sum takes complexValue's form through the
            // complex + complex operator.
            return complexValue +  ((MultiTypeComplex)realValue);
        }

        /// <summary>
        /// Add a complex number to this real
        /// </summary>
        public static MultiTypeComplex operator +(double realValue, MultiTypeComplex complexValue)
        {
            // With the real operand on the left, the result takes the real operand's rectangular
            // form unless that operand is exactly zero.
            return ((MultiTypeComplex)realValue) + complexValue;
        }

        /// <summary>
        /// Add a complex number to this complex
        /// </summary>
        public static MultiTypeComplex operator +(MultiTypeComplex firstValue, MultiTypeComplex secondValue)
		{
            // The copy keeps firstValue's creation type, so the sum takes firstValue's form unless
            // firstValue is exactly zero.
            MultiTypeComplex value  = new MultiTypeComplex(firstValue); 
            value.Add(secondValue);
            return value;
		}

        /// <summary>
        /// Unary opposite (addition inverse)
        /// </summary>
        public static MultiTypeComplex operator -(MultiTypeComplex value)
        {
            MultiTypeComplex complex = new MultiTypeComplex(value);

             // The result keeps value's creation type. In the polar forms only the first value
             // changes sign.
             switch (complex._complexCreationTypeProperty)
             {
                 case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                     complex._value1Property = -complex._value1Property;
                     complex._value2Property = -complex._value2Property;
                     break;

                 case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                     complex._value1Property = -complex._value1Property;
                     break;

                 case ComplexCreationTypeEnumeration.RealCosphiComplex:
                     complex._value1Property = -complex._value1Property;
                     break;

             }
             
             return complex;
        }

        /// <summary>
        /// Substract a complex to another
        /// </summary>
        public static MultiTypeComplex operator -(MultiTypeComplex firstValue, MultiTypeComplex secondValue)
		{
            // The difference keeps firstValue's creation type, following the same rules as
            // Subtract.
            MultiTypeComplex value  = new MultiTypeComplex(firstValue); 
            value.Subtract(secondValue);
            return value;
		}

        /// <summary>
        /// Substract a real number from this complex
        /// </summary>
        public static MultiTypeComplex operator -(MultiTypeComplex complexValue, double realValue)
        {
            return complexValue - ((MultiTypeComplex)realValue);
        }

        /// <summary>
        /// Substract this complex number from a real number
        /// </summary>
        public static MultiTypeComplex operator -(double realValue, MultiTypeComplex complexValue)
        {
            // The real operand becomes x + 0i and then goes through Subtract, so its special cases
            // apply, including an exactly zero real operand.
            return ((MultiTypeComplex)realValue) - complexValue;
        }

        /// <summary>
        /// Multiply this complex with a real
        /// </summary>
        public static MultiTypeComplex operator *(MultiTypeComplex complexValue, double realValue)
        {
            // complexValue is a by-value struct parameter, so the caller's value is never changed.
            // In the polar forms only the first value is scaled and cosphi stays the same.
            // Example: (10, 0.8) * 2 gives (20, 0.8), which is Re 16 and Im 12. A negative factor
            // gives a negative modulus or real part.
            switch (complexValue._complexCreationTypeProperty)
            {
                case ComplexCreationTypeEnumeration.RealImaginaryComplex:
                    complexValue._value1Property = complexValue._value1Property * realValue;
                    complexValue._value2Property = complexValue._value2Property * realValue;
                    break;

                case ComplexCreationTypeEnumeration.ModulusCosphiComplex:
                    complexValue._value1Property = complexValue._value1Property * realValue;
                    break;

                case ComplexCreationTypeEnumeration.RealCosphiComplex:
                    complexValue._value1Property = complexValue._value1Property * realValue;
                    break;

            }

            return complexValue;
        }

        /// <summary>
        /// Multiply a real number to this complex
        /// </summary>
        public static MultiTypeComplex operator *(double realValue, MultiTypeComplex complexValue)
        {
            return complexValue * realValue;
        }

        /// <summary>
        /// Multiply a complex to another
        /// </summary>
        public static MultiTypeComplex operator *(MultiTypeComplex firstComplex, MultiTypeComplex secondComplex)
        {
            double a,b,c,d;

            a = firstComplex.Re;
            b = firstComplex.Im;
            c = secondComplex.Re;
            d = secondComplex.Im;
            
             // This is the rectangular product, returned in RealImaginaryComplex form whatever the
             // operand forms. Example: (1+2i)(3+4i) gives (3 - 8) + (4 + 6)i, which is -5 + 10i.
             return new MultiTypeComplex((a * c + (-b * d)), (b * c + a * d));
        }

        /// <summary>
        /// Divide this complex with a real number
        /// </summary>       
        public static MultiTypeComplex operator /(MultiTypeComplex complexValue,  double realValue)
        {
            // Dividing by the real 0 hits the zero-divisor case and returns Zero.
            return complexValue / ((MultiTypeComplex)realValue);
        }

        /// <summary>
        /// Divide a real number with this complex
        /// </summary>
        public static MultiTypeComplex operator /(double realValue,  MultiTypeComplex complexValue)
        {
            return ((MultiTypeComplex)realValue) / complexValue;
        }
       

        /// <summary>
        /// Divide a complex to another
        /// </summary>
        public static MultiTypeComplex operator /(MultiTypeComplex firstValue, MultiTypeComplex secondValue)
		{
            double a,b,c,d;

            a = firstValue.Re;
            b = firstValue.Im;
            c = secondValue.Re;
            d = secondValue.Im;
            
            double temp = (c*c + d*d);

            // Only an exactly zero divisor is caught, and it yields Zero instead of an exception.
            // A very small non-zero divisor can still overflow to infinity. Example: (1+2i)/(3+4i)
            // has temp 25 and gives 0.44 + 0.08i.
            if(temp==0) 
			{
             return Zero;
			}

             return new MultiTypeComplex((a*c + b*d)/temp , (b*c - a*d)/temp);
		}

        /// <summary>
        /// Cast an 'int' to a Complex number
        /// </summary>
        /// <param name="integerValue">The integer value to convert</param>
        /// <returns>The converted value</returns>
        public static explicit operator MultiTypeComplex(int integerValue)
        {
           return new MultiTypeComplex(integerValue, 0);
        }

        /// <summary>
        /// Cast a 'float' to a Complex number
        /// </summary>
        /// <param name="floatValue">The float value to convert</param>
        /// <returns>The converted value</returns>
        public static explicit operator MultiTypeComplex(float floatValue)
        {
            return new MultiTypeComplex((double)floatValue, 0);
        }

        /// <summary>
        /// Cast a 'double' to a Complex number
        /// </summary>
        /// <param name="realValue">The double value to convert</param>
        /// <returns>The converted value</returns>
        public static explicit operator MultiTypeComplex(double realValue)
        {
            return new MultiTypeComplex((double)realValue, 0);
        }

        /// <summary>
        /// Cast 'Complex' value to 'int' value.
        /// </summary>
        public static explicit operator int(MultiTypeComplex complex)
        {
            // The cast truncates toward zero and drops the imaginary part. For example, -2.7 + 5i
            // gives -2.
            return (int)complex.Re;
        }

        /// <summary>
        /// Cast 'Complex' value to 'float' value.
        /// </summary>
        public static explicit operator float(MultiTypeComplex complex)
        {
            // Only the real part is kept, narrowed to float precision.
            return (float)complex.Re;
        }

        /// <summary>
        /// Cast 'Complex' value to 'double' value.
        /// </summary>
        public static explicit operator double(MultiTypeComplex complex)
        {
            return (double)complex.Re;
        }
        #endregion

        #region Public Static tool methods

        // tools functions 

        /// <summary>
        /// Generates a complex value from modulus and argument.
        /// </summary>
        /// <param name="modulus">The Modulus for the complex value to generate</param>
        /// <param name="argument">The Argument for the complex value to generate</param>
        /// <returns>The analogous complex value</returns>
		public static MultiTypeComplex FromModulusArgument(double modulus, double argument)
		{
            // b holds the real part and a the imaginary part, in the order the constructor takes
            // them. Example: modulus 2 and argument π/2 give about 0 + 2i.
            double b = modulus * Math.Cos(argument);
			double a = modulus * Math.Sin(argument);
		
			return new MultiTypeComplex(b, a);
		}

        /// <summary>
        /// Compute the real part of a complex number with:
        /// - its modulus 
        /// - its imaginary part
        /// </summary>
        /// <param name="modulus">The modulus part of this complex</param>
        /// <param name="xImaginary">The imaginary part of this complex</param>
		public static double RealPartFromModulusAndImaginaryPart(double modulus, double xImaginary)
		{
            double TempValue;


            // When modulus² does not exceed xImaginary², the method returns 0 rather than NaN. The
            // result is never negative. Example: modulus 10 and imaginary 6 give sqrt(100 - 36),
            // which is 8.
            TempValue = modulus * modulus - xImaginary * xImaginary;

            if (TempValue > 0)
            {
               return Math.Sqrt(TempValue);
            }
            else
            {
                return 0;
            }
		}

        /// <summary>
        /// Compute the imaginary part of a complex number with :
        /// - its modulus 
        /// - its real part
        /// </summary>
        /// <param name="modulus">The modulus part of this complex</param>
        /// <param name="realPart">The real part of this complex</param>
        public static double ImaginaryPartFromModulusAndRealPart(double modulus, double realPart)
        {
            double TempValue;


            // The result is clamped at 0 and never negative, so the sign of the imaginary part is
            // lost. Example: modulus 10 and real 8 give 6.
            TempValue = modulus * modulus - realPart * realPart;

            if (TempValue > 0)
            {
               return Math.Sqrt(TempValue);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Compute the modulus of a complex with :
        /// - its real part
        /// - its phaseAngle
        /// </summary>
        /// <param name="real">The real part of this complex</param>
        /// <param name="phaseAngle">Angle between real axis and complex</param>
        public static double ModulusFromRAndPhaseAngle(double real, double phaseAngle)
        {
            double picos;

            picos = Math.Cos(phaseAngle);

            // double.Epsilon is the smallest positive subnormal, so this check rejects only zero
            // and subnormal real parts.
            if (Math.Abs(real) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("real", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullRealPart"));
            }

            if (Math.Abs(picos) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("phaseAngle", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullCosePhaseAngle"));
            }

            // Example: real 8 and phaseAngle acos(0.8) give 8 / 0.8, which is 10. The sign follows
            // real and cos(phaseAngle).
            return (double)(real / picos);
        }

        /// <summary>
        /// Compute the modulus of the complex with :
        /// - its real part
        /// - its imaginary part
        /// </summary>
        /// <param name="real">The real part of this complex</param>
        /// <param name="imaginary">The imaginary part of this complex</param>
        /// <returns>The value of the modulus for the specified complex.</returns>
        public static double ModulusFromRealAndImaginary(double real, double imaginary)
		{
			return Math.Sqrt(real*real + imaginary*imaginary);
		}

        /// <summary>
        /// Compute the modulus of a complex with :
        /// - its imaginary part
        /// - its phaseAngle
        /// </summary>
        /// <param name="imaginary">The imaginary part of this complex</param>
        /// <param name="phaseAngle">Angle between real axis and complex</param>
        public static double ModulusFromXAndPhaseAngle(double imaginary, double phaseAngle)
        {
            double xsina;

            xsina = Math.Sin(phaseAngle);

            // As with the real-part variant, only zero or subnormal inputs are rejected here.
            if (Math.Abs(imaginary) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("imaginary", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullImaginaryPart"));
            }

            if (Math.Abs(xsina) <= double.Epsilon)
            {
                throw new ArgumentOutOfRangeException("phaseAngle", MathematicsExceptionResources.GetString("Mathematics.Modulus.Error.NullCosePhaseAngle"));
            }

            // Example: imaginary 6 and phaseAngle asin(0.6) give 6 / 0.6, which is 10.
            return (double)(imaginary / xsina);
        }

        /// <summary>
        /// Compute the real part using the modulus and the angle from the real axis
        /// </summary>
        /// <param name="modulus">modulus of the complex</param>
        /// <param name="phaseAngle">Angle from the real axis</param>
        /// <returns>the real part of a complex in polar form</returns>
		public static double RealPartFromModulusAndPhaseAngle(double modulus, double phaseAngle)
		{
			return modulus * Math.Cos(phaseAngle);
		}

        /// <summary>
        /// Compute the real part using the modulus and the cosinus of phase angle from the real axis.
        /// Notice: cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number
        /// </summary>
        /// <param name="modulus">Modulus of the complex.</param>
        /// <param name="cosphi">Cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number</param>
        /// <returns>the real part of a complex in polar form</returns>
        public static double RealPartFromModulusAndCosphi(double modulus, double cosphi)
        {
            return modulus * cosphi;
        }


        /// <summary>
        /// Compute the imaginary part using the modulus and the angle from the real axis
        /// </summary>
        /// <param name="modulus">Modulus of the complex.</param>
        /// <param name="phaseAngle">Angle from the real axis</param>
        /// <returns>the imaginary part of a complex in polar form</returns>
		public static double ImaginaryPartFromModulusAndPhaseAngle(double modulus, double phaseAngle)
		{
			return modulus * Math.Sin(phaseAngle);
		}

        /// <summary>
        /// Compute the imaginary part using the modulus and the cosinus of phase angle from the real axis.
        /// Notice: cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number
        /// </summary>
        /// <param name="modulus">Modulus of the complex.</param>
        /// <param name="cosphi">Cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number</param>
        /// <returns>the imaginary part of a complex in polar form</returns>
        public static double ImaginaryPartFromModulusAndCosphi(double modulus, double cosphi)
        {
            // Acos is defined only on [-1, 1] and returns NaN outside it. The sine factor is never
            // negative. Example: modulus 10 and cosphi 0.8 give 10 * 0.6, which is 6.
            return modulus * Math.Sin(Math.Acos(cosphi));


        }

       /// <summary>
        /// Compute the imaginary part from the real part and cosphi
        /// </summary>
        /// <param name="real">the value of the real part</param>
        /// <param name="cosphi">cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number</param>
        /// <returns>the imaginary part of a complex in polar form</returns>
        public static double ImaginaryPartFromRealAndCosphi(double real, double cosphi)
        {
            // modulus is needed
            double modulus = ModulePartFromRealAndCosphi(real, cosphi);
            // The modulus is computed first because this form stores no imaginary part. Example:
            // real 8 and cosphi 0.8 give modulus 10, then Im 6.
            return ImaginaryPartFromModulusAndCosphi(modulus, cosphi);
        }

        /// <summary>
        /// Compute the modulus using the cosinus of phase angle and real part
        /// </summary>
        /// <param name="real">Value of the real part</param>
        /// <param name="cosphi">Cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number</param>
        /// <returns>the modulus of a complex</returns>
        public static double ModulePartFromRealAndCosphi(double real, double cosphi)
        {
            // Only an exact 0 is rejected. A cosphi near 0 gives a very large modulus. Example:
            // real 8 and cosphi 0.8 give 10.
            if (0 == cosphi)
            {
                throw new ArgumentException("cosphi value cannot be null");
            }

            return real / cosphi;
        }

        /// <summary>
        /// Compute the angle if only real and imaginary part are provided
        /// </summary>
        /// <param name="real">the value of the real part</param>
        /// <param name="imaginary">the value of the imaginary part</param>
        /// <returns>Cosinus of phase angle represent the cosinus of the angle between the real axis and the complex number</returns>
        public static double CosphiFromRealAndImaginary(double real, double imaginary)
        {
            double cosphi;

            // Process special value if image part is null
            if (imaginary == 0)
            {
                return 1;
            }

            // Process special value if real part is null
            if (real == 0)
            {
                return 0;
            }

            cosphi = Math.Cos(Math.Atan2(imaginary, real));
            return cosphi;
        }

        /// <summary>
        /// Checks if firstComplex argument is equal to secondComplex argument, considering a tolerance factor.
        /// </summary>
        /// <param name="firstValue">The first complex to compare with secondComplex argument.</param>
        /// <param name="secondValue">The second complex to compare with firstComplex argument.</param>
        /// <param name="tolerance">The tolerance factor to used for comparison</param>
        /// <returns>True if firstComplex argument is equal to secondComplex argument, False otherwise.</returns>
        public static bool IsEqual(MultiTypeComplex firstValue, MultiTypeComplex secondValue, double tolerance)
        {
            // One caller-supplied tolerance applies to both parts. A negative tolerance makes this
            // always false, and NaN parts also make it false.
            return ((Math.Abs(firstValue.Re - secondValue.Re) <= tolerance) && (Math.Abs(firstValue.Im - secondValue.Im) <= tolerance));
		}
		#endregion
	}
}// end namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
