using System;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    /// <summary>
    /// ThreePhaseElectricalPower structure
    /// </summary>
    [Serializable()]
    public struct ThreePhasesElectricalPower
    {
        #region private variable

        private ElectricalPower _ElectricalPowerPhase1;
        private ElectricalPower _ElectricalPowerPhase2;
        private ElectricalPower _ElectricalPowerPhase3;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor ThreePhaseElectricalPower
        /// </summary>
        /// <param name="electricalPowerPhase1">electrical power of phase 1</param>
        /// <param name="electricalPowerPhase2">electrical power of phase 2</param>
        /// <param name="electricalPowerPhase3">electrical power of phase 3</param>
        public ThreePhasesElectricalPower(ElectricalPower electricalPowerPhase1, ElectricalPower electricalPowerPhase2, ElectricalPower electricalPowerPhase3)
        {
            _ElectricalPowerPhase1 = electricalPowerPhase1;
            _ElectricalPowerPhase2 = electricalPowerPhase2;
            _ElectricalPowerPhase3 = electricalPowerPhase3;
        }
        #endregion

        #region Properties

        
        /// <summary>
        /// The three phases are independent; no property or operator keeps them balanced or mixes
        /// one phase into another.
        /// </summary>
        public ElectricalPower ElectricalPowerPhase1
        {
            get
            {
                return _ElectricalPowerPhase1;
            }
            set
            {
                _ElectricalPowerPhase1 = value;
            }
        }

        
        public ElectricalPower ElectricalPowerPhase2
        {
            get
            {
                return _ElectricalPowerPhase2;
            }
            set
            {
                _ElectricalPowerPhase2 = value;
            }
        }

        
        public ElectricalPower ElectricalPowerPhase3
        {
            get
            {
                return _ElectricalPowerPhase3;
            }
            set
            {
                _ElectricalPowerPhase3 = value;
            }
        }

        /// <summary>
        /// Uses &lt;= so ties count as lowest: with equal apparent powers more than one of the
        /// three PhaseNHasLowestApparentPower properties is true at the same time.
        /// </summary>
        public bool Phase1HasLowestApparentPower
        {
            get
            {
                return this.ElectricalPowerPhase1.ApparentPower <= this.ElectricalPowerPhase2.ApparentPower &&
                    this.ElectricalPowerPhase1.ApparentPower <= this.ElectricalPowerPhase3.ApparentPower;
            }
        }

        public bool Phase2HasLowestApparentPower
        {
            get
            {
                return this.ElectricalPowerPhase2.ApparentPower <= this.ElectricalPowerPhase1.ApparentPower &&
                    this.ElectricalPowerPhase2.ApparentPower <= this.ElectricalPowerPhase3.ApparentPower;
            }
        }

        public bool Phase3HasLowestApparentPower
        {
            get
            {
                return this.ElectricalPowerPhase3.ApparentPower <= this.ElectricalPowerPhase1.ApparentPower &&
                    this.ElectricalPowerPhase3.ApparentPower <= this.ElectricalPowerPhase2.ApparentPower;
            }
        }

        #endregion

        #region public function

        /// <summary>
        /// Add a ThreePhasesElectricalPower to this one.
        /// </summary>
        /// <param name="threePhaseElectricalPower">ThreePhasesElectricalPower to add</param>
        public void Add(ThreePhasesElectricalPower threePhaseElectricalPower)
        {
            // Each phase is added only to the same phase of the argument. Because this is a
            // struct, the change affects only this variable, not a copy returned earlier by a
            // property.
            _ElectricalPowerPhase1 += threePhaseElectricalPower._ElectricalPowerPhase1;
            _ElectricalPowerPhase2 += threePhaseElectricalPower._ElectricalPowerPhase2;
            _ElectricalPowerPhase3 += threePhaseElectricalPower._ElectricalPowerPhase3;
        }


        /// <summary>
        /// Reduce this ThreeElectricalPower by a specified one
        /// </summary>
        /// <param name="threePhaseElectricalPower">ThreePhasesElectricalPower to substract</param>
        public void Subtract(ThreePhasesElectricalPower threePhaseElectricalPower)
        {
            _ElectricalPowerPhase1 -= threePhaseElectricalPower._ElectricalPowerPhase1;
            _ElectricalPowerPhase2 -= threePhaseElectricalPower._ElectricalPowerPhase2;
            _ElectricalPowerPhase3 -= threePhaseElectricalPower._ElectricalPowerPhase3;
        }

        /// <summary>
        /// Multiply this ThreeElectricalPower by a specified one
        /// </summary>
        /// <param name="threePhaseElectricalPower">ThreePhasesElectricalPower to multiply</param>
        public void Multiply(ThreePhasesElectricalPower threePhaseElectricalPower)
        {
            // The multiplication is complex and per phase, so both active and reactive parts of
            // each phase change, not only a scale factor.
            _ElectricalPowerPhase1 *= threePhaseElectricalPower._ElectricalPowerPhase1;
            _ElectricalPowerPhase2 *= threePhaseElectricalPower._ElectricalPowerPhase2;
            _ElectricalPowerPhase3 *= threePhaseElectricalPower._ElectricalPowerPhase3;
        }


        /// <summary>
        /// Divide this ThreeElectricalPower by a specified one
        /// </summary>
        /// <param name="threePhaseElectricalPower">ThreePhasesElectricalPower to divide</param>
        public void Divide(ThreePhasesElectricalPower threePhaseElectricalPower)
        {
            // Each phase is divided by the same phase of the argument; a zero phase in the divisor
            // goes to the complex division of MultiTypeComplex.
            _ElectricalPowerPhase1 /= threePhaseElectricalPower._ElectricalPowerPhase1;
            _ElectricalPowerPhase2 /= threePhaseElectricalPower._ElectricalPowerPhase2;
            _ElectricalPowerPhase3 /= threePhaseElectricalPower._ElectricalPowerPhase3;
        }

        /// <summary>
        /// Divide this ThreeElectricalPower by a factor
        /// </summary>
        /// <param name="factor">Divide factor</param>
        public void Divide(double factor)
        {
            // A zero or negative factor leaves the value unchanged without any error. The /
            // operator below has no such check.
            if (factor > 0)
            {
                _ElectricalPowerPhase1 /= factor;
                _ElectricalPowerPhase2 /= factor;
                _ElectricalPowerPhase3 /= factor;
            }
        }

        #region Electrical variables

        /// <summary>
        /// This method returns the maximum of the apparent power on the phases
        /// </summary>
        public ElectricalPower MaxPhases()
        {
            // Compare the phase 1 with the others
            if (_ElectricalPowerPhase1.ApparentPower >= _ElectricalPowerPhase2.ApparentPower)
            {
                // Ties resolve to the lower phase number. If all three are 100 VA, phase 1 is
                // returned; if phases 2 and 3 are both 100 VA and phase 1 is 50 VA, phase 2 is
                // returned.
                if (_ElectricalPowerPhase1.ApparentPower >= _ElectricalPowerPhase3.ApparentPower)
                {
                    return _ElectricalPowerPhase1;
                }
                else
                {
                    return _ElectricalPowerPhase3;
                }
            }
            else
            {
                if (_ElectricalPowerPhase2.ApparentPower >= _ElectricalPowerPhase3.ApparentPower)
                {
                    return _ElectricalPowerPhase2;
                }
                else
                {
                    return _ElectricalPowerPhase3;
                }
            }
        }

        /// <summary>
        /// return the Hash code
        /// </summary>
        /// <returns>return the Hash code</returns>
        public override int GetHashCode()
        {
            // XOR of the phase hashes ignores order, so swapped phases give the same hash.
            // Equality still compares phase by phase.
            return (this._ElectricalPowerPhase1.GetHashCode() ^ this._ElectricalPowerPhase2.GetHashCode() ^ this._ElectricalPowerPhase3.GetHashCode());
        }

        /// <summary>
        /// return the ThreePhasesElectricalPower toString
        /// </summary>
        /// <returns>return the ThreePhasesElectricalPower toString</returns>
        public override string ToString()
        {
            return "Phase1(" + _ElectricalPowerPhase1.ToString() + "), " +
                "Phase2(" + _ElectricalPowerPhase2.ToString() + "), " +
                "Phase3(" + _ElectricalPowerPhase3.ToString() + ")";
        }

        #endregion

        #endregion

        #region operator

        /// <summary>
        /// Operator ==
        /// </summary>
        public static bool operator ==(ThreePhasesElectricalPower firstValue, ThreePhasesElectricalPower secondValue)
        {
            // This is exact comparison of each phase's complex value; use IsEqual with a tolerance
            // for computed values.
            return firstValue._ElectricalPowerPhase1 == secondValue._ElectricalPowerPhase1 &&
                firstValue._ElectricalPowerPhase2 == secondValue._ElectricalPowerPhase2 &&
                firstValue._ElectricalPowerPhase3 == secondValue._ElectricalPowerPhase3;
        }

        /// <summary>
        /// Check if a value equals to this one.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <returns>Object is an equal ThreePhasesElectricalPower</returns>
        public override bool Equals(Object obj)
        {
            if (!(obj is ThreePhasesElectricalPower))
            {
                return false;
            }
            else
            {
                return (this == (ThreePhasesElectricalPower)obj);
            }
        }

        /// <summary>
        /// Operator !=
        /// </summary>
        public static bool operator !=(ThreePhasesElectricalPower firstValue, ThreePhasesElectricalPower secondValue)
        {
            // This is kept as the exact negation of ==; a change to one operator must be made to
            // the other as well.
            return firstValue._ElectricalPowerPhase1 != secondValue._ElectricalPowerPhase1 ||
                firstValue._ElectricalPowerPhase2 != secondValue._ElectricalPowerPhase2 ||
                firstValue._ElectricalPowerPhase3 != secondValue._ElectricalPowerPhase3;
        }

        /// <summary>
        /// Operator +
        /// </summary>
        public static ThreePhasesElectricalPower operator +(ThreePhasesElectricalPower firstValue, ThreePhasesElectricalPower secondValue)
        {
            return new ThreePhasesElectricalPower(firstValue._ElectricalPowerPhase1 + secondValue._ElectricalPowerPhase1,
                firstValue._ElectricalPowerPhase2 + secondValue._ElectricalPowerPhase2,
                firstValue._ElectricalPowerPhase3 + secondValue._ElectricalPowerPhase3);
        }

        /// <summary>
        /// Operator -
        /// </summary>
        public static ThreePhasesElectricalPower operator -(ThreePhasesElectricalPower firstValue, ThreePhasesElectricalPower secondValue)
        {
            return new ThreePhasesElectricalPower(firstValue._ElectricalPowerPhase1 - secondValue._ElectricalPowerPhase1,
                firstValue._ElectricalPowerPhase2 - secondValue._ElectricalPowerPhase2,
                firstValue._ElectricalPowerPhase3 - secondValue._ElectricalPowerPhase3);
        }

        /// <summary>
        /// Operator *
        /// </summary>
        public static ThreePhasesElectricalPower operator *(ThreePhasesElectricalPower electricalPower, double realValue)
        {
            return new ThreePhasesElectricalPower(electricalPower._ElectricalPowerPhase1 * realValue,
                electricalPower._ElectricalPowerPhase2 * realValue,
                electricalPower._ElectricalPowerPhase3 * realValue);
        }

        /// <summary>
        /// Operator * (commutability)
        /// </summary>
        public static ThreePhasesElectricalPower operator *(double realValue, ThreePhasesElectricalPower electricalPower)
        {
            return electricalPower * realValue;
        }

        /// <summary>
        /// Operator *
        /// </summary>
        public static ThreePhasesElectricalPower operator *(ThreePhasesElectricalPower firstElectricalPower, ThreePhasesElectricalPower secondElectricalPower)
        {
            return new ThreePhasesElectricalPower(firstElectricalPower._ElectricalPowerPhase1 * secondElectricalPower._ElectricalPowerPhase1,
                firstElectricalPower._ElectricalPowerPhase2 * secondElectricalPower._ElectricalPowerPhase2,
                firstElectricalPower._ElectricalPowerPhase3 * secondElectricalPower._ElectricalPowerPhase3);
        }

        /// <summary>
        /// Operator /
        /// </summary>
        public static ThreePhasesElectricalPower operator /(ThreePhasesElectricalPower electricalPower, double realValue)
        {
            // No check is made here on realValue, unlike Divide(double).
            return new ThreePhasesElectricalPower(electricalPower._ElectricalPowerPhase1 / realValue,
                electricalPower._ElectricalPowerPhase2 / realValue,
                electricalPower._ElectricalPowerPhase3 / realValue);
        }

        /// <summary>
        /// Operator /
        /// </summary>
        public static ThreePhasesElectricalPower operator /(ThreePhasesElectricalPower firstElectricalPower, ThreePhasesElectricalPower secondElectricalPower)
        {
            return new ThreePhasesElectricalPower(firstElectricalPower._ElectricalPowerPhase1 / secondElectricalPower._ElectricalPowerPhase1,
                firstElectricalPower._ElectricalPowerPhase2 / secondElectricalPower._ElectricalPowerPhase2,
                firstElectricalPower._ElectricalPowerPhase3 / secondElectricalPower._ElectricalPowerPhase3);
        }

        /// <summary>
        /// Compare two ThreePhasesElectricalPower and returns true if equals.
        /// Compare is done with a specified tolerance
        /// </summary>
        /// <param name="firstValue">first value</param>
        /// <param name="secondValue">second value</param>
        /// <param name="tolerance">first tolerance</param>
        /// <returns>Return true if equals</returns>
        public static bool IsEqual(ThreePhasesElectricalPower firstValue, ThreePhasesElectricalPower secondValue, double tolerance)
        {
            // The tolerance applies to each phase on its own, through ElectricalPower.IsEqual; all
            // three phases must pass.
            return ElectricalPower.IsEqual(firstValue._ElectricalPowerPhase1, secondValue._ElectricalPowerPhase1, tolerance) &&
                   ElectricalPower.IsEqual(firstValue._ElectricalPowerPhase2, secondValue._ElectricalPowerPhase2, tolerance) &&
                   ElectricalPower.IsEqual(firstValue._ElectricalPowerPhase3, secondValue._ElectricalPowerPhase3, tolerance);
        }

        /// <summary>
        /// Exact comparison, the same as operator ==.
        /// </summary>
        public static bool IsEqual(ThreePhasesElectricalPower firstValue, ThreePhasesElectricalPower secondValue)
        {
            return firstValue._ElectricalPowerPhase1 == secondValue._ElectricalPowerPhase1 &&
                firstValue._ElectricalPowerPhase2 == secondValue._ElectricalPowerPhase2 &&
                firstValue._ElectricalPowerPhase3 == secondValue._ElectricalPowerPhase3;
        }
        #endregion

        
        /// <summary>
        /// Ties prefer the lowest phase number, the same as MaxPhases; for example phases 30, 50,
        /// 50 VA give 2.
        /// </summary>
        public int MaxPhasePowerNumber
        {
            get
            {
                if (_ElectricalPowerPhase1.ApparentPower >= _ElectricalPowerPhase2.ApparentPower && _ElectricalPowerPhase1.ApparentPower >= _ElectricalPowerPhase3.ApparentPower)
                {
                    return 1;
                }
                else if (_ElectricalPowerPhase2.ApparentPower >= _ElectricalPowerPhase1.ApparentPower && _ElectricalPowerPhase2.ApparentPower >= _ElectricalPowerPhase3.ApparentPower)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            }
        }

        
        /// <summary>
        /// Ties prefer the lowest phase number; for example phases 20, 20, 40 VA give 1.
        /// </summary>
        public int MinPhasePowerNumber
        {
            get 
            {
                if (this.Phase1HasLowestApparentPower)
                {
                    return 1;
                }
                else if (this.Phase2HasLowestApparentPower)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            }
        }

        #region Static Fields

        /// <summary>
        /// Zero three phases electrical power.
        /// </summary>
        public static readonly ThreePhasesElectricalPower Zero = new ThreePhasesElectricalPower(
            ElectricalPower.Zero, ElectricalPower.Zero, ElectricalPower.Zero);

        #endregion
    }
}
