namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
  /// <summary>
  /// An atomic data aggregate that encapsulates electrical sources data.
  /// </summary>
  public struct ElectricalSources
  {
    #region Construction (4)
    /// <summary>
    /// Initializes a new instance of the <see cref="ElectricalSources"/> structure with three phases sources current, source power, power demand and distorting power demand.
    /// </summary>
    /// <param name="newThreePhasesSourcesCurrent">The three phases sources current.</param>
    /// <param name="newSourcePower">The source power.</param>
    /// <param name="newPowerDemand">The power demand.</param>
    /// <param name="newDistortingPowerDemand">The distorting power demand.</param>
    public ElectricalSources(Mathematics.ThreePhasesCurrent newThreePhasesSourcesCurrent, Mathematics.ThreePhasesElectricalPower newSourcePower, Mathematics.ThreePhasesElectricalPower newPowerDemand, Mathematics.ThreePhasesElectricalPower newDistortingPowerDemand)
      : this()
    {
      // Chaining to this() zeroes every backing field first. Before C# 11, a struct constructor
      // cannot call the auto-property setters below until all fields are assigned, so removing the
      // chain stops this from compiling.
      NewThreePhasesSourcesCurrent = newThreePhasesSourcesCurrent;
      NewSourcePower = newSourcePower;
      NewPowerDemand = newPowerDemand;
      NewDistortingPowerDemand = newDistortingPowerDemand;
    }
    #endregion

    #region Properties (4)
    /// <summary>
    /// Gets the three phases sources currents.
    /// </summary>
    /// <value>The new three phases sources currents.</value>
    public Mathematics.ThreePhasesCurrent NewThreePhasesSourcesCurrent
    {
      get;
      // Only the constructor sets values, so an instance never changes after it is built.
      // default(ElectricalSources) holds each member type's default value.
      private set;
    }

    /// <summary>
    /// Gets the source power.
    /// </summary>
    /// <value>The new source power.</value>
    public Mathematics.ThreePhasesElectricalPower NewSourcePower
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the power demand.
    /// </summary>
    /// <value>The new power demand.</value>
    public Mathematics.ThreePhasesElectricalPower NewPowerDemand
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the distorting power demand.
    /// </summary>
    /// <value>The new distorting power demand.</value>
    public Mathematics.ThreePhasesElectricalPower NewDistortingPowerDemand
    {
      get;
      private set;
    }
    #endregion

    #region Operators (3)
    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="firstValue">Electrical sources data.</param>
    /// <param name="secondValue">Electrical sources data.</param>
    /// <returns><see langword="true" /> if both objects have the same data; otherwise, <see langword="false" />.</returns>
    public static bool operator ==(ElectricalSources firstValue, ElectricalSources secondValue)
    {
      // Equality covers all four properties and relies on the == operators of the member types. A
      // property added here must also go into GetHashCode.
      return firstValue.NewThreePhasesSourcesCurrent == secondValue.NewThreePhasesSourcesCurrent
        && firstValue.NewSourcePower == secondValue.NewSourcePower
        && firstValue.NewPowerDemand == secondValue.NewPowerDemand
        && firstValue.NewDistortingPowerDemand == secondValue.NewDistortingPowerDemand;
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name="firstValue">Electrical sources data.</param>
    /// <param name="secondValue">Electrical sources data.</param>
    /// <returns><see langword="true" /> if both objects have different data; otherwise, <see langword="false" />.</returns>
    public static bool operator !=(ElectricalSources firstValue, ElectricalSources secondValue)
    {
      // Defined as the negation of == so the two operators can never disagree.
      return !(firstValue == secondValue);
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">Object to compare with this instance.</param>
    /// <returns><see langword="true" /> if the specified <see cref="Object" /> is equal to this instance; otherwise, <see langword="false" />.</returns>
    public override bool Equals(object obj)
    {
      // This is false for null and for any other boxed type, so Equals(null) returns false and the
      // unboxing cast below cannot throw.
      if (!(obj is ElectricalSources)) return false;
      var other = (ElectricalSources)obj;
      return this == other;
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
      // This uses the same four properties as == so that equal values give equal hashes, provided
      // the member types keep their hashes consistent with their ==. XOR ignores order, so
      // swapping NewSourcePower and NewPowerDemand gives the same hash. Two equal power values
      // cancel to zero.
      return NewThreePhasesSourcesCurrent.GetHashCode()
        ^ NewSourcePower.GetHashCode()
        ^ NewPowerDemand.GetHashCode()
        ^ NewDistortingPowerDemand.GetHashCode();
    }
    #endregion
  }

  /// <summary>
  /// An atomic data aggregate that encapsulates electrical demands data.
  /// </summary>
  public struct ElectricalDemands
  {
    #region Construction (6)
    /// <summary>
    /// Initializes a new instance of the <see cref="ElectricalDemands"/> structure with new three phases electrical power demand, new three phases electrical motor power demand, new three phases electrical distorting power demand, new three phases current demand, Thdi, new three phases current demand with Ku.
    /// </summary>
    /// <param name="newThreePhaseElectricalPowerDemand">A new three phases electrical power demand.</param>
    /// <param name="newThreePhaseElectricalMotorPowerDemand">A new three phases electrical motor power demand.</param>
    /// <param name="newThreePhaseElectricalDistortingPowerDemand">A new three phases electrical distorting power demand.</param>
    /// <param name="newThreePhasesCurrentDemand">A new three phases current demand.</param>
    /// <param name="newThdi">The new thdi.</param>
    /// <param name="newThreePhasesCurrentDemandWithKu">A new three phases current demand with ku.</param>
    public ElectricalDemands(JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower newThreePhaseElectricalPowerDemand, JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower newThreePhaseElectricalMotorPowerDemand, JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower newThreePhaseElectricalDistortingPowerDemand, JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesCurrent newThreePhasesCurrentDemand, double newThdi, JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesCurrent newThreePhasesCurrentDemandWithKu)
      : this()
    {
      // Thdi is a plain double, and any value is stored as given, including NaN.
      NewThreePhaseElectricalPowerDemand = newThreePhaseElectricalPowerDemand;
      NewThreePhaseElectricalMotorPowerDemand = newThreePhaseElectricalMotorPowerDemand;
      NewThreePhaseElectricalDistortingPowerDemand = newThreePhaseElectricalDistortingPowerDemand;
      NewThreePhasesCurrentDemand = newThreePhasesCurrentDemand;
      NewThdi = newThdi;
      NewThreePhasesCurrentDemandWithKu = newThreePhasesCurrentDemandWithKu;
    }
    #endregion

    #region Properties (6)
    /// <summary>
    /// Gets the new three phases electrical power demand.
    /// </summary>
    /// <value>The new three phases electrical power demand.</value>
    public JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower NewThreePhaseElectricalPowerDemand
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the new three phases electrical motor power demand.
    /// </summary>
    /// <value>The new three phases electrical motor power demand.</value>
    public JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower NewThreePhaseElectricalMotorPowerDemand
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the new three phases electrical distorting power demand.
    /// </summary>
    /// <value>The new three phases electrical distorting power demand.</value>
    public JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower NewThreePhaseElectricalDistortingPowerDemand
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the new three phases current demand.
    /// </summary>
    /// <value>The new three phases current demand.</value>
    public JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesCurrent NewThreePhasesCurrentDemand
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets thdi.
    /// </summary>
    /// <value>The new thdi.</value>
    public double NewThdi
    {
      get;
      // Unlike the other properties, this setter is internal, so code in the same assembly can
      // change Thdi after construction. Because Thdi feeds == and GetHashCode, changing it on a
      // value used as a hash key stops that key from being found. Because this is a struct,
      // setting it on a copy leaves the original unchanged.
      internal set;
    }

    /// <summary>
    /// Gets the new three phases current demand with ku.
    /// </summary>
    /// <value>The new three phases current demand with ku.</value>
    public JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesCurrent NewThreePhasesCurrentDemandWithKu
    {
      get;
      private set;
    }
    #endregion

    #region Operators (3)
    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="firstValue">Electrical demands data.</param>
    /// <param name="secondValue">Electrical demands data.</param>
    /// <returns><see langword="true" /> if both objects have the same data; otherwise, <see langword="false" />.</returns>
    public static bool operator ==(ElectricalDemands firstValue, ElectricalDemands secondValue)
    {
      // Thdi is compared with double ==, which is exact and has no tolerance, so 0.1 + 0.2 does
      // not equal 0.3. A NaN Thdi makes a value unequal even to itself, and Equals gives the same
      // result because it calls ==.
      return firstValue.NewThreePhaseElectricalPowerDemand == secondValue.NewThreePhaseElectricalPowerDemand
        && firstValue.NewThreePhaseElectricalMotorPowerDemand == secondValue.NewThreePhaseElectricalMotorPowerDemand
        && firstValue.NewThreePhaseElectricalDistortingPowerDemand == secondValue.NewThreePhaseElectricalDistortingPowerDemand
        && firstValue.NewThreePhasesCurrentDemand == secondValue.NewThreePhasesCurrentDemand
        && firstValue.NewThreePhasesCurrentDemandWithKu == secondValue.NewThreePhasesCurrentDemandWithKu
        && firstValue.NewThdi == secondValue.NewThdi;
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name="firstValue">Electrical demands data.</param>
    /// <param name="secondValue">Electrical demands data.</param>
    /// <returns><see langword="true" /> if both objects have different data; otherwise, <see langword="false" />.</returns>
    public static bool operator !=(ElectricalDemands firstValue, ElectricalDemands secondValue)
    {
      // Defined as the negation of == so the two operators can never disagree.
      return !(firstValue == secondValue);
    }

    /// <summary>
    /// Determines whether the specified <see cref="Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">Object to compare with this instance.</param>
    /// <returns><see langword="true" /> if the specified <see cref="Object" /> is equal to this instance; otherwise, <see langword="false" />.</returns>
    public override bool Equals(object obj)
    {
      // This is false for null and for any other boxed type, so the unboxing cast below cannot
      // throw.
      if (!(obj is ElectricalDemands)) return false;
      var other = (ElectricalDemands)obj;
      return this == other;
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>hash code.</returns>
    public override int GetHashCode()
    {
      // This uses the same six values as ==, and in XOR the order does not matter. The three power
      // properties share one type, so swapping them leaves the hash unchanged.
      return NewThreePhaseElectricalPowerDemand.GetHashCode()
        ^ NewThreePhaseElectricalMotorPowerDemand.GetHashCode()
        ^ NewThreePhaseElectricalDistortingPowerDemand.GetHashCode()
        ^ NewThreePhasesCurrentDemand.GetHashCode()
        ^ NewThreePhasesCurrentDemandWithKu.GetHashCode()
        ^ NewThdi.GetHashCode();
    }
    #endregion
  }
}
