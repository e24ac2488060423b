namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    #region Using Directives

    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using System.Windows.Threading;

    #endregion

    /// <summary>
    /// Use case copy of the electric network topology.
    /// </summary>
    public class UseCaseCopy : NetworkUseCase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UseCaseCopy class.
        /// </summary>
        /// <param name="theParentController"> Parent Kernel controller.</param>
        public UseCaseCopy(KernelController theParentController)
            : base(theParentController)
        {
            // Copying only fills the clipboard and leaves the network unchanged, so a successful
            // copy must not invalidate it.
            InvalidateNetworkIfUseCaseSuccess = false;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Verifies if there is a valid selection of FunctionalBlocBlocks for copy
        /// </summary>
        /// <param name="launchParameters">List of <see cref="ElectricalTopology.FunctionalBlock"/> to be copied, given in parameter of 
        /// NetworkUseCase.LaunchUseCase</param>
        /// <returns>True if a selection is valid. False if not valid</returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // Only the first launch parameter is read; it must be a Collection of FunctionalBlock
            // or the cast throws.
            return this.CheckPreconditions((Collection<FunctionalBlock>)launchParameters[0]);
        }

        /// <summary>
        /// Verifies if there is a valid selection of FunctionalBlocBlocks for copy
        /// </summary>
        /// <param name="functionalBlocks">List of FunctionalBlock to be copied</param>
        /// <returns>True if a selection is valid, false if not valid</returns>
        public bool CheckPreconditions(Collection<FunctionalBlock> functionalBlocks)
        {
            // Starts valid; each failed check below clears it and nothing sets it back.
            bool isValid = true;

            //check if a FunctionalBlock is selected
            if (functionalBlocks == null || functionalBlocks.Count < 1)
            {
                isValid = false;
                // CurrentDispatcher belongs to the calling thread, so the cursor reset runs on
                // whichever thread launched the copy.
                Dispatcher kernelDispatcher = Dispatcher.CurrentDispatcher;
                if (kernelDispatcher != null)
                {
                    //set the mouse cursor back to default
                    kernelDispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate() { Mouse.OverrideCursor = null; }));
                    //Fire UI notification : missed selection for copy
                    this.SendUseCaseMessage("SRPController.UseCaseCopy.Information.SelectAtLeastOneCircuit", MessageBehavior.Log);
                }

            }
            else
            {
                //check if there is a selected circuit with mutualized sources
                foreach (FunctionalBlock funcBlock in functionalBlocks)
                {
                    if (funcBlock is SourceBlock)
                    {
                        // A source whose manager synchronizes more than one block is shared with
                        // other circuits, and one such source makes the whole selection invalid.
                        if (((SourceBlock)funcBlock).ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                        {
                            //Fire UI notification : MutualizedSources Cannot be copied
                            this.SendUseCaseMessage("SRPController.UseCaseCopy.Warning.MutualizedSourcesCantBeCopied", MessageBehavior.Log);
                            isValid = false;
                            // One warning is enough; later blocks are not checked once a shared
                            // source is found.
                            break;
                        }
                    }
                }
                // The coupler warning is only sent when the selection is still valid, so a refused
                // copy never also reports dropped couplers.
                if (isValid)
                {
                    //check if there is a selected coupler
                    foreach (FunctionalBlock funcBlock in functionalBlocks)
                    {
                        // A coupler only triggers a warning and does not invalidate the selection;
                        // it is filtered out later in the treatment.
                        if (funcBlock is CouplerBlock)
                        {
                            //Fire UI notification : Coupler will not be copied
                            this.SendUseCaseMessage("SRPController.UseCaseCopy.Warning.CouplerWillBeNotCopied", MessageBehavior.Log);
                            // The warning is sent once, however many couplers are selected.
                            break;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Copies the selected functional blocks to the clipboard
        /// </summary>
        /// <param name="launchParameters">List of <see cref="ElectricalTopology.FunctionalBlock"/> to be copied, given in parameter of 
        /// NetworkUseCase.LaunchUseCase</param>        
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return this.UseCaseTreatment((Collection<FunctionalBlock>)launchParameters[0]);
        }

        /// <summary>
        /// Copies the functional blocks, except couplers, to the clipboard
        /// </summary>
        /// <param name="functionalBlocks">List of functional blocks to copy</param>
        /// <returns>Always true</returns>
        protected virtual bool UseCaseTreatment(Collection<FunctionalBlock> functionalBlocks)
        {
            //Avoid CouplerBlock to be copied
            Collection<FunctionalBlock> blocksToCopy = new Collection<FunctionalBlock>();
            // Order of the selection is kept; if every block is a coupler, an empty collection is
            // still passed to the clipboard.
            foreach (FunctionalBlock funcBlock in functionalBlocks)
            {
                if ((funcBlock is CouplerBlock) == false)
                {
                    blocksToCopy.Add(funcBlock);
                }
            }
            //Copy the electric network
            this.ParentController.KernelClipboard.KeepBlocks(blocksToCopy, KernelClipboardStates.Copying);
            // The result of KeepBlocks is not checked, so the treatment never reports failure.
            return true;

        }        

        /// <summary>
        /// Launches the Copy function.
        /// </summary>
        /// <param name="functionalBlocks">Collection of functionalBlocks to work on.</param>
        /// <returns>
        /// <para>True if the use case is processed correctly.</para>
        /// <para>Or False if there was an error in the use case or if the user cancel the current use case.</para>
        /// </returns>
        public bool Copy(Collection<FunctionalBlock> functionalBlocks)
        {
            return this.LaunchUseCase(functionalBlocks);
        }

        #endregion
    }
}
