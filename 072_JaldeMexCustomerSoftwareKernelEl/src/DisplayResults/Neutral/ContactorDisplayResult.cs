/*
 * Defines a contactor display result that holds five electrical properties: designation, category,
 * rating, interrupted poles count and coordination type. The constructor builds them all against
 * the shared display-result resources, groups them in one list and marks every one not applicable,
 * then runs the base InitInputMode. Callers read each property through its getter and can switch
 * applicability for the whole set at once with SetAllPropertertiesIsApplicable. No
 * exploitation-mode result is produced.
 */
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
  public class ContactorDisplayResult : DisplayResult
  {
    public ContactorDisplayResult()
    {
      // Properties are built first so that they already exist by the time InitInputMode runs.
      BuildProperties();

      InitInputMode();
    }

    /// <summary>
    /// Holds the five property objects as they were at build time, so applicability can be set on
    /// all of them in one loop.
    /// </summary>
    private List<ElectricalProperty> _allProperties;

    private StringElectricalProperty _designation;
    private StringElectricalProperty _category;
    private DoubleElectricalProperty _rating;    
    private IntegerElectricalProperty _interruptedPolesCount;
    private StringElectricalProperty _coordinationTypeOf;

    private void BuildProperties()
    {
      DisplayResultResources displayResultResources = DisplayResultResources.Instance;

      // Each property receives the shared resource instance, a resource key, the runtime type from
      // GetType (so a subclass passes its own type), this owner and a name equal to the public
      // property that exposes it.
      _designation = new StringElectricalProperty(displayResultResources,
                                          "ES.DPS.Contactor.Designation",
                                          GetType(),
                                          this,
                                           "Designation");
      _category = new StringElectricalProperty(displayResultResources,
                                         "ES.DPS.Contactor.Category",
                                         GetType(),
                                         this,
                                          "Category");
      _rating = new DoubleElectricalProperty(displayResultResources,
                                         "ES.DPS.Contactor.Rating",
                                         GetType(),
                                         this,
                                          "Rating");
      _interruptedPolesCount = new IntegerElectricalProperty(displayResultResources,
                                                             "ES.DPS.Contactor.InterruptedPolesCount",
                                                             GetType(),
                                                              this,
                                                              "InterruptedPolesCount");
      _coordinationTypeOf = new StringElectricalProperty(displayResultResources,
                                                         "ES.DPS.Contactor.CoordinationTypeOf",
                                                         GetType(),
                                                         this,
                                                         "CoordinationTypeOf");
      _allProperties = new List<ElectricalProperty>
                       {
                         _designation,
                         _category,
                         _rating,
                         _interruptedPolesCount,
                         _coordinationTypeOf,
                       };

      // Every property starts not applicable, so a caller must pass true before any of them counts
      // as applicable.
      SetAllPropertertiesIsApplicable(false);
    }

    /// <summary>
    /// Sets the same flag on each listed property; because the constructor fills the list, it is
    /// never empty here.
    /// </summary>
    public void SetAllPropertertiesIsApplicable(bool isApplicable)
    {
      foreach (ElectricalProperty electricalProperty in _allProperties)
      {
        electricalProperty.IsApplicable = isApplicable;
      }
    }

    public StringElectricalProperty Designation
    {
      get { return _designation; }
    }

    public IntegerElectricalProperty InterruptedPolesCount
    {
        get { return _interruptedPolesCount; }
        // Replacing the field here does not update _allProperties, which still holds the object
        // created in BuildProperties.
        set { _interruptedPolesCount = value; }
    }

    public StringElectricalProperty Category
    {
      get { return _category; }
    }

    public DoubleElectricalProperty Rating
    {
      get { return _rating; }
    }

    public StringElectricalProperty CoordinationTypeOf
    {
      get { return _coordinationTypeOf; }
    }

    protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
    {
      // Returning null means this display result supplies no exploitation-mode result.
      return null;
    }
  }
}
