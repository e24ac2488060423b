using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The RCD asked for on a protection (circuit breaker, switch or fuse combination unit): it is
    /// sized after its owner, from the owner's RCD requests and chosen device, and made selective
    /// with the first RCD upstream of it.
    /// </summary>
    public class CalculationRcd : CalculationComponent
    {
        /// <summary>
        /// Sensitivity (mA) taken when no other is asked for, as for the circuit breaker's own
        /// normative information.
        /// </summary>
        private const double DefaultSensitivity = 30;

        public CalculationRcd(ElectricalNetworkComponent myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
            this.ProtectedConnections = new List<ExploitationCalculationConnexion>();
        }

        /// <summary>
        /// The calculation component of the protection that carries this RCD.
        /// </summary>
        public CalculationComponent OwnerCalculationComponent { get; set; }

        /// <summary>
        /// The first RCD upstream, or null.
        /// </summary>
        public CalculationRcd UpstreamCalculationRcd { get; set; }

        /// <summary>
        /// The connexions (one per operating mode) that this RCD protects.
        /// </summary>
        public List<ExploitationCalculationConnexion> ProtectedConnections { get; private set; }

        /// <summary>
        /// The design component that shows the RCD result.
        /// </summary>
        public IHasRcdResult RcdDisplayedResultOwner
        {
            get { return this.DesignElectricalNetworkComponent as IHasRcdResult; }
        }

        public new RcdSizingController SizingController
        {
            get { return base.SizingController as RcdSizingController; }
            set { base.SizingController = value; }
        }

        public new RcdSizingWishes SizingWishes
        {
            get { return base.SizingWishes as RcdSizingWishes; }
            set { base.SizingWishes = value; }
        }

        /// <summary>
        /// Builds the wishes from the owner's RCD requests and its chosen device; false, with a
        /// message, when the owner asks for no RCD or has no device yet.
        /// </summary>
        public bool CreateSizingWishes()
        {
            ElectricalNetworkComponent owner = this.DesignElectricalNetworkComponent;
            IRcdOwner rcdOwner = owner.ElectricalComponent as IRcdOwner;
            if (rcdOwner == null || !rcdOwner.RcdRequested)
            {
                return false;
            }
            Solution protectionSolution = this.OwnerCalculationComponent != null && this.OwnerCalculationComponent.ComponentSizingResult != null
                ? this.OwnerCalculationComponent.ComponentSizingResult.CurrentSolution
                : owner.CurrentSolution;
            if (protectionSolution == null)
            {
                AddSizingMessageWithComponentName("Sizing.RCD.Error.NoProtectionSolution");
                return false;
            }

            RcdSizingWishes wishes = new RcdSizingWishes();
            wishes.HasDirectContactProtection = rcdOwner.RcdHasContactProtection;
            wishes.HasProtectionAgainstFire = rcdOwner.RcdHasFireProtection;
            // No class asked for (Any) is the repository's unfiltered A2.
            wishes.RequestedClass = rcdOwner.DesiredRcdClass == RcdClass.Any ? RcdClass.A2 : rcdOwner.DesiredRcdClass;
            wishes.RequestedImplementation = rcdOwner.DesiredRcdImplementation;
            wishes.Voltage = owner.ElectricalComponent.Vr.Value;
            wishes.Sea = owner.ElectricalComponent.ReadSeaAsEnum();
            wishes.DefaultCurrent = DefaultSensitivity;
            wishes.ISize = owner.CurrentMaxDemand;
            wishes.FromFunctionnalBlock = GetRcdFunctionnalBlock(owner.OwnerFunctionalBlock);

            CircuitBreakerSolution circuitBreakerSolution = protectionSolution as CircuitBreakerSolution;
            SwitchSolution switchSolution = protectionSolution as SwitchSolution;
            if (circuitBreakerSolution != null)
            {
                wishes.Location = RcdLocation.DownStreamCircuitBreaker;
                wishes.CBBreakerId = circuitBreakerSolution.BddBreakerId;
                wishes.CBTripUnitId = circuitBreakerSolution.BddTripUnitId;
            }
            else if (switchSolution != null)
            {
                wishes.Location = RcdLocation.DownStreamSwitch;
                wishes.SwitchId = switchSolution.SwitchDatabaseId;
                wishes.ProtectionInterruptedPoles = switchSolution.InterruptedPoles;
            }
            else
            {
                // A fuse takes a separate RCD: 066 gives it MultiFunctionsTesysU, which the repository does not read.
                wishes.Location = RcdLocation.Fuse;
                wishes.RequestedImplementation = RcdImplementation.Separated;
            }
            SwitchgearSolution switchgearSolution = protectionSolution as SwitchgearSolution;
            if (switchgearSolution != null && switchgearSolution.IProtectRating != null)
            {
                wishes.ProtectionRating = switchgearSolution.IProtectRating.Value;
            }
            this.SizingWishes = wishes;
            return true;
        }

        protected override void FindSolutionList()
        {
            if (SolutionRequired && !IsFixedSizing && SizingWishes != null)
            {
                RcdSizingController controller = new RcdSizingController();
                controller.SizingTracking = this.SizingTracking;
                this.SizingController = controller;
                controller.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value, this.DesignElectricalNetworkComponent.Name.Value, false);
                // Without an upstream RCD, 067 sets the settings of a top RCD.
                if (controller.ComponentSizingResult.CurrentSolution != null)
                {
                    controller.ApplySelectivity(this.UpstreamSizingResult);
                }
            }
        }

        /// <summary>
        /// Checks the fixed RCD against the wishes: the checks that fail are reported on it.
        /// </summary>
        public override bool CheckFixedSolution()
        {
            RcdSizingResult fixedResult = this.ComponentSizingResult as RcdSizingResult;
            if (fixedResult == null || fixedResult.CurrentSolution == null || SizingWishes == null)
            {
                return true;
            }
            RcdSizingController controller = new RcdSizingController();
            bool result = controller.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.Name.Value, fixedResult.CurrentSolution);
            foreach (KeyValuePair<string, INotifyingParameter[]> message in controller.FixedSolutionCheckMessageIds)
            {
                AddSizingMessage(message.Key, message.Value);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sets the fixed RCD selective with the upstream RCD, keeping the fixed device.
        /// </summary>
        public void ApplySelectivityOnFixedSolution()
        {
            RcdSizingResult fixedResult = this.ComponentSizingResult as RcdSizingResult;
            ComponentSizingResult upstreamResult = this.UpstreamSizingResult;
            if (fixedResult == null || fixedResult.CurrentSolution == null || upstreamResult == null || SizingWishes == null)
            {
                return;
            }
            new RcdSizingController().ApplySelectivity(this.SizingWishes, fixedResult, upstreamResult);
        }

        /// <summary>
        /// Sends the sizing messages of this RCD to the notifier.
        /// </summary>
        public void NotifyAllSizingMessages()
        {
            if (this.ComponentSizingResult == null)
            {
                return;
            }
            foreach (SizingMessage message in this.ComponentSizingResult.SizingMessageCollection)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.Show, message);
            }
        }

        /// <summary>
        /// The RCD result of the upstream RCD, read from its design component.
        /// </summary>
        private ComponentSizingResult UpstreamSizingResult
        {
            get
            {
                if (this.UpstreamCalculationRcd == null || this.UpstreamCalculationRcd.RcdDisplayedResultOwner == null)
                {
                    return null;
                }
                RcdSizingResult result = this.UpstreamCalculationRcd.RcdDisplayedResultOwner.RcdSizingResult;
                return result != null && result.CurrentSolution != null ? result : null;
            }
        }

        /// <summary>
        /// The kind of block an RCD stands in, as the RCD tables name it: a source, a lighting or
        /// socket circuit, another final circuit, or any other block.
        /// </summary>
        internal static RcdFunctionnalBlock GetRcdFunctionnalBlock(FunctionalBlock block)
        {
            if (block == null)
            {
                return RcdFunctionnalBlock.Other;
            }
            if (block.IsSourceBlock())
            {
                return RcdFunctionnalBlock.BloSourceRef;
            }
            string blockType = block.BlockType.ToString();
            if (blockType.Contains("Lighting"))
            {
                return RcdFunctionnalBlock.BloEclairages;
            }
            if (blockType.Contains("Socket"))
            {
                return RcdFunctionnalBlock.BloPrises;
            }
            if (blockType.Contains("Load") || blockType.Contains("Motor"))
            {
                return RcdFunctionnalBlock.BloTerminal;
            }
            return RcdFunctionnalBlock.Other;
        }
    }
}
