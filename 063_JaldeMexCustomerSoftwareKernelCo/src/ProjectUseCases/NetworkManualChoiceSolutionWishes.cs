namespace JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;

    /// <summary>
    /// Wishes of the manual choices made on the network components.
    /// </summary>
    [Serializable]
    public class NetworkManualChoiceSolutionWishes
    {
        private Dictionary<Guid, SolutionWishes> manualChoiceSolutionWishesDictionaryProperty = new Dictionary<Guid, SolutionWishes>();
        private Dictionary<Guid, RcdSolutionWishes> rcdManualChoiceSolutionWishesDictionaryProperty = new Dictionary<Guid, RcdSolutionWishes>();
        private Dictionary<Guid, MethodOfInstallationWishes> cableMethodOfInstallationDisctionaryProperty = new Dictionary<Guid, MethodOfInstallationWishes>();

        /// <summary>
        /// Gets or sets the cable method of installation wishes by component id.
        /// </summary>
        public Dictionary<Guid, MethodOfInstallationWishes> CableMethodOfInstallationDisctionaryProperty
        {
            // A deserialized or externally set null is replaced by an empty dictionary, so callers
            // may add without checking for null.
            get
            {
                if (this.cableMethodOfInstallationDisctionaryProperty == null)
                {
                    this.cableMethodOfInstallationDisctionaryProperty = new Dictionary<Guid, MethodOfInstallationWishes>();
                }
                return this.cableMethodOfInstallationDisctionaryProperty;
            }
            set
            {
                this.cableMethodOfInstallationDisctionaryProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the manual choice solution wishes by component id.
        /// </summary>
        public Dictionary<Guid, SolutionWishes> ManualChoiceSolutionWishesDictionaryProperty
        {
            get
            {
                if (this.manualChoiceSolutionWishesDictionaryProperty == null)
                {
                    this.manualChoiceSolutionWishesDictionaryProperty = new Dictionary<Guid, SolutionWishes>();
                }
                return this.manualChoiceSolutionWishesDictionaryProperty;
            }
            set
            {
                this.manualChoiceSolutionWishesDictionaryProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the RCD manual choice solution wishes by component id.
        /// </summary>
        public Dictionary<Guid, RcdSolutionWishes> RcdManualChoiceSolutionWishesDictionaryProperty
        {
            get
            {
                if (this.rcdManualChoiceSolutionWishesDictionaryProperty == null)
                {
                    this.rcdManualChoiceSolutionWishesDictionaryProperty = new Dictionary<Guid, RcdSolutionWishes>();
                }
                return this.rcdManualChoiceSolutionWishesDictionaryProperty;
            }
            set
            {
                this.rcdManualChoiceSolutionWishesDictionaryProperty = value;
            }
        }
    }
}
