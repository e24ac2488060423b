using System;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// small class bean to ask for mutualization for eg when a Ups block input terminal has an active connexion and a second
    /// connexion is requested
    /// </summary>
    public class AskUserForMutualization : UserQuestionAction
    {
        public ISynchronizedFunctionalBlockManager SynchronizedFunctionalBlockManager { get; set; }
        public ISynchronizedFunctionalBlockManager SynchronizedFunctionalBlockManagerToMergeWith { get; set; }

        public ISynchronizedFunctionalBlock SynchronizedFunctionalBlock { get; set; }

        /// <summary>
        /// No merge target: the second manager is passed as null, so
        /// SynchronizedFunctionalBlockManagerToMergeWith stays null for single-manager questions.
        /// </summary>
        public AskUserForMutualization(ISynchronizedFunctionalBlockManager synchronizedFunctionalBlockManager, ISynchronizedFunctionalBlock synchronizedFunctionalBlock, Guid identifier) : this(synchronizedFunctionalBlockManager, null, synchronizedFunctionalBlock, identifier)
        {
        }

        /// <summary>
        /// The identifier is handed to the base question action; the two managers are stored
        /// separately, so callers must not swap their order.
        /// </summary>
        public AskUserForMutualization(ISynchronizedFunctionalBlockManager synchronizedFunctionalBlockManager, ISynchronizedFunctionalBlockManager SynchronizedFunctionalBlockManagerToMergeWith, ISynchronizedFunctionalBlock synchronizedFunctionalBlock, Guid identifier) : base(identifier)
        {
            // The parameter name matches the property name, so "this." is required here or the
            // assignment would target the parameter itself.
            this.SynchronizedFunctionalBlockManagerToMergeWith = SynchronizedFunctionalBlockManagerToMergeWith;
            this.SynchronizedFunctionalBlockManager = synchronizedFunctionalBlockManager;
            this.SynchronizedFunctionalBlock = synchronizedFunctionalBlock;
        }
    }
}
