using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// A motor feeder: a switchgear item, an optional first LV wiring system, an optional motor
    /// command (variable speed drive) and a load. Only the block input terminal is exposed; the
    /// inner parts are chained by ConnectAll in the order switchgear, wiring system, motor command,
    /// load.
    /// </summary>
    [Serializable]
    public class MotorLoadBlock : LoadBlock, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear
    {
        /// <summary>
        /// Allows to keep Id between two different type of MotorCommand (BTS or no BTS)
        /// </summary>
        private static NetVariableSpeedDrive innerMotorCommandToReuse = null;

        /// <summary>
        /// Motor control unit
        /// </summary>
        private NetVariableSpeedDrive innerMotorCommand;
        /// <summary>
        /// Gets or sets the motor command item.
        /// </summary>
        /// <value>The motor command item.</value>
        public NetVariableSpeedDrive MotorCommand
        {
            get { return innerMotorCommand; }
            set { innerMotorCommand = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorLoadBlock"/> class.
        /// </summary>
        internal MotorLoadBlock(WiringSystemChoice wiringSystem)
            : base(wiringSystem) { }

        /// <summary>
        /// Creates the fct bloc type from composition type.
        /// </summary>
        /// <param name="switchgear">The switchgear.</param>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="motorCommand">The motor command.</param>
        /// <param name="load">The load.</param>
        /// <param name="functionalBlockType">Type of the fct bloc.</param>
        /// <returns></returns>
        public static MotorLoadBlock CreateMotorLoadBlock(SwitchgearChoice switchgear, WiringSystemChoice wiringSystem, MotorCommandChoice motorCommand, LoadChoice load, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            var block = new MotorLoadBlock(wiringSystem);
            block.ChangeLoadType(load);

            // Order matters: the load is set first, then switchgear, wiring system and motor
            // command. Each change rewires the block, and the RCD and motor protection flags below
            // read SwitchgearItem, so they must come after the switchgear is created.
            ChangeFirstSwitchgearType(block, block, switchgear);
            ChangeFirstWiringSystemType(block, block, wiringSystem);
            block.ChangeMotorCommandType(motorCommand);
            block.BlockType = functionalBlockType;

            InitializeRcdProtectionRelativeToLoad(block, load);
            InitializeMotorProtectionRelativeToLoad(block, load);
            InitializeInputMode(block);

            //Sets switchgear isApplicable to false if there is a motor command. If there is motorcommand, the calculation is made from this one
            var innerSwitchgearItemToModify = block.SwitchgearItem.ElectricalComponent as Switchgear;
            // This is done for every motor command choice, including None.
            innerSwitchgearItemToModify.ISizePhaseUser.IsApplicable = false;

            // To have the right sizingObject (withSwitchgear or not)
            block.UpdateChangeComponentIsapplicable();

            return block;
        }

        /// <summary>
        /// This marks which motor, switchgear and drive properties are computed and which are
        /// entered by the user. DeltaUMaxDem is the only one left as user data. The motor and
        /// switchgear casts are not null-checked, so the load must be an AsynchronousMotor and the
        /// switchgear a Switchgear.
        /// </summary>
        public static void InitializeInputMode(MotorLoadBlock loadBlock)
        {
            //input mode of motor
            var Motor = loadBlock.LoadItem.ElectricalComponent as AsynchronousMotor;
            Motor.StartupTypeOf.InputMode = InputMode.Calculation;
            Motor.ILRDividedByIr.InputMode = InputMode.Calculation;
            Motor.Pmr.InputMode = InputMode.Calculation;
            Motor.ILRSubDividedByILR.InputMode = InputMode.Calculation;
            Motor.ILR.InputMode = InputMode.Calculation;
            Motor.ILRSub.InputMode = InputMode.Calculation;
            Motor.DeltaUMaxDem.InputMode = InputMode.Data;
            Motor.CosPhiRated.InputMode = InputMode.Calculation;

            //input mode of switchgear
            var switchgear = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
            switchgear.HasContactor.InputMode = InputMode.Calculation;
            switchgear.ContactorImplementation.InputMode = InputMode.Calculation;
            switchgear.CoordinationTypeOf.InputMode = InputMode.Calculation;
            switchgear.HasUpstreamProtection.InputMode = InputMode.Calculation;
            switchgear.UpstreamProtectionImplementation.InputMode = InputMode.Calculation;
            switchgear.TripClass.InputMode = InputMode.Calculation;
            switchgear.IsReversing.InputMode = InputMode.Calculation;

            //input mode of MotorCommand if exists
            if (loadBlock.MotorCommand != null)
            {
                // If the motor command component is not a VariableSpeedDrive, VSD is null and the
                // next line throws.
                VariableSpeedDrive VSD = loadBlock.MotorCommand.ElectricalComponent;

                VSD.PermissibleTransient0vertorque.InputMode = InputMode.Calculation;
                VSD.IP.InputMode = InputMode.Calculation;
                VSD.Polarity.InputMode = InputMode.Calculation;
            }
        }

        /// <summary>
        /// This throws NullReferenceException when the load component is not an AsynchronousMotor.
        /// </summary>
        public ElectricalProperty GetPmrProperty()
        {
            var motor = this.LoadItem.ElectricalComponent as AsynchronousMotor;
            return motor.Pmr;
        }

        /// <summary>
        /// Fire protection is allowed for motor, lighting and other loads. Direct contact
        /// protection is allowed only for sockets. Nothing happens when there is no switchgear or
        /// its component is not a Switchgear.
        /// </summary>
        private static void InitializeRcdProtectionRelativeToLoad(LoadBlock loadBlock, LoadChoice load)
        {
            if (loadBlock.SwitchgearItem != null && loadBlock.SwitchgearItem.ElectricalComponent as Switchgear != null)
            {
                var innerSwitchgearItemToModify = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
                if (load == LoadChoice.Motor || load == LoadChoice.Lighting || load == LoadChoice.Other)
                {
                    innerSwitchgearItemToModify.CanHaveProtectionAgainstFire = true;
                }
                else
                {
                    innerSwitchgearItemToModify.CanHaveProtectionAgainstFire = false;
                }

                innerSwitchgearItemToModify.CanHaveDirectContactProtection = load == LoadChoice.Socket;
            }
        }

        /// <summary>
        /// Motor protection is allowed only when the load is a motor. The same no-switchgear guard
        /// applies as for the RCD flags.
        /// </summary>
        private static void InitializeMotorProtectionRelativeToLoad(LoadBlock loadBlock, LoadChoice load)
        {
            if (loadBlock.SwitchgearItem != null && loadBlock.SwitchgearItem.ElectricalComponent as Switchgear != null)
            {
                var innerSwitchgearItemToModify = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
                if (load == LoadChoice.Motor)
                {
                    innerSwitchgearItemToModify.CanHaveMotorProtection = true;
                }
                else
                {
                    innerSwitchgearItemToModify.CanHaveMotorProtection = false;
                }
            }
        }

        /// <summary>
        /// Creates the fct bloc type from composition type.
        /// </summary>
        /// <param name="switchgear">The switchgear.</param>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="load">The load.</param>
        /// <returns></returns>
        public static MotorLoadBlock CreateMotorLoadBlock(SwitchgearChoice switchgear, WiringSystemChoice wiringSystem, LoadChoice load)
        {
            // Shortcut: the block type is UnknownBlockType and there is no motor command.
            return CreateMotorLoadBlock(switchgear, wiringSystem, load, FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

        /// <summary>
        /// Creates the fct bloc type from composition type.
        /// </summary>
        /// <param name="switchgear">The switchgear.</param>
        /// <param name="wiringSystem">The wiring system.</param>
        /// <param name="load">The load.</param>
        /// <param name="functionalBlockType">Type of the fct bloc.</param>
        /// <returns></returns>
        public static MotorLoadBlock CreateMotorLoadBlock(SwitchgearChoice switchgear, WiringSystemChoice wiringSystem, LoadChoice load, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            return CreateMotorLoadBlock(switchgear, wiringSystem, MotorCommandChoice.None, load, functionalBlockType);
        }

        /// <summary>
        /// All terminals of FunctionalBlock
        /// </summary>
        /// <value>The terminals of FunctionalBlock</value>
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections.TerminalDictionary AllTerminals
        {
            // Only the block input is exposed. Inner terminals are deliberately absent, so outside
            // code cannot connect to the middle of the feeder. A new dictionary is built on each
            // call.
            get
            {
                return new JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections.TerminalDictionary
                    {
                        {Input.Id, Input}
                    };
            }
        }

        /// <summary>
        /// Tells the block's class
        /// </summary>
        /// <returns></returns>
        public override bool IsMotorBlock()
        {
            return true;
        }

        /// <summary>
        /// Change type of motor command unit
        /// </summary>
        /// <param name="choice">Motor command choice</param>
        public void ChangeMotorCommandType(MotorCommandChoice choice)
        {
            // All connections are dropped before the parts change and rebuilt by ConnectAll at the
            // end. Without this, terminals of the removed command would stay connected to the
            // switchgear, wiring system or load.
            DisconnectAll();

            if (MotorCommand != null)
                Remove(MotorCommand);

            // innerMotorCommandToReuse is static, so it is shared by every MotorLoadBlock in the
            // process. When it is set, it wins over the requested choice, even
            // MotorCommandChoice.None, and it is consumed once, here, by whichever block calls
            // this next.
            if (innerMotorCommandToReuse != null)
            {
                //Reuse Id, because the new component is considered as an evolution  of the previous one
                MotorCommand = innerMotorCommandToReuse;
                MotorCommand.OwnerFunctionalBlock = this;
                innerMotorCommandToReuse = null;
            }
            else
            {
                // Any choice other than Bts, VariableSpeedDrive or None leaves MotorCommand as the old instance that
                // was just removed, and it is added back below.
                switch (choice)
                {
                    case MotorCommandChoice.Bts:
                    case MotorCommandChoice.VariableSpeedDrive:
                        MotorCommand = new NetVariableSpeedDrive(ElectricalComponentFactory.Instance.CreateVariableSpeedDrive(), this, ElectricalNetworkComponentTypeEnumeration.NetVariableSpeedDrive);
                        break;
                    case MotorCommandChoice.None:
                        MotorCommand = null;
                        break;
                }
            }

            if (MotorCommand != null)
                Add(MotorCommand);

            ConnectAll();
        }

        /// <summary>
        /// This derives the load kind from the runtime type of LoadItem. Socket is tested before
        /// lighting, and lighting before motor. Any other non-null item is Other, and a missing
        /// item is None.
        /// </summary>
        private LoadChoice LoadChoice
        {
            get
            {
                if (LoadItem != null)
                {
                    if (LoadItem is NetSocket)
                    {
                        return LoadChoice.Socket;
                    }
                    if (LoadItem is NetLighting)
                    {
                        return LoadChoice.Lighting;
                    }
                    if (LoadItem is NetAsynchronousMotor)
                    {
                        return LoadChoice.Motor;
                    }

                    return LoadChoice.Other;
                }
                return LoadChoice.None;
            }
        }

        /// <summary>
        /// Do the connexion between different elements of functionnal block
        /// </summary>
        protected override void ConnectAll()
        {
            // Connect Switchgear item
            if (SwitchgearItem != null)
            {
                if (FirstLVWiringSystemItem != null)
                {
                    Connect(FirstLVWiringSystemItem.FirstTerminal, SwitchgearItem.SecondTerminal);
                }
                else if (MotorCommand != null)
                {
                    Connect(MotorCommand.FirstTerminal, SwitchgearItem.SecondTerminal);
                }
                else if (LoadItem != null)
                {
                    Connect(LoadItem.Input, SwitchgearItem.SecondTerminal);
                }
            }

            // Connect Wiring System item
            if (FirstLVWiringSystemItem != null)
            {
                if (MotorCommand != null)
                {
                    Connect(MotorCommand.FirstTerminal, FirstLVWiringSystemItem.SecondTerminal);
                }
                else if (LoadItem != null)
                {
                    Connect(LoadItem.Input, FirstLVWiringSystemItem.SecondTerminal);
                }
            }

            // Connect MotorCommand item
            if (MotorCommand != null && LoadItem != null)
            {
                Connect(LoadItem.Input, MotorCommand.SecondTerminal);
            }
        }

        /// <summary>
        /// Change inputTerminal property of FunctionalBlock
        /// </summary>
        protected override void ChangeInputTerminal()
        {
            // The input is the first part that exists, in feeder order. This must match the chain
            // in ConnectAll. If there is no switchgear, drive or wiring system, LoadItem must not
            // be null.
            if (SwitchgearItem != null)
            {
                Input = SwitchgearItem.FirstTerminal;
            }
            else if (FirstLVWiringSystemItem != null)
            {
                Input = FirstLVWiringSystemItem.FirstTerminal;
            }
            else if (MotorCommand != null)
            {
                Input = MotorCommand.FirstTerminal;
            }
            else
            {
                // This dereferences LoadItem without a check.
                Input = LoadItem.Input;
            }
        }

        /// <summary>
        /// Give the same FunctionalBlock with a new electricalNetworkComponent type, if the component switching is possible (else throw an exception)
        /// </summary>
        /// <param name="oldElectricalNetworkComponent">the old electrical network component</param>
        /// <param name="newComponentType">The new component type</param>
        /// <returns>A FunctionalBlock</returns>
        public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
        {
            if (oldElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("oldElectricalNetworkComponent");
            }

            // If the block does not allow switching, nothing is changed and the same instance is
            // returned without an exception.
            ElectricalNetworkComponentTypeEnumeration oldComponentType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;
            if (CanComponentBeSwitched())
            {
                bool canComponentBeSwitched = false;
                // Change Wiring System
                if (InnerWiringSystem != null && oldElectricalNetworkComponent.Id == InnerWiringSystem.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                    {
                        ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Bts);
                        canComponentBeSwitched = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                    {
                        ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
                        canComponentBeSwitched = true;
                    }
                }

                // Change Switchgear
                if (!canComponentBeSwitched && InnerSwitchgearItem != null && oldElectricalNetworkComponent.Id == InnerSwitchgearItem.Id)
                {
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                    {
                        ChangeFirstSwitchgearType(this, this, SwitchgearChoice.FuseCombinationUnit);
                        canComponentBeSwitched = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ChangeFirstSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
                        canComponentBeSwitched = true;
                    }
                }

                // Change MotorCommand
                if (!canComponentBeSwitched)
                {
                    // A motor command switch is keyed on the old component being the motor itself,
                    // not the drive. Asking for None removes the drive.
                    if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetVariableSpeedDrive)
                    {
                        ChangeMotorCommandType(MotorCommandChoice.Bts);
                        canComponentBeSwitched = true;
                    }
                    else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor && newComponentType == ElectricalNetworkComponentTypeEnumeration.None)
                    {
                        ChangeMotorCommandType(MotorCommandChoice.None);
                        canComponentBeSwitched = true;
                    }
                }

                // Unable to switch components
                if (!canComponentBeSwitched)
                {
                    // This is reached for any pair not listed above, for example a cable to a
                    // cable, or a component that is not in this block.
                    throw new NotSupportedException();
                }

                // The block type and the protection flags are recomputed after the swap, because
                // the switchgear object may have been replaced and its flags would otherwise be
                // lost.
                BlockType = GetConvertedBlockTypeComponent(oldComponentType, newComponentType, 1);
                InitializeRcdProtectionRelativeToLoad(this, LoadChoice);
                InitializeMotorProtectionRelativeToLoad(this, LoadChoice);
                ((Switchgear)SwitchgearItem.ElectricalComponent).ISizePhaseUser.IsApplicable = false;
            }

            return this;
        }

        protected override void UpdateAfterComponentAddOrRemove()
        {
            // Changed input terminal
            ChangeInputTerminal();
            base.UpdateAfterComponentAddOrRemove();
        }

        /// <summary>
        /// Computes the non pasted properties.
        /// </summary>
        public override void ComputeNonPastedProperties()
        {
            // A missing LoadItem throws here. A non-motor load is skipped silently.
            var motor = this.LoadItem.ElectricalComponent as AsynchronousMotor;
            if (motor != null)
            {
                // Ir400V is refreshed from the database, presumably because it is not carried over
                // by paste.
                motor.Ir400V = motor.EvaluateIrFromDb();
            }

        }

        /// <summary>
        /// Creates the wishes from functional block.
        /// </summary>
        /// <param name="motorLoadBlock">The motor load block.</param>
        public static MotorStarterSizingWishes CreateWishesFromFunctionalBlock(MotorLoadBlock motorLoadBlock)
        {
            // This returns null when the switchgear component is not a Switchgear or the load
            // component is not an AsynchronousMotor. Callers must handle null.
            if (motorLoadBlock == null)
            {
                throw new ArgumentNullException("motorLoadBlock");
            }

            var electricalSwitchgear = motorLoadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
            var electricalAsynchronousMotor = motorLoadBlock.LoadItem.ElectricalComponent as AsynchronousMotor;

            MotorStarterSizingWishes motorStarterSizingWishes = null;
            if (electricalSwitchgear != null && electricalAsynchronousMotor != null)
            {
                motorStarterSizingWishes = new MotorStarterSizingWishes();
                if (electricalAsynchronousMotor.Vr != null)
                {
                    motorStarterSizingWishes.Vr = electricalAsynchronousMotor.Vr.Value;
                }

                // Values of zero or below count as unset and fall back to the feeder default Vr.
                if (electricalAsynchronousMotor.MotorStarterWizardLaunchVr > 0)
                {
                    motorStarterSizingWishes.MotorStarterWizardLaunchVr = electricalAsynchronousMotor.MotorStarterWizardLaunchVr;
                }
                else
                {
                    motorStarterSizingWishes.MotorStarterWizardLaunchVr = LVNetworkFeeder.GetDefaultVr;
                }

                if (electricalAsynchronousMotor.Ir != null)
                {
                    motorStarterSizingWishes.Ir = electricalAsynchronousMotor.Ir.Value;
                    motorStarterSizingWishes.IsLockedIr = electricalAsynchronousMotor.Ir.IsLocked;
                }

                if (electricalAsynchronousMotor.Pmr != null)
                {
                    motorStarterSizingWishes.Pmr = electricalAsynchronousMotor.Pmr.Value;
                }

                if (electricalAsynchronousMotor.PmrForMotorSizing != null)
                {
                    motorStarterSizingWishes.PmrForMotorSizing = electricalAsynchronousMotor.PmrForMotorSizing.Value;
                }

                if (electricalAsynchronousMotor.StartupTypeOf != null)
                {
                    // Enum.Parse throws ArgumentException if the stored text is not a
                    // MotorBlockStartUpTypeOf name. The same applies to the other Enum.Parse calls
                    // below.
                    motorStarterSizingWishes.StartupTypeOf = (MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), electricalAsynchronousMotor.StartupTypeOf.Value);
                }

                if (electricalAsynchronousMotor.ApplicationType != null)
                {
                    // StartupTypeOf is dereferenced here without its own null check. The
                    // application type is copied only for a VSD startup type.
                    if (electricalAsynchronousMotor.StartupTypeOf.Value.ToString() == MotorBlockStartUpTypeOf.VariableSpeedDrive.ToString())
                    {
                        motorStarterSizingWishes.VSDApplicationType = electricalAsynchronousMotor.ApplicationType;
                    }
                }

                if (electricalSwitchgear.HasContactor != null)
                {
                    motorStarterSizingWishes.HasContactor = electricalSwitchgear.HasContactor.Value;
                }

                if (electricalSwitchgear.ContactorImplementation != null)
                {
                    // Without a contactor implementation property, the wish defaults to
                    // NotMounted, and not to the enum's default value.
                    motorStarterSizingWishes.ContactorImplementation = (ContactorImplementation)Enum.Parse(typeof(ContactorImplementation), electricalSwitchgear.ContactorImplementation.Value);
                }
                else
                {
                    motorStarterSizingWishes.ContactorImplementation = ContactorImplementation.NotMounted;
                }

                if (electricalSwitchgear.IsReversing != null)
                {
                    motorStarterSizingWishes.IsReversing = electricalSwitchgear.IsReversing.Value;
                }

                if (electricalSwitchgear.CoordinationTypeOf != null)
                {
                    motorStarterSizingWishes.CoordinationTypeOf = electricalSwitchgear.CoordinationTypeOf.Value;
                }
                else
                {
                    motorStarterSizingWishes.CoordinationTypeOf = null;
                }

                if (electricalSwitchgear.HasUpstreamProtection != null)
                {
                    motorStarterSizingWishes.HasUpstreamProtection = electricalSwitchgear.HasUpstreamProtection.Value;
                }

                if (electricalSwitchgear.UpstreamProtectionImplementation != null)
                {
                    motorStarterSizingWishes.UpstreamProtectionImplementation = (UpstreamProtectionImplementationEnumeration)Enum.Parse(typeof(UpstreamProtectionImplementationEnumeration), electricalSwitchgear.UpstreamProtectionImplementation.Value);
                }
                else
                {
                    motorStarterSizingWishes.UpstreamProtectionImplementation = UpstreamProtectionImplementationEnumeration.NotMounted;
                }

                if (electricalSwitchgear.TripClass != null)
                {
                    motorStarterSizingWishes.TripClass = (ElectricalDataApi.Curve.ThermalRelayStartClass)Enum.Parse(typeof(ElectricalDataApi.Curve.ThermalRelayStartClass), electricalSwitchgear.TripClass.Value);
                }
                else
                {
                    motorStarterSizingWishes.TripClass = ElectricalDataApi.Curve.ThermalRelayStartClass.NotApplicable;
                }

                // NaN counts as unset, so the wish keeps its own default and the lock flag is not
                // copied.
                if (electricalAsynchronousMotor.CosPhiRated != null && !double.IsNaN(electricalAsynchronousMotor.CosPhiRated.Value))
                {
                    motorStarterSizingWishes.CosPhiRated = electricalAsynchronousMotor.CosPhiRated.Value;
                    motorStarterSizingWishes.IsLockedCosPhi = electricalAsynchronousMotor.CosPhiRated.IsLocked;
                }

                if (electricalAsynchronousMotor.ILRDividedByIr != null && !double.IsNaN(electricalAsynchronousMotor.ILRDividedByIr.Value))
                {
                    motorStarterSizingWishes.ILRDividedByIr = electricalAsynchronousMotor.ILRDividedByIr.Value;
                    motorStarterSizingWishes.IsLockedIlrByIr = electricalAsynchronousMotor.ILRDividedByIr.IsLocked;
                }

                if (electricalAsynchronousMotor.ILRSubDividedByILR != null)
                {
                    // The source ratio is ILRSub/ILR, but it is stored in a field named
                    // ILRSubDividedByIr. No NaN check is made here, unlike the two ratios above.
                    motorStarterSizingWishes.ILRSubDividedByIr = electricalAsynchronousMotor.ILRSubDividedByILR.Value;
                }

                if (motorLoadBlock.MotorCommand != null && motorLoadBlock.MotorCommand.ElectricalComponent != null)
                {
                    var electricalVariableSpeedDrive = motorLoadBlock.MotorCommand.ElectricalComponent;
                    if (electricalVariableSpeedDrive != null)
                    {
                        if (electricalVariableSpeedDrive.PermissibleTransient0vertorque != null)
                        {
                            motorStarterSizingWishes.PermissibleTransient0vertorque = (VariableSpeedDrivePermissibleTransient0vertorque)Enum.Parse(typeof(VariableSpeedDrivePermissibleTransient0vertorque), electricalVariableSpeedDrive.PermissibleTransient0vertorque.Value);
                        }

                        if (electricalVariableSpeedDrive.Polarity != null)
                        {
                            motorStarterSizingWishes.VSDPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), electricalVariableSpeedDrive.Polarity.Value);
                        }

                        if (electricalVariableSpeedDrive.IP != null)
                        {
                            motorStarterSizingWishes.IP = electricalVariableSpeedDrive.IP.Value;
                        }
                    }
                }


                // Any switchgear that is not a CircuitBreaker is reported as a fuse, under the
                // names the catalogue reader gives (Cb, Fuse).
                if (electricalSwitchgear is CircuitBreaker)
                {
                    motorStarterSizingWishes.ProtectionType = SwitchgearChoice.Cb;
                }
                else
                {
                    motorStarterSizingWishes.ProtectionType = SwitchgearChoice.Fuse;
                }
            }

            return motorStarterSizingWishes;
        }

        public void ResetMotorPmr()
        {
            // A non-motor load is skipped. A missing LoadItem throws.
            var electricalMotor = this.LoadItem.ElectricalComponent as AsynchronousMotor;
            if (electricalMotor != null)
            {
                // Update Pmr from DB
                electricalMotor.UpdatePmrFromDb();
            }
        }

    }
}
