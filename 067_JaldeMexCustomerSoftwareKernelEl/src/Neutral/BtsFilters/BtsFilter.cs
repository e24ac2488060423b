using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Base for one sizing screen: Init gives the wishes, Filter keeps valid solutions,
    /// ReturnErrorMessage explains an empty result.
    /// </summary>
    public abstract class BtsFilter
    {
        private BtsSizingWishes _wishes;
        public BtsSizingWishes Wishes
        {
            get { return _wishes; }
            protected set { _wishes = value; }
        }
        public Guid SizedNetElectricalComponentId { get; protected set; }
        public bool IsFixedSizing { get; set; }

        public void Init(BtsSizingWishes btsSizingWishes, bool isFixedSizing, Guid netElectricalComponentId)
        {
            // Wishes must be set before AfterWishesInit, which overrides use to precompute values
            // from them.
            this._wishes = btsSizingWishes;
            this.IsFixedSizing = isFixedSizing;
            AfterWishesInit();
            // Set after AfterWishesInit, so overrides cannot rely on this id yet.
            SizedNetElectricalComponentId = netElectricalComponentId;
        }

        protected virtual void AfterWishesInit()
        {
        }

        public abstract bool IsBtsSolutionValid(BtsSolution btsSolution);

        /// <summary>
        /// Returns a new list; input order is kept and an empty input gives an empty result.
        /// </summary>
        public virtual List<BtsSolution> Filter(List<BtsSolution> solutions)
        {
            List<BtsSolution> resultSolution = new List<BtsSolution>();
            foreach (BtsSolution btsSolution in solutions)
            {
                if (IsBtsSolutionValid(btsSolution))
                    resultSolution.Add(btsSolution);
            }
            return resultSolution;
        }

        public abstract SizingMessage ReturnErrorMessage();

        protected SizingMessage BuildBtsErrorMessage(string messageId, params INotifyingParameter[] parameters)
        {
            // Guid.Empty marks a message not tied to any one solution.
            return new SizingMessage(SizedNetElectricalComponentId, Guid.Empty, messageId, InternationalIecDictionaryAccessor.Instance, MessageType.Error, parameters);
        }

        protected SizingMessage BuildBtsErrorMessage(Guid btsSolutionId, string messageId, params INotifyingParameter[] parameters)
        {
            return new SizingMessage(SizedNetElectricalComponentId, btsSolutionId, messageId, InternationalIecDictionaryAccessor.Instance, MessageType.Error, parameters);
        }
    }
}
