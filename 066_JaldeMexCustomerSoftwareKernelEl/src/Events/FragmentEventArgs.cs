using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events
{
  /// <summary>
  /// Fragment event argument
  /// </summary>
  public class FragmentEventArgs : EventArgs
  {
    #region Private Attributes
    /// <summary>
    /// fragment object
    /// </summary>
    private Fragment fragmentItem;

    /// <summary>
    /// new module item
    /// </summary>
    private FragmentModule newModuleItem;

    /// <summary>
    /// old module item
    /// </summary>
    private FragmentModule oldModuleItem;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="FragmentEventArgs"/> class.
    /// </summary>
    /// <param name="fragment">The fragment.</param>
    public FragmentEventArgs(Fragment fragment)
    {
      // OldModule and NewModule stay null with this constructor.
      fragmentItem = fragment;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FragmentEventArgs"/> class.
    /// </summary>
    /// <param name="oldModuleItem">The old module item.</param>
    /// <param name="newModuleItem">The new module item.</param>
    public FragmentEventArgs(FragmentModule oldModuleItem, FragmentModule newModuleItem)
    {
      // Fragment stays null with this constructor; handlers must know which form was raised.
      this.oldModuleItem = oldModuleItem;
      this.newModuleItem = newModuleItem;
    }

    #region Properties
    /// <summary>
    /// Gets or sets the fragment.
    /// </summary>
    /// <value>The fragment.</value>
    public Fragment Fragment
    {
      get
      {
        return fragmentItem;
      }
      set
      {
        fragmentItem = value;
      }
    }   

    /// <summary>
    /// Gets or sets the old module.
    /// </summary>
    /// <value>The old module.</value>
    public FragmentModule OldModule
    {
      get { return oldModuleItem; }
      set { oldModuleItem = value; }
    }

    /// <summary>
    /// Gets or sets the new module.
    /// </summary>
    /// <value>The new module.</value>
    public FragmentModule NewModule
    {
      get { return newModuleItem; }
      set { newModuleItem = value; }
    }
    #endregion
  }
}
