namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
  using System.Collections.Generic;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

  /// <summary>
  /// This class represents an electrical source in the electrical topology.
  /// </summary>
  [System.SerializableAttribute()]
  public class NetSource : ElectricalNetworkComponent, INetSource, IDynamicTerminalOwner
  {
    #region Private members

    /// <summary>Stores the Guid to obtain Terminal reference.  </summary>
    private System.Guid outputId;

    #endregion /Private members

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetSource"/> class.
    /// </summary>
    /// <param name="electricalComponentItem"> Power equipment item in Shell Project</param>
    /// <param name="block">FunctionalBlock that this component belongs to</param>
    /// <param name="theElectricalNetworkComponentType">Type of the electrical topology network component.</param>
    public NetSource(PowerEquipment electricalComponentItem, FunctionalBlock block,
      ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
      : base(electricalComponentItem, block, theElectricalNetworkComponentType)
    {
      this.outputId = CreateTerminal(TerminalType.Output).Id;
    }

    #endregion /Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the electrical source item.
    /// </summary>
    /// <value>The electrical source item.</value>
    public PowerEquipment ElectricalSourceItem
    {
      // The cast throws InvalidCastException if ElectricalComponent holds a type other than
      // PowerEquipment.
      get { return (PowerEquipment)this.ElectricalComponent; }
      set { this.ElectricalComponent = value; }
    }

    /// <summary>
    /// Gets the Output .
    /// </summary>
    /// <value>The Output .</value>
    public Terminal Output
    {
      get
      {
        return this.AllTerminals[this.outputId];
      }
    }

    #endregion /Properties

    #region Methods

    /// <summary>
    /// Creates the exploitation electrical network component.
    /// </summary>
    ///  <param name="exploitationModeId">The id of the exploitation mode.</param>
    /// <returns>The subclass of ExploitationElectricalNetworkComponent associated to source electric equipment</returns>
    protected override ExploitationElectricalNetworkComponent
      CreateExploitationElectricalNetworkComponent(System.Guid exploitationModeId)
    {
      return new ExploitationNetSource(this, exploitationModeId);
    }

    /// <summary>
    /// Creates the display result.
    /// </summary>
    /// <returns>The corresponding display result.</returns>
    protected override DisplayResult CreateDisplayResult()
    {
      // Sources other than HV or LV network feeders get no display result, so callers must handle
      // null.
      if (this.ElectricalComponent is HVNetworkFeeder)
      {
        return DisplayResultFactory.Instance.CreateHVNetworkFeederDisplayResult();
      }
      else if (this.ElectricalComponent is LVNetworkFeeder)
      {
        return DisplayResultFactory.Instance.CreateLVNetworkFeederDisplayResult();
      }

      return null;
    }

    /// <summary>
    /// DoPropagateVoltage.
    /// </summary>
    /// <param name="theTerminal"> Paramter is not used for particular implementation </param>
    /// <returns>Updated Terminal's list</returns>
    protected override List<Terminal> DoPropagateVoltage(Terminal theTerminal)
    {
      List<Terminal> modifiedTerminals = new List<Terminal>();

      // Set Reference Voltage for all terminals 
      foreach (Terminal terminal in this.AllTerminals.Values)
      {
        // Only terminals whose Vr differs from the equipment's rated voltage are changed and
        // reported, so repeated propagation ends.
        if (terminal.Vr != this.ElectricalComponent.Vr.Value)
        {
          terminal.Vr = this.ElectricalComponent.Vr.Value;
          modifiedTerminals.Add(terminal);
        }
      }

      return modifiedTerminals;
    }

    /// <summary>
    /// DoPropagateVoltageDefined 
    /// </summary>
    /// <param name="theExploitationModeId">Exploitation mode.</param>
    /// <param name="theTerminal"> Paramter is not used for particular implementation </param>
    /// <returns>Updated Terminal's list</returns>
    protected override List<Terminal> DoPropagateVoltageDefined(System.Guid theExploitationModeId, Terminal theTerminal)
    {
      List<Terminal> modifiedTerminals = new List<Terminal>();

      // Set VoltageIsDefined Defined for all terminals
      foreach (Terminal terminal in this.AllTerminals.Values)
      {
        // Terminals without an entry for this mode are skipped. The component dictionary, however,
        // must contain the mode, or a KeyNotFoundException is thrown.
        if (terminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId)
            && terminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined
            != this.ExploitationElectricalComponentDictionary[
                  theExploitationModeId].IsVoltageDefined.Value)
        {
          terminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined =
             this.ExploitationElectricalComponentDictionary[
               theExploitationModeId].IsVoltageDefined.Value;
          modifiedTerminals.Add(terminal);
        }
      }

      return modifiedTerminals;
    }

    /// <summary>
    /// Create a unconnected terminal .
    /// </summary>
    /// <returns>Output Unconnected Terminal</returns>
    public Terminal CreateFreeTerminal()
    {
      // An unconnected terminal is reused before a new one is created, so repeated calls do not
      // add terminals while one is free.
      Terminal outputTerminal = this.GetUnconnectedTerminal();

      if (outputTerminal == null)
      {
        // create new Terminal for downstream connection
        outputTerminal = this.CreateTerminal(TerminalType.Unknown);
      }

      // SEA, Vr and Polarity are re-copied from the equipment every time, even on a reused
      // terminal. Enum.Parse throws if a stored string is not a valid name.
      outputTerminal.SEA = (SystemEarthingArrangementEnumeration)
                 System.Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.SystemEarthingArrangement.Value);
      outputTerminal.Vr = this.ElectricalComponent.Vr.Value;
      outputTerminal.Polarity = (PolarityEnumeration)
                 System.Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value);

      return outputTerminal;
    }

    /// <summary>
    /// Remove the unused terminals .
    /// </summary>
    public void RemoveUnusedTerminals()
    {
      // Removal happens outside the enumeration, and the search restarts after each remove;
      // removing during the foreach would invalidate the enumerator. This also removes the output
      // terminal made in the constructor if it is unconnected, after which Output throws.
      Terminal unconnectedTerminal = this.GetUnconnectedTerminal();

      while (unconnectedTerminal != null)
      {
        this.AllTerminals.Remove(unconnectedTerminal.Id);
        unconnectedTerminal = this.GetUnconnectedTerminal();
      }
    }

    /// <summary>
    /// DoPropagatePowerDemand 
    /// </summary>
    /// <param name="theExploitationModeId">The The exploitation mode id.</param>
    /// <param name="theTerminal">The The terminal.</param>
    /// <returns>Updated Terminal's list</returns>
    protected override List<Terminal> DoPropagatePowerDemand(System.Guid theExploitationModeId, Terminal theTerminal)
    {
      ExploitationElectricalNetworkComponent exploitationElectricalComponent =
        this.ExploitationElectricalComponentDictionary[theExploitationModeId];

      // Demand is recalculated for this mode before being pushed to the terminals.
      exploitationElectricalComponent.CalculatePowerDemand();

      return this.PropagateComponentPowerToTerminals(
                     theExploitationModeId, exploitationElectricalComponent);
    }

    /// <summary>
    /// This method search the first unconnected Terminal in the table of terminals
    /// </summary>
    /// <returns>The first Unconnected Terminal</returns>
    private Terminal GetUnconnectedTerminal()
    {
      // This search has a side effect: the terminal it returns has its Type reset to Unknown.
      foreach (Terminal terminal in this.AllTerminals.Values)
      {
        if (terminal.ConnectedConnection == null)
        {
          terminal.Type = TerminalType.Unknown;
          return terminal;
        }
      }

      return null;
    }

    #endregion /Methods
  }
}
