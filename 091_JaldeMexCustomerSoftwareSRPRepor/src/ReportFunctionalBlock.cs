using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public class ReportFunctionalBlock : ISRPReportElement
    {
        #region Properties

        public FunctionalBlock FunctionalBlock { get; set; }

        public ReportElementList<ReportElectricalNetworkComponent> ReportElectricalNetworkComponents { get; set; }

        #endregion Properties

        #region Functional Block functions

        /// <summary>
        /// The component list starts empty; components are added through Add and grouped by their
        /// MainType.
        /// </summary>
        public ReportFunctionalBlock(FunctionalBlock theBlock)
        {
            FunctionalBlock = theBlock;
            ReportElectricalNetworkComponents = new ReportElementList<ReportElectricalNetworkComponent>();
        }

        public void Add(ReportElectricalNetworkComponent reportElectricalNetworkComponent)
        {
            ReportElectricalNetworkComponents.AddReportElement(reportElectricalNetworkComponent);
        }

        #endregion ReportBranch functions

        #region ISRPReportElement implementation

        public string MainType { get { return FunctionalBlock.BlockType.ToString(); } }

        /// <summary>
        /// Returns a copy, so callers may modify the result without touching the block's own
        /// grouping; an unknown type gives an empty result.
        /// </summary>
        public Dictionary<long, ISRPReportElement> GetSubReportElement(string subElementType)
        {
            var theSubReportElements = new Dictionary<long, ISRPReportElement>();
            foreach (var sub in ReportElectricalNetworkComponents.GetListForCount(subElementType))
                theSubReportElements.Add(sub.Key, sub.Value);
            return theSubReportElements;
        }

        #endregion ISRPReportElement implementation
    }
}
