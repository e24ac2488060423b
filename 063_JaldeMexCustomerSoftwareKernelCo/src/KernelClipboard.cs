namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
	using System;
	using System.Collections.ObjectModel;

	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

	
	/// <summary>
	///		Clipboard to store current network items keep on clipboard.
	/// </summary>
	/// <remarks>
	/// 	All function block functions have parameter functionalBlockToCopy , this parameter is a collection to store all the block 
	///     you want to keep on the clipboard. This parameter can't be null,else an exception will throw,because we don't want to 
	///     define the semantics of an empty clipboard.
	/// </remarks>
	internal class KernelClipboard : KernelFunctionalBlockStorage
	{
		/// <summary>
		/// Current paste counter.
		/// </summary>
		private int currentPaste;

        /// <summary>
        /// This variable indicate the NetworkBlock whether be coped or cut.
        /// </summary>
        private KernelClipboardStates kernelClipboardState;

		/// <summary>
		///	Clear all copied elements. Must be call when data cleared from model.
		/// </summary>
		/// <remarks>
		///  This function must be called 
		///  when data have been erased from model,otherwise probably cause exception.
		/// </remarks>
		internal override void Clear()
		{
			// Connections are cleared together with the copies, so no stored link can point at a
			// block that is no longer kept.
			this.FromToConnectedBlocks.Clear();
			this.CopiedFunctionalBlockCopies.Clear();
			// Clearing restarts the paste counter at zero.
			currentPaste = 0;			
		}
		
		/// <summary>
		///	Keep copy of element in clipboard to paste them later.
		/// </summary>
		/// <remarks>
		/// This function set the functional block to the clipboard . The parameter <paramref name="functionalBlockToCopy"/> is 
		/// a collection of the functional block you want to copy,these items will be higher booked to the clipboard.This function 
		/// will clear the clipboard before process.
		/// </remarks>
		internal virtual void KeepBlocks(Collection<FunctionalBlock> functionalBlockToCopy, KernelClipboardStates theKernelClipboardState)
		{
			// Keeping new blocks first clears the clipboard, so the previous content and paste
			// count are dropped.
			this.Clear();
            
            this.kernelClipboardState = theKernelClipboardState;

			// The list must not be null. Blocks are stored before their connections are scanned.
			this.KeepBlocks(functionalBlockToCopy);

			//Store connections now

			//Parse blocks
			foreach (FunctionalBlock theFb in functionalBlockToCopy)
			{
				//Parse Terminals
				foreach (Terminal theTerminal in theFb.AllTerminals.Values)
				{
					//Find connection
					if (theTerminal.Type == TerminalType.Input ||
						theTerminal.Type == TerminalType.InputWithOutput ||
						theTerminal.Type == TerminalType.Unknown ||
						theTerminal.Type == TerminalType.DirectUpsInput)
					{
						//Search connection for output connection
						if (theTerminal.ConnectedConnection != null)
						{
							Terminal theCnxterminal = theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal);

							// theCnxterminal.OwnerFunctionalBlock != null with factories connected to cables since parents are connected together.
							//                                         in fact source node is higher but cable child connection opposite terminal
							//                                         is factory but factory is not in selection.
							if (functionalBlockToCopy.Contains(theCnxterminal.OwnerFunctionalBlock))
							{
								// The link is stored by block Id in the direction opposite block
								// to current block, so it can be rebuilt between pasted copies.
								this.FromToConnectedBlocks.Add(new FromToConnection(theCnxterminal.OwnerFunctionalBlock.Id, theFb.Id));
							}
						}
					}
				}
			}

		}
        /// <summary>
        /// Used to tracking the cliboard state.
        /// </summary>
        public KernelClipboardStates KernelClipboardState
        {
            get
            {
                return this.kernelClipboardState;
            }
        }

		#region Current paste link to button

		/// <summary>
		/// Used for macro : start on 1 then increment for each paste
		/// </summary>
		public int CurrentPaste
		{
			get
			{
				return currentPaste;
			}
			set
			{
				currentPaste = value; 
			}
		}

		#endregion


	}
}
