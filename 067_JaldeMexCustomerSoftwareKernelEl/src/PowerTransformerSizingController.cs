using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
  /// <summary>
  /// Provide sizing method for PowerTransformer type components.
  /// </summary>
  public abstract class PowerTransformerSizingController
  {
    #region public properties

    /// <summary>
    /// Gets or sets the transformer solutions.
    /// </summary>
    public List<TransformerSolution> TransformerSolutions { get; set; }

    /// <summary>
    /// Gets or sets the transformer solution.
    /// </summary>
    public TransformerSolution TransformerSolution { get; set; }

    #endregion

    #region constructors

    /// <summary>
    /// Constructor
    /// </summary>
    protected PowerTransformerSizingController()
    {

    }
    #endregion constructors

    #region public abstract methods

    /// <summary>
    /// The power transformer sizing method.
    /// </summary>
    /// <param name="powerTransformer">The power transformer to be sized.</param>
    /// <param name="maxCurrentMaxDemanded">The IMax value used to calculate the appropriate SR</param>
    /// <returns></returns>
    public abstract PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer, double maxCurrentMaxDemanded);

    /// <summary>
    /// The power transformer sizing method with a given solution
    /// </summary>
    /// <param name="powerTransformer">The power transformer to be sized.</param>
    /// <param name="maxCurrentMaxDemanded">The IMax value used to calculate the appropriate SR.</param>
    /// <param name="transformerSolution">A transformer solution</param>
    /// <param name="srAvailableList">The sr available list.</param>
    /// <returns></returns>
    public abstract PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer, double maxCurrentMaxDemanded,
                                                        TransformerSolution transformerSolution, List<double> srAvailableList);
    /// <summary>
    /// The low voltage low voltage power transformer sizing method.
    /// </summary>
    /// <param name="lvPowerTransformer">The power transformer to be sized.</param>
    /// <param name="maxCurrentMaxDemanded">The IMax value used to calculate the appropriate SR</param>
    /// <returns></returns>
    public abstract PowerTransformerSizingResult Sizing(LVLVPowerTransformer lvPowerTransformer, double maxCurrentMaxDemanded);

    /// <summary>
    /// The power transformer sizing method with the ability to list more than one solution.
    /// </summary>
    /// <param name="powerTransformer">The power transformer to be sized.</param>
    /// <param name="maxCurrentMaxDemanded">The IMax value used to calculate the appropriate SR.</param>
    /// <param name="listSolution">The list solution.</param>
    /// <returns></returns>
    public abstract PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer, double maxCurrentMaxDemanded,
      List<TransformerSolution> listSolution);

    /// <summary>
    /// Gets the biggest transformer.
    /// </summary>
    /// <param name="powerTransformer">The power transformer.</param>
    /// <returns></returns>
    public abstract PowerTransformerSizingResult GetBiggestTransformer(PowerTransformer powerTransformer);
    #endregion
  }
}
