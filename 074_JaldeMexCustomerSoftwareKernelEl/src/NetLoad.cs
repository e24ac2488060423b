namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
  using System.Collections.Generic;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

  /// <summary>
  /// This class represents an electrical load in the electrical topology.
  /// </summary>
  [System.SerializableAttribute()]
  public class NetLoad : ElectricalNetworkComponent, INetLoad
  {
    #region Private members

    /// <summary>Stores the Guid to obtain Terminal reference.  </summary>
    private System.Guid inputId;

    #endregion /Private members

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="NetLoad"/> class.
    /// </summary>
    /// <param name="electricalComponentItem">The electrical component item.</param>
    /// <param name="block">The block.</param>
    /// <param name="electricalNetworkComponentType">Electrical network component type.</param>
    public NetLoad(
      AbstractLoad electricalComponentItem,
      FunctionalBlock block,
      ElectricalNetworkComponentTypeEnumeration electricalNetworkComponentType)
      : base(electricalComponentItem, block, electricalNetworkComponentType)
    {
      // For the moment there is only one terminal by load
      this.inputId = this.CreateTerminal(TerminalType.Input).Id;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetLoad"/> class.
    /// </summary>
    /// <param name="electricalComponentItem">The electrical component item.</param>
    /// <param name="block">The block.</param>
    public NetLoad(AbstractLoad electricalComponentItem, FunctionalBlock block) :
      this(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetLoad)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the electrical load item.
    /// </summary>
    /// <value>The electrical load item.</value>
    public AbstractLoad ElectricalLoadItem
    {
      // The cast throws InvalidCastException if ElectricalComponent was set to something other
      // than an AbstractLoad through the base class.
      get { return (AbstractLoad)this.ElectricalComponent; }
      set { this.ElectricalComponent = value; }
    }

    /// <summary>
    /// Gets the input.
    /// </summary>
    /// <value>The input.</value>
    public Terminal Input
    {
      get
      {
        // Throws KeyNotFoundException if the input terminal has been removed from AllTerminals.
        return this.AllTerminals[this.inputId];
      }
    }

    #endregion /Properties

    #region Methods

    /// <summary>
    /// Creates the exploitation electrical network component.
    /// </summary>
    /// <param name="exploitationModeId">The id of the exploitation mode.</param>
    /// <returns>
    /// The subclass of ExploitationElectricalNetworkComponent associated to load device
    /// </returns>
    protected override ExploitationElectricalNetworkComponent
      CreateExploitationElectricalNetworkComponent(System.Guid exploitationModeId)
    {
      // Order matters if a type derives from more than one of these classes: the first match wins,
      // and any other load falls back to the generic ExploitationNetLoad.
      if (this.ElectricalComponent is Lighting)
      {
        return new ExploitationNetLighting(this, exploitationModeId);
      }
      else if (this.ElectricalComponent is AsynchronousMotor)
      {
        return new ExploitationNetAsynchronousMotor(this, exploitationModeId);
      }

      return new ExploitationNetLoad(this, exploitationModeId);
    }

    /// <summary>
    /// Creates the display result.
    /// </summary>
    /// <returns>The corresponding display result.</returns>
    protected override DisplayResult CreateDisplayResult()
    {
      return DisplayResultFactory.Instance.CreateLoadDisplayResult();
    }

    /// <summary>
    /// Sets the electrical component properties with exploitation max.
    /// </summary>
    /// <remarks>
    /// Depend on precalculation state, the reference may be different not all exploitation
    /// informations may available.
    /// The computed power may be different.
    /// </remarks>
    public override void SetElectricalComponentPropertiesWithExploitationMax()
    {
      // Without an exploitation component there is nothing to copy, and the stored power demand is
      // left as it was.
      ExploitationElectricalNetworkComponent exploitationMaxComponent = this.FindMaxExploitationComponent();
      if (exploitationMaxComponent != null)
      {
        this.ElectricalComponent.ThreePhaseElectricalPowerDemand =
            exploitationMaxComponent.ThreePhaseElectricalPowerDemand;
      }
    }

    /// <summary>
    /// DoPropagatePolarity .
    /// </summary>
    /// <param name="theTerminal">The the terminal.</param>
    /// <returns>Updated Terminal's list</returns>
    protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
    {
      // Stays at its default value and is never used when there is no electrical component; an
      // empty list is then returned.
      PolarityEnumeration polarity = default(PolarityEnumeration);
      List<Terminal> modifiedTerminals = new List<Terminal>();

      // Enum.Parse throws ArgumentException if the stored string is not a PolarityEnumeration
      // name, and throws ArgumentNullException if it is null.
      if (this.ElectricalComponent != null)
      {
        // Polarity can not be set in PropertyBuilder like other properties, becausewe need to
        // do a cast
        polarity = (PolarityEnumeration)
                   System.Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value);

        // For all input terminals of the load
        foreach (Terminal terminal in this.AllTerminals.Values)
        {
          if (terminal.Type == TerminalType.Input)
          {
            // Only terminals whose value actually changes are reported, so propagation stops once
            // the values settle.
            if (terminal.Polarity != polarity)
            {
              terminal.Polarity = polarity;
              modifiedTerminals.Add(terminal);
            }
          }
        }
      }

      return modifiedTerminals;
    }

    /// <summary>
    /// DoPropagatePowerDemand 
    /// </summary>
    /// <param name="theExploitationModeId">The The exploitation mode id.</param>
    /// <param name="theTerminal">The The terminal.</param>
    /// <returns>Updated Terminal's list</returns>
    protected override List<Terminal> DoPropagatePowerDemand(System.Guid theExploitationModeId, Terminal theTerminal)
    {
      // Unlike the source, no recalculation is done here; the load's existing demand is pushed to
      // its terminals.
      ExploitationElectricalNetworkComponent exploitationElectricalComponent =
        this.ExploitationElectricalComponentDictionary[theExploitationModeId];

      return this.PropagateComponentPowerToTerminals(
                     theExploitationModeId, exploitationElectricalComponent);
    }

    #endregion /Methods
  }
}
