using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public class ReportElectricalNetworkComponent : ISRPReportElement
    {
        #region Properties

        public ElectricalNetworkComponent ElectricalNetworkComponent { get; set; }

        public Solution Solution { get; set; }

        public DisplayResult DisplayResult { get; private set; }

        #endregion Properties

        #region End of feeder Channel functions

        /// <summary>
        /// Captures the solution and displayed result at construction; later changes on the
        /// component are not reflected here.
        /// </summary>
        public ReportElectricalNetworkComponent(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            ElectricalNetworkComponent = theElectricalNetworkComponent;
            Solution = theElectricalNetworkComponent.CurrentSolution;
            DisplayResult = theElectricalNetworkComponent.DisplayedResult;
            // Only components implementing IHasRcdResult get an RCD result; for all others
            // RcdDisplayResult stays null.
            if (theElectricalNetworkComponent is IHasRcdResult)
            {
                RcdDisplayResult = (theElectricalNetworkComponent as IHasRcdResult).RcdDisplayedResult;
            }
        }

        #endregion End of feeder channel functions

        #region ISRPReportElement implementation

        /// <summary>
        /// Grouping key used by ReportElementList: elements are bucketed by the component type
        /// name.
        /// </summary>
        public string MainType { get { return ElectricalNetworkComponent.ElectricalNetworkComponentType.ToString(); } }

        #endregion ISRPReportElement implementation


        public RcdDisplayResult RcdDisplayResult { get; set; }

        /// <summary>
        /// Never set by the constructor; these stay null unless a caller assigns them.
        /// </summary>
        public ModularContactorDisplayResult ModularContactorDisplayResult { get; set; }

        public ContactorDisplayResult ContactorDisplayResult { get; set; }


        /// <summary>
        /// A component has no sub-elements, so every sub-type yields a new empty dictionary.
        /// </summary>
        public Dictionary<long, ISRPReportElement> GetSubReportElement(string subElementType)
        {
            return new Dictionary<long, ISRPReportElement>();
        }
    }
}
