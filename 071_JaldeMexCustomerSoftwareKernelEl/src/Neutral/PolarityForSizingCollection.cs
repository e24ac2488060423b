using System;
using System.Collections.ObjectModel;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Holds candidate pole arrangements read from the rule table, and splits them into main and
    /// alternative lists.
    /// </summary>
    public class PolarityForSizingCollection : Collection<PolarityForSizing>
    {
        /// <summary>
        /// Filters the by conditions.
        /// </summary>
        /// <param name="rules">The rules.</param>
        public void FilterByConditions(params RuleName[] rules)
        {
            // The flag is reset after each removal so one failing arrangement does not cause the
            // next one to be removed.
            bool toBeRemoved = false;

            // Loops over a copy so that removing items does not break the enumeration of the live
            // collection.
            foreach (var pole in this.ToList())
            {
                // An arrangement with no conditions is always kept.
                if (pole.NecessaryConditions != null &&
                    pole.NecessaryConditions.Count > 0)
                {
                    foreach (var conditionPole in pole.NecessaryConditions)
                    {
                        // Every condition must be among the given rules; a single missing one is
                        // enough to drop the arrangement. With no rules given, every arrangement
                        // that has conditions is removed.
                        if (!rules.Contains(conditionPole))
                        {
                            toBeRemoved = true;
                        }
                    }

                    if (toBeRemoved)
                    {
                        this.RemoveAt(this.Items.ToList().FindIndex(item => ReferenceEquals(item, pole)));
                        toBeRemoved = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PolarityForSizing"/> at the specified index.
        /// </summary>
        public new PolarityForSizing this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Gets the alternative list polarities.
        /// </summary>
        /// <value>The alternative list polarities.</value>
        public List<PolarityForSizing> AlternativeListPolarities
        {
            get
            {
                // Builds a new list on each read, so changes to it do not affect the collection.
                return (this.Where(pole => pole.IsAlternative).ToList());
            }
        }

        /// <summary>
        /// Gets the main list polarities.
        /// </summary>
        /// <value>The main list polarities.</value>
        public List<PolarityForSizing> MainListPolarities
        {
            get
            {
                return (this.Where(pole => !pole.IsAlternative).ToList());
            }
        }
    }
}
