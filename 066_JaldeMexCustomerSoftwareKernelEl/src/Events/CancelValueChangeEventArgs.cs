using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events
{
  /// <summary>
  /// Data for cancelable value change events
  /// </summary>
  [Serializable]
  public class CancelValueChangeEventArgs : EventArgs
  {
    private string propertyName;
    private object valueItem;
    private object newValueItem;
    private bool cancelValue;

    /// <summary>
    /// Cancel value change event constructor
    /// </summary>
    public CancelValueChangeEventArgs()
    {
    }

    /// <summary>
    /// Cancel value change event constructor with a value
    /// </summary>
    /// <param name="previousValue">The previous value</param>
    public CancelValueChangeEventArgs(object previousValue)
      : this()
    {
      // Chained constructors: each one sets its own field and delegates the rest, so unset fields
      // stay null.
      valueItem = previousValue;
    }

    /// <summary>
    /// Cancel value change event constructor with a value
    /// </summary>
    /// <param name="previousValue">The previous value</param>
    /// <param name="newValue">the new value</param>
    public CancelValueChangeEventArgs(object previousValue, object newValue)
      : this(previousValue)
    {
      // NewValue stays null when the one-argument constructor is used.
      newValueItem = newValue;
    }

    /// <summary>
    /// Cancel value change event constructor with a parameter
    /// </summary>
    /// <param name="propertyName">The name of the property</param>
    /// <param name="previousValue">The previous value</param>
    /// <param name="newValue">the new value</param>
    public CancelValueChangeEventArgs(string propertyName, object previousValue, 
      object newValue) : this(previousValue, newValue)
    {
      // PropertyName is null unless this three-argument constructor is used.
      this.propertyName = propertyName;
    }

    /// <summary>
    /// Gets the name of the property.
    /// </summary>
    /// <value>The name of the property.</value>
    public string PropertyName
    {
      get { return propertyName; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the event should be canceled.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if event should be canceled; otherwise, <c>false</c>.
    /// </value>
    public bool Cancel
    {
      // Handlers set this to veto the change; the raiser has to read it back after invoking the
      // handlers.
      get { return cancelValue; }
      set { cancelValue = value; }
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <value>The previous value.</value>
    public object Value
    {
      get { return valueItem; }
    }

    /// <summary>
    /// Gets the new value.
    /// </summary>
    /// <value>The new value.</value>
    public object NewValue
    {
      get { return newValueItem; }
    }
  }
}
