
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.BelgiumNfc
{
    /// <summary>
    /// Class that permits to execute the sizing of cable.
    /// </summary>
    public class CableSizingController : FranceNfc.CableSizingController
    {
        /// <summary>
        /// Initializes a new instance of the CableSizingController class.
        /// </summary>
        protected internal CableSizingController()
        {
        }

        /// <summary>
        /// Verifies if an other cable sizing is required.
        /// </summary>
        protected override bool ContinueOneMoreCableSizing()
        {
            // Another sizing pass stops once the parallel cable count goes beyond the
            // touching-circuits maximum or the solution list is full. For example, with
            // NumberSolutionMax 3, a fourth solution is never sized.
            bool continueOneMoreCableSizing = true;

            if (NumberOfParallelCableForActiveConductor > NumberTouchingCircuitsMax || CableResultCollection.Count >= NumberSolutionMax)
            {
                continueOneMoreCableSizing = false;
            }

            return continueOneMoreCableSizing;
        }


    }
}
