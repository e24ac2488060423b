using System;
using System.Collections.Generic;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// The SizingControler is the unique class that doo any Sizing in
  /// Electrical Product Plan Edition or CanalisEcho Edition.
  /// EPP like software use it to Size a PowerSource with its incoming cables.
  /// In CEcho, every Feeders with their Loads including their Cables are Sized.   
  /// </summary>
  public abstract class SizingController : IIdentifiable
  {
    #region private fields

    private Guid componentId;

    private string componentName;
    private ComponentSizingResult componentSizingResultProperty;
    private Guid sizedComponentIdProperty = Guid.Empty;
    private string functionalBlockName;
    private SizingTrackingManagement _sizingTracking;
    #endregion private fields

    #region protected constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    protected SizingController()
    {
      // new Guid() is Guid.Empty, not a fresh identifier; callers set Id to make it unique.
      componentId = new Guid();
    }
    #endregion protected constructor

    #region public properties

    /// <summary>
    /// Gets or sets the functional block name linked to the sized component.
    /// </summary>
    /// <value>Type: <see cref="System.String" />
    /// <br />The functional block name.</value>
    public string FunctionalBlockName
    {
      get { return functionalBlockName; }
      set { functionalBlockName = value; }
    }

    /// <summary>
    /// Contains the Component Name (description) that was used to generate specific SizingMessage (error & warning).
    /// </summary>
    public string ComponentName
    {
      get
      {
        return componentName;
      }
      set
      {
        componentName = value;
      }
    }

    /// <summary>
    /// Gets or sets the sizing result for the sized component. 
    /// This contains all results for all solution sets and solutions
    /// </summary>
    public ComponentSizingResult ComponentSizingResult
    {
      get
      {
        return componentSizingResultProperty;
      }
      set
      {
        componentSizingResultProperty = value;
      }
    }

    /// <summary>
    /// Used to give this object instance a unique identifier.
    /// Each Component to be Sized has its own unique ComponentId.
    /// The ComponentId is a Guid that uniquely identifies a component.
    /// </summary>
    public Guid Id
    {
      get
      {
        return componentId;
      }
      set
      {
        componentId = value;
      }
    }

    /// <summary>
    /// The SizedComponentId is mandatory to track a component.
    /// When a component is requested for sizing then any Sizing Related classes know
    /// what type of component has been requested.
    /// </summary>
    /// <value>Type: <see cref="System.Guid" />
    /// <br />The SizedComponentId is mandatory to track a component. 
    /// When a component is requested for sizing then any Sizing Related classes know
    /// which type of component has been requested.</value>
    public Guid SizedComponentId
    {
      get
      {
        return sizedComponentIdProperty;
      }
      set
      {
        sizedComponentIdProperty = value;
      }
    }

    /// <summary>
    /// Gets the sizing tracking.
    /// </summary>
    /// <value>
    /// The sizing tracking.
    /// </value>
    public SizingTrackingManagement SizingTracking
    {
      get { return _sizingTracking; }
      set { _sizingTracking = value; }
    }

    /// <summary>
    /// Gets or sets the power combo sizing controller.
    /// </summary>
    /// <value>
    /// The power combo sizing controller.
    /// </value>
    public PowerComboSizingController PowerComboSizingController { get; set; }

    #endregion

    #region public abstract method
    /// <summary>
    /// Sizes the component.
    /// </summary>
    /// <param name="wishes">The component wishes.</param>
    /// <param name="theSizedComponentId">The sized component id.</param>
    /// <param name="theSizedFunctionalBlockName">Name of the sized functional block.</param>
    /// <param name="theSizedComponentName">Name of the sized component.</param>
    /// <param name="isFixedSizing">If true, the sizing is done for a fixed component (could be neither a Template nor a Standard Solution)</param>
    /// <returns></returns>
    public abstract bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing);
    #endregion public abstract method

    #region public methods

    /// <summary>
    /// Selects the previously manually selected solution.
    /// </summary>
    /// <param name="toSelectSolution">To select solution.</param>
    /// <returns>
    /// Return false if select solution was not found from component solution collection else
    /// return true.
    /// </returns>
    public bool SelectPreviousManuallySelectedSolution(Solution toSelectSolution)
    {
      bool selectSolutionFound = false;

      // With no current solution nothing is selected and false is returned, even if a match exists
      // in the list.
      if (ComponentSizingResult.CurrentSolution != null)
      {
        // Select manually only if current selected solution is not the one we want to select
        if (!ComponentSizingResult.CurrentSolution.CompareIfSolutionEquivalent(toSelectSolution))
        {
          // search for the old solution in all solution list
          foreach (var solution in ComponentSizingResult.SolutionList)
          {
            // The current solution was already found not equivalent, so it is skipped; the first
            // equivalent one wins.
            if (solution.Id == ComponentSizingResult.CurrentSolutionId) continue;

            if (solution.CompareIfSolutionEquivalent(toSelectSolution))
            {
              // Goes through the single-argument overload, which asks to update other components.
              SelectManuallySolution(solution.Id);
              selectSolutionFound = true;
              break;
            }
          }
        }
        else
          selectSolutionFound = true;
      }

      return selectSolutionFound;
    }

    /// <summary>
    /// Select the component's solution, with a SolutionId entered by user, 
    /// in the solution list, considered as the final solution by user.
    /// </summary>
    /// <param name="newSelectedSolutionIdentifier">sourceSolutionIdentifier : guid.</param>
    /// <param name="updateOtherComponents">The update other components.</param>
    /// <returns></returns>
    public virtual bool SelectManuallySolution(Guid newSelectedSolutionIdentifier, bool updateOtherComponents)
    {
      // The base class accepts any id without selecting anything; subclasses do the real
      // selection.
      return true;
    }

    /// <summary>
    /// Select the component's solution, with a SolutionId entered by user, 
    /// in the solution list, considered as the final solution by user.
    /// </summary>
    /// <param name="newSelectedSolutionIdentifier">sourceSolutionIdentifier : guid.</param>
    /// <returns></returns>
    public virtual bool SelectManuallySolution(Guid newSelectedSolutionIdentifier)
    {
      return SelectManuallySolution(newSelectedSolutionIdentifier, true);
    }

    /// <summary>
    /// Sizes the component.
    /// </summary>
    /// <param name="wishes">The component wishes.</param>
    /// <param name="theSizedComponentId">The sized component id.</param>
    /// <param name="theSizedFunctionalBlockName">Name of the sized functional block.</param>
    /// <param name="theSizedComponentName">Name of the sized component.</param>
    /// <returns></returns>
    public bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName)
    {
      return this.Size(wishes, theSizedComponentId, theSizedFunctionalBlockName, theSizedComponentName, false);
    }

    /// <summary>
    /// Converts the list of polarity to string.
    /// </summary>
    /// <param name="list">The list.</param>
    /// <returns>Returns a String that contains the content of the INeutralPolarityList object that was sent as parameter.</returns>
    public static string ConvertListPolaritiesToString(IEnumerable<PolarityForSizing> list)
    {
      // An empty list gives "{}"; three poles give "{A,B,C}" style output with no spaces.
      string result = "{";
      string sep = "";

      // A null list throws when enumerated.
      foreach (var polarityListValue in list)
      {
        result += sep + polarityListValue.Pole.ToString();
        sep = ",";
      }
      result += "}";

      return result;
    }

    /// <summary>
    /// Converts the list to string.
    /// </summary>
    /// <param name="list">The list.</param>
    /// <returns>Returns a String that contains the content of the string collection that was sent as parameter.</returns>
    public static string ConvertListStringToString(IEnumerable<string> list)
    {
      string result = "{";
      string sep = "";

      foreach (var stringListValue in list)
      {
        result += sep + stringListValue;
        sep = ",";
      }
      result += "}";

      return result;
    }

    /// <summary>
    /// Gets the square root three voltage.
    /// </summary>
    /// <param name="theVoltage">The voltage.</param>
    /// <param name="thePolarity">The polarity.</param>
    /// <returns></returns>
    public static int GetSquareRootThreeVoltage(int theVoltage,
                                                          PolarityEnumeration thePolarity)
    {
      // Phase-phase single-phase voltage is first brought to phase-neutral before the table
      // lookup.
      int PE = theVoltage;
      if (thePolarity == PolarityEnumeration.MonoPhasePhasePhase)
        PE = (int)SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage(PE);

      return GetSquareRootThreeVoltage(PE);
    }

    /// <summary>
    /// Gets the square root three voltage.
    /// </summary>
    /// <param name="theVoltage">The voltage.</param>
    /// <returns></returns>
    public static int GetSquareRootThreeVoltage(int theVoltage)
    {
      // Maps a phase-neutral voltage to its phase-phase level, e.g. 230 gives 400 and 240 gives
      // 415.
      switch (theVoltage)
      {
        case 130:
          return 230;
        case 220:
          return 380;
        case 230:
          return 400;
        case 240:
          return 415;
        case 370:
        case 380:
        case 390:
        case 400:
        case 415:
        case 420:
          return 690;
        case 690:
          return 1000;
        // Any voltage not listed, including 0 or negative, maps to 690.
        default:
          // 480-600 => 690
          return 690;
      }
    }

    /// <summary>
    /// Calculates the ip current.
    /// </summary>
    /// <param name="ikCurrent">The ik current.</param>
    /// <returns></returns>
    public static double CalculateIpCurrent(double ikCurrent)
    {
      // Example: Ik 8000 falls in the 10000 band, factor 1.7, so Ip is 13600.
      return ikCurrent * CalculateIPPeakFactor(ikCurrent);
    }

    /// <summary>
    /// Calculates the icm current.
    /// </summary>
    /// <param name="breakingCapacity">The breaking capacity.</param>
    /// <param name="icmFactor">The icm factor.</param>
    /// <returns></returns>
    public static double CalculateIcmCurrent(double breakingCapacity, float icmFactor)
    {
      // A zero factor means none was given; 2.2 is used, so a 50 kA capacity gives Icm 110.
      if (icmFactor.Equals(Convert.ToSingle(0)))
      {
        // Icm with factor of 2.2 instead of 1.5
        icmFactor = Convert.ToSingle(2.2);
      }
      // Rounds to the nearest whole value with banker's rounding, the Math.Round default.
      return Math.Round(breakingCapacity * icmFactor);
    }

    /// <summary>
    /// Calculates the ik current.
    /// </summary>
    /// <param name="ipCurrent">The ip current.</param>
    /// <returns></returns>
    public static double CalculateIkCurrent(double ipCurrent)
    {
      // Inverse of CalculateIpCurrent: Ip 13600 / 1.7 is 8000, back in the same band.
      return ipCurrent * CalculateIKFactor(ipCurrent);
    }

    /// <summary>
    /// Calculates IP peak factor.
    /// </summary>
    /// <param name="current">The current.</param>
    /// <returns></returns>
    public static double CalculateIPPeakFactor(double current)
    {
      // ANSI values (not IEC)
      if (current <= 5000)
      {
        return 1.5;
      }
      if (current <= 10000)
      {
        return 1.7;
      }
      if (current <= 20000)
      {
        return 2.0;
      }
      if (current <= 50000)
      {
        return 2.1;
      }
      return 2.2;
    }

    /// <summary>
    /// Calculates the IK factor.
    /// </summary>
    /// <param name="peakCurrent">The peak current.</param>
    /// <returns></returns>
    public static double CalculateIKFactor(double peakCurrent)
    {
      // Each band tests the Ik that the factor would give, so the bands match the Ip factor table;
      // at exact band edges the lower band wins in both.
      if ((peakCurrent / 1.5) <= 5000)
      {
        return 1.0 / 1.5;
      }
      if ((peakCurrent / 1.7) <= 10000)
      {
        return 1.0 / 1.7;
      }
      if ((peakCurrent / 2.0) <= 20000)
      {
        return 1.0 / 2.0;
      }
      if ((peakCurrent / 2.1) <= 50000)
      {
        return 1.0 / 2.1;
      }
      return 1.0 / 2.2;
    }

    /// <summary>
    /// Generates the sizing message.
    /// </summary>
    /// <param name="theAccessor">The accessor.</param>
    /// <param name="key">The key.</param>
    /// <param name="theSizedComponentID">The sized component id.</param>
    /// <param name="theSolution">The solution.</param>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public virtual SizingMessage GenerateSizingMessage(NeutralDictionaryAccessor theAccessor, string key,
                                                  Guid theSizedComponentID, Solution theSolution,
                                                  params JaldeMex.CustomerSoftware.Kernel.Notifying.INotifyingParameter[] parameters)
    {
      // Always produces an Error type message; use GenerateMessage for other types.
      return GenerateMessage(theAccessor, key, theSizedComponentID, theSolution, Notifying.MessageType.Error, parameters);
    }

    /// <summary>
    /// Adds the message.
    /// </summary>
    /// <param name="sm">The sm.</param>
    public void AddMessage(SizingMessage sm)
    {
      // Throws if ComponentSizingResult has not been set.
      ComponentSizingResult.SizingMessageCollection.Add(sm);
    }

    /// <summary>
    /// Adds the message.
    /// </summary>
    /// <param name="messageList">The message list.</param>
    public void AddMessage(List<SizingMessage> messageList)
    {
      if (messageList != null)
      {
        foreach (SizingMessage sm in messageList)
        {
          AddMessage(sm);
        }
      }
    }

    /// <summary>
    /// Generates the message.
    /// Function called only according key4. Usage:
    /// SizingMessage sm = Message(accessor, "Sizing.Message.NeutralCable.Error1", this.Id);
    /// Message 1 : (error) in final message : SizingMessage in Sizing.Message.NeutralCable.Error1.message
    /// SizingMessage.SizedComponentKey = Id of the Sized NeutralCable
    /// 
    /// Message 2 : (error) in final message : {0}in Sizing.Message.NeutralCable.Error2.message
    /// SizingMessage.SizedComponentKey = Id of the Sized NeutralCable
    /// {0} is the Id of the protection.
    /// </summary>
    /// <param name="theAccessor">The accessor.</param>
    /// <param name="key">The key.</param>
    /// <param name="theSizedComponentID">The sized component id.</param>
    /// <param name="theSolution">The solution.</param>
    /// <param name="messageType">Type of the message.</param>
    /// <param name="parameters">The parameters.</param>
    /// <returns></returns>
    public virtual SizingMessage GenerateMessage(
            NeutralDictionaryAccessor theAccessor, 
            string key,
            Guid theSizedComponentID, 
            Solution theSolution,
            JaldeMex.CustomerSoftware.Kernel.Notifying.MessageType messageType,
            params JaldeMex.CustomerSoftware.Kernel.Notifying.INotifyingParameter[] parameters)
    {
      // A null solution is recorded with Guid.Empty as the solution id.
      return new SizingMessage(theSizedComponentID,
                ((theSolution != null) ? theSolution.Id : Guid.Empty), key, theAccessor, messageType, parameters);
            
      
    }

    #endregion public methods

    #region protected method

    /// <summary>
    /// Calculates the linear interpolated margin value.
    /// </summary>
    /// <param name="givenValue">The value we want calculations on. Could be a pv voltage or a wind speed.</param>
    /// <param name="firstPointX">The first point (bound) x.</param>
    /// <param name="firstPointY">The first point (bound) y.</param>
    /// <param name="secondPointX">The second point (bound) x.</param>
    /// <param name="secondPointY">The second point (bound) y.</param>
    /// <returns>Return a NaN value or the interpolated value</returns>
    protected static double CalculateInterpolatedMarginValue
      (double givenValue, double firstPointX, double firstPointY, double secondPointX, double secondPointY)
    {
      // calculates the margin (up to 1 to 1.20)
      double margin = double.NaN;
      // Outside the two points the margin is clamped to the nearest bound's y value.
      if (givenValue > secondPointX)
      {
        margin = secondPointY;
      }
      else if (givenValue < firstPointX)
      {
        margin = firstPointY;
      }
      else
      {
        // linear interpolation calculation
        double slopeTangent = (secondPointY - firstPointY) / (secondPointX - firstPointX);
        // Example: points (10,100) and (20,120) with value 15 give margin 110, returning 16.5.
        // Equal x values only reach here when the value equals them, giving a NaN slope.
        margin = firstPointY + (givenValue - firstPointX) * slopeTangent;
      }

      // The margin is a percentage, so the result is the value scaled by margin / 100.
      return ((givenValue * margin) / 100.0);
    }
    #endregion protected method
  }
}
