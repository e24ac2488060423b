using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// Provide tools to size a component of type circuit breaker and its options.
  /// </summary>
  public abstract class CircuitBreakerSizingController : SwitchgearSizingController
  {
    #region protected constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    protected CircuitBreakerSizingController():base()
    {

    }
    #endregion

    #region public properties
    /// <summary>
    /// Gets or sets the component sizing result.
    /// </summary>
    /// <value>
    /// The component sizing result.
    /// </value>
    public new CircuitBreakerSizingResult ComponentSizingResult
    {
      // The "as" cast yields null when the base holds a result of another type, so callers must
      // check for null.
      get { return base.ComponentSizingResult as CircuitBreakerSizingResult; }
      set { base.ComponentSizingResult = value; }
    }

    /// <summary>
    /// Gets or sets the modular contactor display result.
    /// </summary>
    /// <value>
    /// The modular contactor display result.
    /// </value>
    public ModularContactorDisplayResult ModularContactorDisplayResult { get; set; }
    #endregion

    #region protected methods
    /// <summary>
    /// This method verifies the input data and throws exception is not ok.
    /// </summary>
    /// <param name="wishes">The wishes.</param>
    /// <exception cref="ArgumentOutOfRangeException">Null protection value.
    /// or
    /// Null voltage value.
    /// or
    /// Null polarity value. or minimum required to select an upstream protection.
    /// or
    /// Lower value.
    /// or
    /// Lower value.
    /// or
    /// No upstream circuit breaker list for circuit breaker filiation.
    /// or
    /// Null MCCB/MCB/Contactor/Starter wishes.</exception>
    protected static void VerifyInputData(ProtectionSizingWishes wishes)
    {
      // the current value at maximum demanded power is mandatory
      // to size a protection component
      // raise an exception if not available

      // for Stand-Alone equipment sizing
      if (double.IsNaN(wishes.ISizePhase))
      {
        // "The component shall have a phase current value to size it"
        throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
            "Sizing.CircuitBreaker.Exception.UnavailableValue", wishes.ISizePhase.ToString(CultureInfo.CurrentCulture)));
      }
      // NaN is ruled out above because NaN compares false here and would pass this test.
      if (wishes.ISizePhase <= 0d)
      {
        // "Cannot size a protection component with a maximum demanded current phase value less or equal to 0"
        throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
            "Sizing.CircuitBreaker.Exception.LowerValue", wishes.ISizePhase.ToString(CultureInfo.CurrentCulture)));
      }

      // the polarity of the circuit is mandatory to size a protection component
      // raise an exception if not available
      if (wishes.PolarityList == null)
      {
        // "The component shall have a polarity to size it"
        throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
            "Sizing.CircuitBreaker.Exception.NullValue"));
      }

      // the operation voltage of the switchgear is mandatory to size a protection component
      // raise an exception if not available
      if (double.IsNaN(wishes.Voltage))
      {
        // "The component shall have a voltage value to size it"
        throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
            "Sizing.CircuitBreaker.Exception.NullValue"));
      }
      // As with the current, NaN is caught first since it would slip past this comparison.
      if (wishes.Voltage <= 0d)
      {
        // "Cannot size a protection component with a voltage value less or equal to 0"
        throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
            "Sizing.CircuitBreaker.Exception.LowerValue", wishes.Voltage.ToString(CultureInfo.CurrentCulture)));
      }

      // for Filiation Sizing and Electrical Network Protection Plan (EPP)
      if (wishes.IsFiliation)
      {
        // the upstream circuit breaker list is mandatory to size a protection component
        // raise an exception if not available
        if ((wishes.UpstreamProtectionSolutionList == null) || (wishes.UpstreamProtectionSolutionList.Count == 0))
        {
          // "Cannot size a protection component with circuit breaker filiation option without a list of upstream protection"
          throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
              "Sizing.CircuitBreaker.Exception.NoUpstreamProtectionForFiliation"));
        }
      }

      // for Motor starter combination sizing
      if ((wishes.ApplicationType == IProtectApplication.MotorStarter)
          && (wishes.MotorStarterWishes == null))
      {
        // "The component shall have a motor starter wish values for motor starter combination sizing"
        throw new ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
            "Sizing.CircuitBreaker.Exception.NullMotorStarterWhishes"));
      }
    }

    /// <summary>
    /// Reads the CB trip unit for motors.
    /// </summary>
    /// <param name="motorStarterWishes">The motor wishes.</param>
    /// <param name="sizedComponentId">The id of the sized component to be stored in the solution</param>
    /// <returns>
    /// Dictionary: BreakerRangeId , Dictionary : BreakerId, Dictionary: TripUnitId, IList of MotorBreakerCouple
    /// </returns>
    public static RangeCircuitBreakerTripUnitCoupleDictionary
      ReadCbTripunitForMotors(MotorStarterSizingWishes motorStarterWishes, Guid sizedComponentId)
    {
      // Results are cached per motor starter wish key plus the sized component id, so two
      // components with equal wishes still get separate entries.
      RangeCircuitBreakerTripUnitCoupleDictionary rangeCircuitBreakerTripUnitCoupleDictionary = null;

            string theSizedComponentId = "nocompId";
            // The placeholder is always overwritten; Guid.ToString never returns null, so the key
            // always carries the id.
            theSizedComponentId = sizedComponentId.ToString();

            var keyAsString = motorStarterWishes.GenerateKeyAsStringForSolutionsCaching()
                + "theSizedComponentId=" + theSizedComponentId;

            rangeCircuitBreakerTripUnitCoupleDictionary =
        (RangeCircuitBreakerTripUnitCoupleDictionary)
          RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject(
                  "SwitchgearSizingController", "ReadCbTripunitForMotors", true, keyAsString);

      // On a cache miss the database is read and the result is stored under the same key, even
      // when the read returns null.
      if (rangeCircuitBreakerTripUnitCoupleDictionary == null)
      {
        rangeCircuitBreakerTripUnitCoupleDictionary =
                  CircuitBreakerRuntimeDatabase.ReadCbTripunitForMotors(motorStarterWishes);

      RuntimeDatabaseManager.SolutionCachingManager.AddCachedObject(
              "SwitchgearSizingController", "ReadCbTripunitForMotors", rangeCircuitBreakerTripUnitCoupleDictionary, keyAsString);
      }

      return rangeCircuitBreakerTripUnitCoupleDictionary;
    }

    /// <summary>
    /// Creates the motor starter result for circuit breaker.
    /// </summary>
    /// <param name="currentSolution">The circuit breaker solution.</param>
    /// <param name="motorStarterCbRangeDictionary">The motor starter circuit breaker dico.</param>
    /// <param name="motorStarterWishes">The motor starter wishes.</param>
    /// <returns>
    /// Returns MotorStarterSizingResult.
    /// </returns>
    public static MotorStarterSizingResultGroup CreateMotorStarterResultForCircuitBreaker(
            CircuitBreakerSolution currentSolution
            , RangeCircuitBreakerTripUnitCoupleDictionary motorStarterCbRangeDictionary
            , MotorStarterSizingWishes motorStarterWishes)
    {
      MotorStarterSizingResultGroup motorStarterResult = null;

            // Each level of the range, breaker and trip unit lookup is checked for presence and
            // null, so a solution absent from the dictionary yields a null result instead of
            // throwing.
            if ((currentSolution != null)
                && (motorStarterCbRangeDictionary != null)
                && motorStarterCbRangeDictionary.ContainsKey(currentSolution.BddBreakerRangeId)
                && (motorStarterCbRangeDictionary[currentSolution.BddBreakerRangeId] != null)
                && motorStarterCbRangeDictionary[currentSolution.BddBreakerRangeId].ContainsKey(
                                                               currentSolution.BddBreakerId)
                && (motorStarterCbRangeDictionary[currentSolution.BddBreakerRangeId][currentSolution.BddBreakerId] !=
                    null)
                &&
                motorStarterCbRangeDictionary[currentSolution.BddBreakerRangeId][currentSolution.BddBreakerId].
                  ContainsKey(currentSolution.BddTripUnitId)
                &&
                (motorStarterCbRangeDictionary[currentSolution.BddBreakerRangeId][currentSolution.BddBreakerId][
                  currentSolution.BddTripUnitId] != null))
            {
                // Uses motorStarterWishes without a null check; it is only dereferenced once the
                // solution is found in the dictionary.
                motorStarterResult = MotorStarterGroupSizingController.CreateMotorStarterSizingResultGroup
                    (motorStarterCbRangeDictionary[currentSolution.BddBreakerRangeId][currentSolution.BddBreakerId][
                                     currentSolution.BddTripUnitId],
                                  currentSolution.ISizePhase, motorStarterWishes.Ir);

                //Process only this function when it is not DOL starter
                if (motorStarterWishes.StartupTypeOf != MotorBlockStartUpTypeOf.DirectOnLine)
                {
                    // Direct-on-line starters skip component sizing and keep the group as created.
                    MotorStarterGroupSizingController.SizeMotorStarterComponents(motorStarterResult);
                }
            }
      return motorStarterResult;
    }

    /// <summary>
    /// Reads the cb trip unit for surge arrestors.
    /// </summary>
    /// <param name="cbSizingWishes">The cb sizing wishes.</param>
    /// <returns>
    /// Return dictionary of circuit breaker for surge arrestor
    /// </returns>
    protected RangeCircuitBreakerSurgeArresterCoupleDictionary ReadCbTripUnitForSurgeArrestors(
            CircuitBreakerSizingWishes cbSizingWishes)
    {
      // Unlike the motor variant this read is not cached; the null test below always passes.
      RangeCircuitBreakerSurgeArresterCoupleDictionary rangeCircuitBreakerTripUnitCoupleDictionary = null;

            

            if (rangeCircuitBreakerTripUnitCoupleDictionary == null)
            {

                IEnumerable<DataRow> cbRows = CircuitBreakerRuntimeDatabase.GetCircuitBreakersFromBySPDToCBLink(cbSizingWishes);

                // With no matching rows the method returns null, not an empty dictionary.
                if (cbRows.Any())
                {
                    rangeCircuitBreakerTripUnitCoupleDictionary = new RangeCircuitBreakerSurgeArresterCoupleDictionary();

                    foreach (var cbRow in cbRows)
                    {
                        // Rows are grouped by breaker range id, keeping database order within each
                        // range.
                        var idValue = Convert.ToInt32(cbRow["BREAKER_RangeId"], CultureInfo.InvariantCulture);

                        if (rangeCircuitBreakerTripUnitCoupleDictionary.ContainsKey(idValue))
                        {
                            rangeCircuitBreakerTripUnitCoupleDictionary[idValue].Add(cbRow);
                        }
                        else
                        {
                            rangeCircuitBreakerTripUnitCoupleDictionary.Add(idValue,
                                                                            new List<DataRow> {cbRow});
                        }
                    }
                }
            }

      return rangeCircuitBreakerTripUnitCoupleDictionary;
    }
    #endregion
  }
}
