using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class CalculationCircuitBreaker : CalculationProtection
    {
        #region AbstractElectricalCalculation members

        public override bool CheckBeforeSizing()
        {
            // Check if the breaker is positioned after a power transformer, and if this power transformer has a solution
            LVTransformerBlock transformerBlock = DesignElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;
            // Built before the transformer test, so a component with no owner block fails here
            // rather than being treated as "not in a transformer block".
            IComparable[] context = new IComparable[] { DesignElectricalNetworkComponent.OwnerFunctionalBlock.Id.ToString() };
            if ((transformerBlock != null) && (transformerBlock.TransformerItem.CurrentSolution == null))
            {
                SizingMessage noSolutionFoundMessage = new SizingMessage(DesignElectricalNetworkComponent.Id
                                                , System.Guid.Empty
                                                , "Sizing.CircuitBreaker.Error.PowerTransformer.NoSolutionFound"
                                                , MessagesLocalizer
                                                , new INotifyingParameter[] { transformerBlock.Name });
                noSolutionFoundMessage.SetContext(context);

                // Add message information that no solution was found
                if (!MessagesNotifier.Instance.Messages.Where(message => message.Identifier == noSolutionFoundMessage.Identifier).Any())
                {
                    AddSizingMessage(noSolutionFoundMessage);
                }

                // Returning false stops breaker sizing while the transformer has no chosen
                // product.
                return false;
            }

            // Only when the transformer check passes, or the owner is not a transformer block, do
            // the general protection checks run.
            return base.CheckBeforeSizing();
        }

        #endregion

    }
}
