using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    /// <summary>
    /// Mutable value type with one current per phase; copies are independent, so the in-place
    /// Add/Subtract/Multiply/Divide only change the variable they are called on.
    /// </summary>
    [System.Serializable]
    public struct ThreePhasesCurrent
    {
        public static readonly ThreePhasesCurrent Zero = new ThreePhasesCurrent(0, 0, 0);

        private double _currentPhase1;

        private double _currentPhase2;

        private double _currentPhase3;

        public ThreePhasesCurrent(double currentPhase1, double currentPhase2, double currentPhase3)
        {
            _currentPhase1 = currentPhase1;
            _currentPhase2 = currentPhase2;
            _currentPhase3 = currentPhase3;
        }

        /// <summary>
        /// Copy constructor; because this is a struct, plain assignment gives the same result.
        /// </summary>
        public ThreePhasesCurrent(ThreePhasesCurrent threePhasesCurrent)
        {
            _currentPhase1 = threePhasesCurrent.CurrentPhase1;
            _currentPhase2 = threePhasesCurrent.CurrentPhase2;
            _currentPhase3 = threePhasesCurrent.CurrentPhase3;
        }


        public double CurrentPhase1
        {
            get { return _currentPhase1; }
            set { _currentPhase1 = value; }
        }

        public double CurrentPhase2
        {
            get { return _currentPhase2; }
            set { _currentPhase2 = value; }
        }

        public double CurrentPhase3
        {
            get { return _currentPhase3; }
            set { _currentPhase3 = value; }
        }


        public void Add(ThreePhasesCurrent threePhaseCurrent)
        {
            _currentPhase1 += threePhaseCurrent._currentPhase1;
            _currentPhase2 += threePhaseCurrent._currentPhase2;
            _currentPhase3 += threePhaseCurrent._currentPhase3;
        }

        public void Subtract(ThreePhasesCurrent threePhaseCurrent)
        {
            _currentPhase1 -= threePhaseCurrent._currentPhase1;
            _currentPhase2 -= threePhaseCurrent._currentPhase2;
            _currentPhase3 -= threePhaseCurrent._currentPhase3;
        }

        /// <summary>
        /// Phase-by-phase product, not a scalar or vector product: (2,3,4) times (5,6,7) gives
        /// (10,18,28).
        /// </summary>
        public void Multiply(ThreePhasesCurrent threePhaseCurrent)
        {
            _currentPhase1 *= threePhaseCurrent._currentPhase1;
            _currentPhase2 *= threePhaseCurrent._currentPhase2;
            _currentPhase3 *= threePhaseCurrent._currentPhase3;
        }

        /// <summary>
        /// No zero check here, so a zero phase divisor gives infinity or NaN for that phase by
        /// double arithmetic.
        /// </summary>
        public void Divide(ThreePhasesCurrent threePhaseCurrent)
        {
            _currentPhase1 /= threePhaseCurrent._currentPhase1;
            _currentPhase2 /= threePhaseCurrent._currentPhase2;
            _currentPhase3 /= threePhaseCurrent._currentPhase3;
        }

        /// <summary>
        /// Factors that are zero, negative or NaN leave the currents unchanged, unlike the /
        /// operator, which divides by any value.
        /// </summary>
        public void Divide(double factor)
        {
            if (factor > 0)
            {
                _currentPhase1 /= factor;
                _currentPhase2 /= factor;
                _currentPhase3 /= factor;
            }
        }

        /// <summary>
        /// Ties go to the lower-numbered phase; any comparison involving NaN is false, which
        /// changes the branch taken.
        /// </summary>
        public double ReadMaximumCurrentPhases()
        {
            if (_currentPhase1 >= _currentPhase2)
            {
                if (_currentPhase1 >= _currentPhase3)
                {
                    return _currentPhase1;
                }
                else
                {
                    return _currentPhase3;
                }
            }
            else
            {
                if (_currentPhase2 >= _currentPhase3)
                {
                    return _currentPhase2;
                }
                else
                {
                    return _currentPhase3;
                }
            }
        }

        public override int GetHashCode()
        {
            // XOR of the three phase hashes does not depend on order, so (1,2,3) and (3,2,1) get
            // the same hash; Equals still tells them apart.
            return this._currentPhase1.GetHashCode() ^ this._currentPhase2.GetHashCode() ^ this._currentPhase3.GetHashCode();
        }

        public override string ToString()
        {
            return "Phase1(" + _currentPhase1.ToString(CultureInfo.CurrentCulture) + "), Phase2(" + _currentPhase2.ToString(CultureInfo.CurrentCulture) + "), Phase3(" + _currentPhase3.ToString(CultureInfo.CurrentCulture) + ")";
        }

        #region operator

        /// <summary>
        /// Exact double comparison; values that differ by rounding are unequal, so use IsEqual with
        /// a tolerance for computed currents.
        /// </summary>
        public static bool operator ==(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue)
        {
            return ((firstValue._currentPhase1 == secondValue._currentPhase1) && (firstValue._currentPhase2 == secondValue._currentPhase2) && (firstValue._currentPhase3 == secondValue._currentPhase3));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ThreePhasesCurrent))
            {
                return false;
            }
            ThreePhasesCurrent other = (ThreePhasesCurrent)obj;
            return this == other;
        }

        public static bool operator !=(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue)
        {
            // Written separately rather than as the negation of ==; for NaN phases both give the
            // IEEE result, so == is false and != is true.
            return ((firstValue._currentPhase1 != secondValue._currentPhase1) || (firstValue._currentPhase2 != secondValue._currentPhase2) || firstValue._currentPhase3 != secondValue._currentPhase3);
        }

        public static ThreePhasesCurrent operator +(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue)
        {
            return new ThreePhasesCurrent(firstValue._currentPhase1 + secondValue._currentPhase1, firstValue._currentPhase2 + secondValue._currentPhase2, firstValue._currentPhase3 + secondValue._currentPhase3);
        }

        public static ThreePhasesCurrent operator -(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue)
        {
            return new ThreePhasesCurrent(firstValue._currentPhase1 - secondValue._currentPhase1, firstValue._currentPhase2 - secondValue._currentPhase2, firstValue._currentPhase3 - secondValue._currentPhase3);
        }

        /// <summary>
        /// The parameter name says power, but the operation scales the three phase currents by the
        /// same factor.
        /// </summary>
        public static ThreePhasesCurrent operator *(ThreePhasesCurrent electricalPower, double realValue)
        {
            return new ThreePhasesCurrent(electricalPower._currentPhase1 * realValue, electricalPower._currentPhase2 * realValue, electricalPower._currentPhase3 * realValue);
        }

        public static ThreePhasesCurrent operator *(double realValue, ThreePhasesCurrent electricalPower)
        {
            return electricalPower * realValue;
        }

        public static ThreePhasesCurrent operator *(ThreePhasesCurrent firstCurrent, ThreePhasesCurrent secondCurrent)
        {
            return new ThreePhasesCurrent(firstCurrent._currentPhase1 * secondCurrent._currentPhase1, firstCurrent._currentPhase2 * secondCurrent._currentPhase2, firstCurrent._currentPhase3 * secondCurrent._currentPhase3);
        }
        
        public static ThreePhasesCurrent operator /(ThreePhasesCurrent electricalPower, double realValue)
        {
            return new ThreePhasesCurrent(electricalPower._currentPhase1 / realValue, electricalPower._currentPhase2 / realValue, electricalPower._currentPhase3 / realValue);
        }

        public static ThreePhasesCurrent operator /(ThreePhasesCurrent firstCurrent, ThreePhasesCurrent secondCurrent)
        {
            return new ThreePhasesCurrent(firstCurrent._currentPhase1 / secondCurrent._currentPhase1, firstCurrent._currentPhase2 / secondCurrent._currentPhase2, firstCurrent._currentPhase3 / secondCurrent._currentPhase3);
        }

        /// <summary>
        /// Strict comparison on every phase: a difference exactly equal to the tolerance counts as
        /// unequal, and a zero tolerance never matches.
        /// </summary>
        public static bool IsEqual(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue, double tolerance)
        {
            return Math.Abs(firstValue._currentPhase1 - secondValue._currentPhase1) < tolerance && Math.Abs(firstValue._currentPhase2 - secondValue._currentPhase2) < tolerance && Math.Abs(firstValue._currentPhase3 - secondValue._currentPhase3) < tolerance;
        }

        public static bool IsEqual(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue)
        {
            return (firstValue._currentPhase1 == secondValue._currentPhase1) && (firstValue._currentPhase2 == secondValue._currentPhase2) && firstValue._currentPhase3 == secondValue._currentPhase3;
        }

        /// <summary>
        /// Picks the first value only when it is strictly larger on all three phases; otherwise,
        /// including mixed cases, the second is returned. For (5,1,5) against (4,2,4) the result is
        /// (4,2,4).
        /// </summary>
        public static ThreePhasesCurrent GetMaximumThreePhaseCurrent(ThreePhasesCurrent firstValue, ThreePhasesCurrent secondValue)
        {
            // This starting value is always overwritten by one of the two branches below.
            ThreePhasesCurrent maximumCurrent = Zero;
            if (firstValue._currentPhase1 > secondValue._currentPhase1 && firstValue._currentPhase2 > secondValue._currentPhase2 && firstValue._currentPhase3 > secondValue._currentPhase3)
                maximumCurrent = firstValue;
            else
                maximumCurrent = secondValue;
            return maximumCurrent;
        }
        #endregion
    }
}
