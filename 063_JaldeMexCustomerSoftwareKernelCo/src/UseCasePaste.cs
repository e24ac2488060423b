using System;
using System.Linq;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using System.Runtime.InteropServices;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
	public class UseCasePaste : NetworkUseCase
	{
		public UseCasePaste(KernelController theParentController)
			: base(theParentController)
		{
		}

		public Dictionary<Guid, Guid> AssociatedFunctionalBlockIds
		{
			get { return ParentController.KernelClipboard.AssociatedFunctionalBlockIds; }
		}

		public Dictionary<Guid, Guid> AssociatedElectricalNetworkComponentIds
		{
			get { return ParentController.KernelClipboard.AssociatedElectricalNetworkComponentIds; }
		}


		/// <summary>
		/// Test all conditions for pasting the network
		/// </summary>
		/// <returns></returns>
		protected override bool CheckPreconditions(params object[] launchParameters)
		{
            return CheckPreconditions();
		}

        public bool CheckPreconditions()
        {
            bool attemptIsAccepted = true;
            var theController = ParentController;
           
            return attemptIsAccepted;
        }

		/// <summary>
		/// The treatment for pasting the network
		/// </summary>
		/// <returns></returns>
		protected override bool UseCaseTreatment(params object[] launchParameters)
		{
			return UseCaseTreatment();
		}

		protected virtual bool UseCaseTreatment()
		{
			// Increments the paste counter before copying, and the property transfer below is
			// given this counter.
			ParentController.KernelClipboard.CurrentPaste++;
			// copy block
			Dictionary<FunctionalBlockCopy, FunctionalBlock> listOfFunctionalBlockToHandle = new Dictionary<FunctionalBlockCopy, FunctionalBlock>();
			// Both id maps are cleared so that only blocks from this paste are resolved when
			// reconnecting.
			ParentController.KernelClipboard.AssociatedFunctionalBlockIds.Clear();
			ParentController.KernelClipboard.AssociatedElectricalNetworkComponentIds.Clear();
			
			var functionalBlockCopyCollection = ParentController.KernelClipboard.CopiedFunctionalBlockCopies;
			// paste what we want to paste
			if (ParentController.KernelClipboard.KernelClipboardState == KernelClipboardStates.Copying)
			{
				foreach (var functionalBlockCopy in functionalBlockCopyCollection)
				{
					// Functional Block
					var functionalBlockType = functionalBlockCopy.BlockType;

					// Copies whose type yields no block are skipped, so connections that refer to
					// them will not find an id in the map.
					FunctionalBlock functionalBlockTarget = KernelController.CreateFunctionnalBlock(functionalBlockType);

					if (functionalBlockTarget != null)
					{
						functionalBlockTarget.BlockType = functionalBlockType;

						// Records the copy-to-target id mapping that is later used to resolve
						// FromToConnectedBlocks.
						ParentController.
							KernelClipboard.KeepBlockAndComponentReferences(functionalBlockCopy,
																			functionalBlockTarget,
																			true);

						// avoid copying the name as the same Id
						functionalBlockTarget.Name.Value = functionalBlockTarget.Id.ToString();

						UseCaseElectricalNetworkAddFunctionalBlock useCase = ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock) as UseCaseElectricalNetworkAddFunctionalBlock;

						// Runs the full add treatment, so defaults are set before the copied
						// properties overwrite them.
						useCase.LaunchUseCase(functionalBlockTarget);

						// collection for associate the copied item and the target created one
						listOfFunctionalBlockToHandle.Add(functionalBlockCopy, functionalBlockTarget);
					}
				}

				// two pass for symetrical precise values
				foreach (var item in listOfFunctionalBlockToHandle)
				{
					// First pass with true, before connections exist; the second pass after
					// connecting, with false, covers values that depend on them.
					KernelFunctionalBlockStorage.ApplyPropertiesFromFirstBlockToSecondBlock(item.Key, item.Value, ParentController.KernelClipboard.CurrentPaste, true);
				}

				// connection
				UseCaseElectricalNetworkConnectComponents connectCompoentUseCase = ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents) as UseCaseElectricalNetworkConnectComponents;
				if (connectCompoentUseCase != null)
				{
					foreach (var fromToConnection in ParentController.KernelClipboard.FromToConnectedBlocks)
					{
						//if the target is a Ups input terminal no need to forward the ConnectionType so no need for pasting second time later
						TerminalConnectionInformation terminalConnectionInformation = IsUpsConnectionLogicFound(fromToConnection.FromComponentId, fromToConnection.ToComponentId);
						// Both ends are looked up through the id map; a missing key throws.
						// Unknown lets the connect use case choose the input terminal.
						connectCompoentUseCase.LaunchUseCase(ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[ParentController.KernelClipboard.AssociatedFunctionalBlockIds[fromToConnection.FromComponentId]], TerminalType.Output, ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[ParentController.KernelClipboard.AssociatedFunctionalBlockIds[fromToConnection.ToComponentId]], terminalConnectionInformation.IsConnectionFound ? terminalConnectionInformation.TerminalType : TerminalType.Unknown, false);
					}
				}

                foreach (var item in listOfFunctionalBlockToHandle)
                {
                    // two pass for symetrical precise values to handle mutualized upstream and downstream load results
                    KernelFunctionalBlockStorage.ApplyPropertiesFromFirstBlockToSecondBlock(item.Key, item.Value, ParentController.KernelClipboard.CurrentPaste, false);
                }

				// two path for handling the coupler linkage after connections
				foreach (var item in listOfFunctionalBlockToHandle)
				{
					FunctionalBlock target = item.Value;
					target.ComputeNonPastedProperties();
					// Reads the first inner component of the copy; a copy with no inner components
					// throws here.
					target.ComputeNonPastedProperties(item.Key.InnerElectricalNetworkComponentToCopy[0].PhaseConnection);
				}
			}
			return true;
		}

		/// <summary>
		/// A terminal type is reported only for a separated UPS that already has a terminal
		/// connected to a component of the from block.
		/// </summary>
		private TerminalConnectionInformation IsUpsConnectionLogicFound(Guid fromComponentId, Guid toCompoentIdGuid)
		{
			FunctionalBlock toFunctionalBlockTemp;

			// Any block that is not a UPS, or a UPS that is not separated, yields not found, so
			// the caller passes Unknown; so does a copied block deleted since.
			if (!ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.TryGetValue(toCompoentIdGuid, out toFunctionalBlockTemp) || !(toFunctionalBlockTemp is UpsBlock))
			{
				return new TerminalConnectionInformation{IsConnectionFound = false, TerminalType = TerminalType.Input};
			}

			var upsBlock = toFunctionalBlockTemp as UpsBlock;
			if (!upsBlock.InnerUps.ElectricalComponent.IsSeparated)
			{
				return new TerminalConnectionInformation{IsConnectionFound = false, TerminalType = TerminalType.Input};
			}

			// If it is the first link -> give the priority and forward the connectionType
			foreach (var terminal in upsBlock.AllTerminals.Where(terminal => terminal.Value.ConnectedConnection != null && terminal.Value.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.Id == fromComponentId))
			{
				return new TerminalConnectionInformation { IsConnectionFound = true, TerminalType = terminal.Value.Type };
			}

			return new TerminalConnectionInformation { IsConnectionFound = false, TerminalType = TerminalType.Input };
		}

		/// <summary>
		/// Pastes the clipboard content into the current electrical network.
		/// </summary>
		public bool Paste()
		{
			return base.LaunchUseCase();
		}
	}
	internal class TerminalConnectionInformation
	{
		public TerminalType TerminalType { get; set; }
		public bool IsConnectionFound { get; set; }
	}
}
