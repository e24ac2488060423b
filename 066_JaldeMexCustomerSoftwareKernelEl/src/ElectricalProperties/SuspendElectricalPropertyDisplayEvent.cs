using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
  /// <summary>
  /// suspend Electrical Property Display
  /// </summary>
  public static class SuspendElectricalPropertyDisplayEvent
  {
    #region Private attributes

    /// <summary>
    /// Static state, so the suspension is shared by the whole process, not held per component.
    /// </summary>
    private static ComponentPropertyEventDictionary  _suspendedComponentChangedDisplayedValueDictionary;
    private static ComponentPropertyEventDictionary _suspendedComponentChangedAllowedDisplayedValueListDictionary;
    private static int _countOfNestedCallToSuspendDisplayEvent;
    private static bool _suspendComponentDisplayEvent;

    #endregion

    /// <summary>
    /// Gets a value indicating whether the display event is suspended.
    /// </summary>
    /// <value>
    /// <c>true</c> if suspend component display event; otherwise, <c>false</c>.
    /// </value>
    public static bool SuspendComponentDisplayEvent
    {
      get
      {
        return _suspendComponentDisplayEvent;
      }
    }

    /// <summary>
    /// Gets the count of nested call to suspend display event.
    /// </summary>
    public static int CountOfNestedCallToSuspendDisplayEvent
    {
      get
      {
        return _countOfNestedCallToSuspendDisplayEvent;
      }
    }

    /// <summary>
    /// Gets the number of suspended dispalyedValue event memorized.
    /// </summary>
    public static int DisplayedValueEventCount
    {
      get
      {
        if (_suspendedComponentChangedDisplayedValueDictionary != null)
        {
          return _suspendedComponentChangedDisplayedValueDictionary.EventCount;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Gets the number of electrical component with suspended dispalyedValue event memorized.
    /// </summary>
    /// <value>
    /// The suspended displayed value event electrical component count.
    /// </value>
    public static int SuspendedDisplayedValueEventComponentCount
    {
      get
      {
        if (_suspendedComponentChangedDisplayedValueDictionary != null)
        {
          return _suspendedComponentChangedDisplayedValueDictionary.Count;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Memorize the electrical property displayed value event.
    /// </summary>
    /// <param name="thePropertyId">the property id of electrical property containing the displayed value.</param>
    /// <param name="theProperty">the electrical property.</param>
    public static void
      MemorizeComponentDisplayedValueEvent(Guid thePropertyId,
      ISuspendNotifyPropertyChanged theProperty)
    {
      // Null properties are ignored, and the dictionary is created on first use only.
      if (theProperty != null)
      {
        if (_suspendedComponentChangedDisplayedValueDictionary == null)
        {
          _suspendedComponentChangedDisplayedValueDictionary =
            new ComponentPropertyEventDictionary("DisplayedValue");
        }

        // A second event for the same id is counted but not stored again, so each property is
        // released once.
        _suspendedComponentChangedDisplayedValueDictionary.Add(thePropertyId,
          theProperty);
      }
    }

    /// <summary>
    ///Memorize the electrical property allowed displayed value list event.
    /// </summary>
    /// <param name="thePropertyId">the property id of electrical property containing the allowed diplayed value list.</param>
    /// <param name="theProperty">the electrical property.</param>
    public static void
      MemorizeComponentAllowedDisplayedValueListEvent(Guid thePropertyId,
      ISuspendNotifyPropertyChanged theProperty)
    {
      if (theProperty != null)
      {
        if (_suspendedComponentChangedAllowedDisplayedValueListDictionary == null)
        {
          _suspendedComponentChangedAllowedDisplayedValueListDictionary =
            new ComponentPropertyEventDictionary("AllowedDisplayedValues");
        }

        _suspendedComponentChangedAllowedDisplayedValueListDictionary.Add(
          thePropertyId, theProperty);
      }
    }

    /// <summary>
    /// Enable suspend component display event.
    /// </summary>
    /// <param name="enableSuspension">indicate if display event 
    /// must be really suspended.</param>
    /// <remarks>when suspend event is disabled the displayed event are not
    /// suspended. The suspension mecanism enabled is only idential for all 
    /// sub call in the same thread. For example for a sub update of a 
    /// ElectricalDisplayedValueList, all display event can be suspended. But 
    /// when display event need to be suspended the ElectricalDisplayedValueList 
    /// update must inform to this class by calling the 
    /// EnableSuspendComponentDisplayEvent to service specify in the parameter
    /// if suspension is really needed.
    /// </remarks>
    public static void EnableSuspendComponentDisplayEvent(bool enableSuspension)
    {
      // Only the outermost call decides whether suspension applies; nested calls just add to the
      // depth.
      if (_countOfNestedCallToSuspendDisplayEvent == 0)
      {
        _suspendComponentDisplayEvent = enableSuspension;
      }

      _countOfNestedCallToSuspendDisplayEvent++;
    }

    /// <summary>
    /// Disable suspend component display event and release suspend event.
    /// </summary>
    /// <remarks>suspended displayed value event ard release only 
    /// when all suspended service call Disable service.</remarks>
    public static void DisableSuspendComponentDisplayEventAndRelease()
    {
      // Guarded so that extra Disable calls cannot drive the depth below zero.
      if (_countOfNestedCallToSuspendDisplayEvent > 0)
      {
        _countOfNestedCallToSuspendDisplayEvent--;
      }

      // Held events are flushed only when the outermost caller leaves; allowed-value lists are
      // released before displayed values.
      if (_countOfNestedCallToSuspendDisplayEvent == 0)
      {

        // releasing is only needed if display event has been suspended.
        if (_suspendedComponentChangedAllowedDisplayedValueListDictionary != null)
        {
          _suspendedComponentChangedAllowedDisplayedValueListDictionary.
            ReleaseDictionnarySuspendedEvents();
        }

        if (_suspendedComponentChangedDisplayedValueDictionary != null)
        {
          _suspendedComponentChangedDisplayedValueDictionary.
            ReleaseDictionnarySuspendedEvents();
        }

        // Reset only at depth zero, so nested calls cannot switch suspension off early.
        _suspendComponentDisplayEvent = false;
      }
    }

    /// <summary>
    /// A specialized dictionary for memorizing suspended property changed event.
    /// </summary>
    private class ComponentPropertyEventDictionary :
      Dictionary<Guid, ISuspendNotifyPropertyChanged>
    {
      /// <summary>
      /// Initializes a new instance of the
      /// <see cref="ComponentPropertyEventDictionary"/> class.
      /// </summary>
      /// <param name="propertyName">Name of the property.</param>
      public ComponentPropertyEventDictionary(string propertyName)
      {
        PropertyName = propertyName;
      }

      /// <summary>
      /// Gets the name of the property corresponding to the suspended event.
      /// </summary>
      private string PropertyName
      {
        get;
        set;
      }

      /// <summary>
      /// Gets the event count.
      /// </summary>
      public int EventCount
      {
        get;
        private set;
      }

      /// <summary>
      /// Adds the specified key.
      /// </summary>
      /// <param name="key">The key.</param>
      /// <param name="value">The value.</param>
      public void Add(Guid key, ISuspendNotifyPropertyChanged value)
      {
        // add to the count of suspended event
        EventCount++;

        // EventCount rises even for duplicate ids, so it can exceed Count. Example: three events
        // on two properties give EventCount 3 and Count 2.
        if (!ContainsKey(key))
        {
          // add the component to the dictionary of electrical properties.
          base.Add(key, value);
        }
      }

      /// <summary>
      /// Removes the component corresponding of the specified key.
      /// </summary>
      /// <param name="key">The key.</param>
      public void Remove(Guid key)
      {
        if (ContainsKey(key))
        {
          base.Remove(key);
        }
        // The count goes back to zero only when the dictionary empties, which ties it to a full
        // release.
        if (Count == 0)
        {
          // reset event count
          EventCount = 0;
        }
      }

      /// <summary>
      /// Releases the dictionnary suspended events.
      /// </summary>
      public void ReleaseDictionnarySuspendedEvents()
      {
        // Each pass takes one entry and removes it outside the foreach, since removing during
        // enumeration would throw.
        while (Count > 0)
        {
          Guid keyToRemove = Guid.Empty;
          foreach (KeyValuePair<Guid, ISuspendNotifyPropertyChanged> elecProp in
            this)
          {
            // release property changed event.
            elecProp.Value.ReleasePropertyChange(PropertyName);
            // If ReleasePropertyChange throws, the entry is not removed and the exception leaves
            // the loop.
            keyToRemove = elecProp.Key;
            break;
          }

          Remove(keyToRemove);
        }
      }
    }
  }
}
