namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
  using System.Collections.Generic;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

  /// <summary>
  /// Interconnection allows electric connection between to FunctionalBlockComponent.
  /// </summary>
  [System.SerializableAttribute()]
  public abstract class Interconnection : ElectricalNetworkComponent, IInterconnection
  {
    /// <summary>Stores the Guid to obtain the Terminal reference.  </summary>
    private System.Guid firstTerminalId;

    /// <summary>Stores the Guid to obtain the Terminal reference. </summary>
    private System.Guid secondTerminalId;

    /// <summary>
    /// Initializes a new instance of the 
    /// <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Interconnection"/> class.
    /// </summary>
    /// <param name="electricalComponentItem">Electrical equipment item in Shell Project</param>
    /// <param name="block">FunctionalBlock that this component belongs to</param>
    /// <param name="theElectricalNetworkComponentType">Type of this electrical network component.</param>
    protected Interconnection(
      ElectricalComponent electricalComponentItem,
      FunctionalBlock block,
      ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
      : base(electricalComponentItem, block, theElectricalNetworkComponentType) 
    {
      // The first terminal is created as the input side and the second as the output side; only
      // the ids are kept, and the getters resolve them through AllTerminals on each call.
      Terminal terminalOutput1 = CreateTerminal(TerminalType.Input);
      this.firstTerminalId = terminalOutput1.Id;

      Terminal terminalOutput2 = CreateTerminal(TerminalType.Output);
      this.secondTerminalId = terminalOutput2.Id;
    }

    #region IInterconnection members

    /// <summary>
    /// Gets the first terminal .
    /// </summary>
    /// <value>The  LoadSide terminal .</value>
    public Terminal FirstTerminal
    {
      // Throws KeyNotFoundException if the terminal with this id has been removed from
      // AllTerminals.
      get { return this.AllTerminals[this.firstTerminalId]; }
    }

    /// <summary>
    /// Gets the second terminal .
    /// </summary>
    /// <value>The SourceSide terminal .</value>
    public Terminal SecondTerminal
    {
      get { return this.AllTerminals[this.secondTerminalId]; }
    }

    #endregion

    /// <summary>
    /// DoPropagatePowerDemand 
    /// </summary>
    /// <param name="theExploitationModeId">The The exploitation mode id.</param>
    /// <param name="theTerminal">The The terminal.</param>
    /// <returns>Updated Terminal's list</returns>
    /// <exception cref="System.InvalidCastException">
    /// The ExploitationElectricalComponentDictionary element with key theExploitationModeId belongs
    /// to ISwitchCoordinated inter face but is not a IExploitationSwitchCoordinated.</exception>
    protected override List<Terminal> DoPropagatePowerDemand(System.Guid theExploitationModeId, Terminal theTerminal)
    {
      // LV switch board needs a special treatment.
      if (this is ISwitchCoordinated)
      {
        // Throws KeyNotFoundException if no exploitation component exists for this mode.
        ExploitationElectricalNetworkComponent exploitationElectricalComponent =
          this.ExploitationElectricalComponentDictionary[theExploitationModeId];
        // Power demand is recalculated before the switch state is checked, so it is up to date
        // even when nothing is propagated.
        exploitationElectricalComponent.CalculatePowerDemand();

        // An open switch returns null rather than an empty list, so callers must accept null as
        // "no terminals updated".
        List<Terminal> returnListTerminals = null;
        // The cast assumes every exploitation component of an ISwitchCoordinated part implements
        // IExploitationSwitchCoordinated and that IsClosed holds a bool; otherwise
        // InvalidCastException is thrown.
        if (((IExploitationSwitchCoordinated)exploitationElectricalComponent).IsClosed.Value)
        {
          returnListTerminals = this.PropagateComponentPowerToTerminals(
                         theExploitationModeId, exploitationElectricalComponent);
        }

        return returnListTerminals;
      }

      // Parts that are not switch coordinated use the base propagation unchanged.
      return base.DoPropagatePowerDemand(theExploitationModeId, theTerminal);
    }
  }
}
