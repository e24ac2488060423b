using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections
{
    /// <summary>
    /// Represent a collection of Solution.
    /// </summary>
    [Serializable]
    public class SolutionCollection : List<Solution>
    {
        /// <summary>
        /// Initializes a new instance of the SolutionCollection class that contains Solution from the specified collection.
        /// </summary>
        public SolutionCollection(IEnumerable<CapacitorSolution> collection)
        {
            // This constructor and the next two copy typed solutions one by one, because a
            // List<Solution> cannot be built directly from an IEnumerable of a subtype in this
            // framework. A null collection throws.
            foreach (CapacitorSolution item in collection)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Initializes a new instance of the SolutionCollection class that contains Solution from the specified collection.
        /// </summary>
        public SolutionCollection(IEnumerable<UpsSolution> collection)
        {
            foreach (UpsSolution item in collection)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Initializes a new instance of the SolutionCollection class that contains Solution from the specified collection.
        /// </summary>
        public SolutionCollection(IEnumerable<TransformerSolution> collection)
        {
            foreach (TransformerSolution item in collection)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Initializes a new instance of the SolutionCollection class that contains Solution from the specified collection.
        /// </summary>
        public SolutionCollection(IEnumerable<Solution> list) : base(list)
        {
        }

        /// <summary>
        /// Initializes a new empty instance of the SolutionCollection class.
        /// </summary>
        public SolutionCollection()
        {
        }

        /// <summary>
        /// Returns false for an empty collection. Duplicate ids are allowed in the list.
        /// </summary>
        public bool IsCollectionContainsSolution(Guid solutionId)
        {
            return this.Any(sol => sol.Id == solutionId);
        }

        /// <summary>
        /// Returns null when no solution has this id. When ids are duplicated, the first one in
        /// list order is returned.
        /// </summary>
        public Solution GetSolutionFromSolutionId(Guid solutionId)
        {
            return this.FirstOrDefault(pet => pet.Id == solutionId);
        }
    }
}
