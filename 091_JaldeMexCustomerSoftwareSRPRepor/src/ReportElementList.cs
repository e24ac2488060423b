using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// Keeps elements grouped by MainType, each group keyed 0, 1, 2... in insertion order, plus a
    /// per-type cursor used while walking a report.
    /// </summary>
    public class ReportElementList<TSRPReportElement> where TSRPReportElement : ISRPReportElement
    {

        #region Private Members
        readonly Dictionary<string, Dictionary<long, TSRPReportElement>> reportElementsByType;
        readonly Dictionary<string, long> currentReportElementsIndex;
        #endregion

        #region Constructors

        public ReportElementList()
        {
            reportElementsByType = new Dictionary<string, Dictionary<long, TSRPReportElement>>();
            currentReportElementsIndex = new Dictionary<string, long>();
        }
        #endregion Constructors

        #region Methods
        public TSRPReportElement CurrentElement(string theType)
        {
            // theType may list several types separated by '%'; the first one whose cursor points
            // at an existing element wins.
            string[] splitType = theType.Split('%');
            foreach (string type in splitType)
            {
                var currentIndex = CurrentIndex(type);
                if (reportElementsByType.ContainsKey(type) && currentIndex > long.MinValue &&
                    reportElementsByType[type].ContainsKey(currentIndex))
                    return reportElementsByType[type][currentIndex];
                // An empty type is a shortcut that only succeeds when the list holds exactly one
                // type with exactly one element.
                if (string.IsNullOrEmpty(type) && reportElementsByType.Count == 1)
                {
                    var firstLevel = reportElementsByType.First().Value;
                    if (firstLevel.Count == 1)
                        return firstLevel.First().Value;
                }
            }
            return default(TSRPReportElement);
        }

        /// <summary>
        /// Adds the given report element to the consolidated list of its type
        /// </summary>
        /// <param name="reportElement"></param>
        public void AddReportElement(TSRPReportElement reportElement)
        {
            var type = reportElement.MainType;
            if (!currentReportElementsIndex.ContainsKey(type))
            {
                // A new type's cursor starts at -1, meaning "before the first element";
                // IncrementIndex must be called before CurrentElement returns it.
                currentReportElementsIndex.Add(type, -1);
            }
            if (!reportElementsByType.ContainsKey(type))
            {
                reportElementsByType.Add(type, new Dictionary<long, TSRPReportElement>());
            }
            // Keys equal the count before insertion, so they stay contiguous from 0 as long as
            // nothing is removed.
            reportElementsByType[type].Add(reportElementsByType[type].Count, reportElement);
        }

        /// <summary>
        /// Gets the index of the report element using its type. 
        /// </summary>
        /// <param name="type"></param>
        /// <returns>Index if type is found, long.MinValue otherwise.</returns>
        public long CurrentIndex(string type)
        {
            if (currentReportElementsIndex.ContainsKey(type))
            {
                return currentReportElementsIndex[type];
            }
            return long.MinValue;
        }

        /// <summary>
        /// Increments the index associated with the given type (if existing).
        /// </summary>
        /// <param name="theType">The type.</param>
        public void IncrementIndex(string theType)
        {
            var splitType = theType.Split('%');
            foreach (string type in splitType)
            {
                if (currentReportElementsIndex.ContainsKey(type))
                {
                    // Advances the cursor and wraps back to 0 after the last element; e.g. with 3
                    // elements the cursor runs -1, 0, 1, 2, 0.
                    if (reportElementsByType[type].Count > currentReportElementsIndex[type] + 1)
                    {
                        currentReportElementsIndex[type]++;
                    }
                    else
                    {
                        currentReportElementsIndex[type] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the index of the type (set to -1).
        /// </summary>
        /// <param name="type">The type.</param>
        public void ResetIndex(string type)
        {
            if (currentReportElementsIndex.ContainsKey(type))
            {
                // Back to -1, so CurrentElement returns nothing for this type until the next
                // increment.
                currentReportElementsIndex[type] = -1;
            }
        }

        /// <summary>
        /// Returns the live inner dictionary for a known type, not a copy; an unknown type gives a
        /// new empty one.
        /// </summary>
        public Dictionary<long, TSRPReportElement> GetListForCount(string type)
        {
            if (reportElementsByType.ContainsKey(type))
                return reportElementsByType[type];
            return new Dictionary<long, TSRPReportElement>();
        }

        /// <summary>
        /// Flattens sub-elements of every element of every type and renumbers them 0, 1, 2... in
        /// enumeration order, dropping their original keys.
        /// </summary>
        public Dictionary<long, ISRPReportElement> GetSubListForCount(string subType)
        {
            var theSubReportElements = new Dictionary<long, ISRPReportElement>();
            foreach (var theReportElement in reportElementsByType.Values)
                foreach (var reportElement in theReportElement.Values)
                    foreach (var sub in reportElement.GetSubReportElement(subType))
                        theSubReportElements.Add(theSubReportElements.Count, sub.Value);
            return theSubReportElements;
        }
        #endregion Methods
    }
}
