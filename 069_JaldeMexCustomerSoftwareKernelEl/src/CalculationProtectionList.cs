using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation protection list model class.
    /// </summary>
    [Serializable]
    public class CalculationProtectionList : List<CalculationProtection>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CalculationProtectionList()
            : base()
        { }

        /// <summary>
        /// Add the given  Calculation protection if not exist.
        /// </summary>
        /// <param name="value">The given Calculation protection.</param>
        public void AddIfnotExist(CalculationProtection value)
        {
            // Duplicates are detected by Id rather than by reference, so a different instance with
            // the same Id is rejected. The scan is linear, so each add costs O(n).
            foreach (CalculationProtection calculationProtection in this)
            {
                if (calculationProtection.Id == value.Id)
                {
                    return;
                }
            }
            this.Add(value);
        }

        /// <summary>
        /// Add a given calculation protection list  if not exist.
        /// </summary>
        /// <param name="theCalculationProtectionList">the given calculation protection list.</param>
        public void AddRangeIfnotExist(CalculationProtectionList theCalculationProtectionList)
        {
            // Items repeated inside the incoming list are also added only once.
            foreach (CalculationProtection calculationProtection in theCalculationProtectionList)
            {
                AddIfnotExist(calculationProtection);
            }
        }

        /// <summary>
        /// Clone a given calculation protection list.
        /// </summary>
        /// <returns>return The cloned protection list</returns>
        public CalculationProtectionList Clone()
        {
            // This is a shallow copy: the new list holds the same CalculationProtection instances,
            // so changing an item changes it in both lists.
            CalculationProtectionList clonedCalculationProtectionList = new CalculationProtectionList();

            foreach (CalculationProtection calculationProtection in this)
            {
                clonedCalculationProtectionList.Add(calculationProtection);
            }
            return clonedCalculationProtectionList;
        }
    }
}
