namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Base class for cable sizing controller.
    /// </summary>
    public abstract class CableSizingController : SizingController
    {
        /// <summary>
        /// Field for _currentCableSolutionItem.
        /// </summary>
        private CableSolution _currentCableSolutionItem;

        /// <summary>
        /// Field for _cableResultCollection.
        /// </summary>
        private List<CableSolution> _cableResultCollection;

        /// <summary>
        /// Field for _cableSizingWishesItem.
        /// </summary>
        private CableSizingWishes _cableSizingWishesItem;

        /// <summary>
        /// Field for _nbCableCurrent.
        /// </summary>
        private int _nbCableCurrent;

        /// <summary>
        /// Field for _nbSolutionMax.
        /// </summary>
        private readonly int _nbSolutionMax = 3;

        /// <summary>
        /// Field for _nbCableMax.
        /// </summary>
        private int _nbCableMax = 10;

        /// <summary>
        /// Field for _nbCableParallelMax.
        /// </summary>
        private int _nbCableParallelMax = 20;

        /// <summary>
        /// Field for _cableSolutionWishes.
        /// </summary>
        private CableSolutionWishes _cableSolutionWishes;

        /// <summary>
        /// Method to CheckFixedCableMethodOfInstallation.
        /// </summary>
        /// <param name="NbCableCurrent">NbCableCurrent value.</param>
        /// <param name="sizingMessageList">SizingMessage list.</param>
        /// <returns>Return true or false.</returns>
        protected abstract bool CheckFixedCableMethodOfInstallation(int NbCableCurrent, List<SizingMessage> sizingMessageList);

        /// <summary>
        /// Method to SizeOneSolution.
        /// </summary>
        /// <param name="sizingMessageList">SizingMessage list.</param>
        /// <returns>Return true or false.</returns>
        protected abstract bool SizeOneSolution(List<SizingMessage> sizingMessageList);

        /// <summary>
        /// Method to SizeFixedOneSolution.
        /// </summary>
        /// <param name="sizingMessagesList">SizingMessage list.</param>
        /// <returns>Return true or false.</returns>
        protected abstract bool SizeFixedOneSolution(List<SizingMessage> sizingMessagesList);

        /// <summary>
        /// Method to GetMinMaxSections.
        /// </summary>
        protected abstract void GetMinMaxSections();

        /// <summary>
        /// Method to LoadPeMaximumSection.
        /// </summary>
        /// <returns>Return PE maximum section value.</returns>
        protected abstract double LoadPeMaximumSection();

        /// <summary>
        /// Update all iz for fixed solution.
        /// </summary>
        /// <param name="fixedSolution">The fixed solution</param>
        public abstract void UpdateAllIzForFixedSolution(CableSolution fixedSolution);

        /// <summary>
        /// Initializes a new instance of the <see cref="CableSizingController"/> class.
        /// </summary>
        protected CableSizingController()
        {
            // The factory values replace the field initialisers of 10 and 3; the initialisers only
            // hold if these calls are skipped by a derived constructor path, which they are not
            // here.
            this._nbCableMax = ElectricalResourcesFactory.Instance.RetrieveCableTouchingCircuitsMaxNumber();
            // Caps how many solutions LoopForSolution collects before ContinueOneMoreCableSizing
            // stops the search.
            this._nbSolutionMax = ElectricalResourcesFactory.Instance.RetrieveCableSolutionMaxNumber();
        }

        /// <summary>
        /// Gets or sets Component sizing result.
        /// </summary>
        public CableSizingResult ComponentSizingResult
        {
            get
            {
                return base.ComponentSizingResult as CableSizingResult;
            }

            set
            {
                base.ComponentSizingResult = value;
            }
        }

        /// <summary>
        /// Gets Cable result collection.
        /// </summary>
        public List<CableSolution> CableResultCollection
        {
            get
            {
                return this._cableResultCollection;
            }
        }

        /// <summary>
        /// Gets the number of parallel cable for the active conductor.
        /// </summary>
        protected int NumberOfParallelCableForActiveConductor
        {
            get
            {
                return this._nbCableCurrent;
            }
        }

        /// <summary>
        /// Gets or sets PE correction factor.
        /// </summary>
        public double PECorrectionFactor { get; set; }

        /// <summary>
        /// Gets number of solution max.
        /// </summary>
        protected int NumberSolutionMax
        {
            get { return this._nbSolutionMax; }
        }

        /// <summary>
        /// Gets or sets number of cable touching circuit max.
        /// </summary>
        protected int NumberTouchingCircuitsMax
        {
            get { return this._nbCableMax; }
            set { this._nbCableMax = value; }
        }

        /// <summary>
        /// Gets or sets number of cable max.
        /// </summary>
        protected int NumberCableMax
        {
            get { return this._nbCableParallelMax; }
            set { this._nbCableParallelMax = value; }
        }

        /// <summary>
        /// Gets cable sizing wishes item.
        /// </summary>
        protected CableSizingWishes CableSizingWishes
        {
            get { return this._cableSizingWishesItem; }
        }

        /// <summary>
        /// Gets peMaxCSA value.
        /// </summary>
        public double peMaxCSAValue { get; protected set; }

        /// <summary>
        /// Gets current cable solution item.
        /// </summary>
        protected CableSolution CurrentCableSolution
        {
            get { return this._currentCableSolutionItem; }
        }

        /// <summary>
        /// Gets active conductor.
        /// </summary>
        protected CableActiveConductor ActiveConductor
        {
            get { return this._cableSizingWishesItem.SizingConductor; }
        }

        /// <summary>
        /// Gets or sets cable solution wishes.
        /// </summary>
        protected CableSolutionWishes CableSolutionWishes
        {
            get { return this._cableSolutionWishes; }
            set { this._cableSolutionWishes = value; }
        }

        /// <summary>
        /// Sizing verification and specific initialization.
        /// </summary>
        /// <param name="cableSizingWishes">cable sizing wishes</param>
        protected virtual void InitializeSizing(CableSizingWishes cableSizingWishes)
        {
            // Order matters: the result list and wishes must be set before VerifyInputData reads
            // CableSizingWishes, and GetNumberOfParallelCables sets the starting count that
            // LoopForSolution then increments.
            Logger.Indent();
            this._cableResultCollection = new List<CableSolution>();
            this._cableSizingWishesItem = cableSizingWishes;
            this.VerifyInputData();
            this.GetMinMaxSections();
            // Starts the count at one cable plus the additional touching circuits of the
            // installation method, never below one.
            this.GetNumberOfParallelCables();
            Logger.Unindent();
        }

        /// <summary>
        /// Checks whether the specified wishes are valid, in which case the SizingResult is set.
        /// </summary>
        /// <param name="wishes">wishes of the sizing (a deep clone of the real input data)</param>
        /// <param name="theSizedComponentId">id of the sized component for which this class is the handler. To be included in error messages.</param>
        /// <param name="theSizedFunctionalBlockName">Name of the functional block containing the SizedComponent.</param>
        /// <param name="theSizedComponentName">Name of the component which is the target of this sizing in the model containing it.</param>
        /// <param name="isFixedSizing">Is the sizing a fixed sizing ?</param>
        /// <returns>true if the input data can be processed, otherwise: false</returns>
        public override bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            // The cast throws InvalidCastException if the caller passes wishes of another type.
            var cableWishes = (CableSizingWishes)wishes;
            var sizeIsSuccessful = this.SizeAllSolution(cableWishes);

            // Only a successful sizing has a CurrentSolution, so the voltage drop warning cannot
            // be sent on failure.
            if (sizeIsSuccessful)
            {
                this.SendVoltageDropWarningMessage(theSizedComponentId, theSizedComponentName);
            }
            else if (this.CableSolutionWishes == null)
            {
                // A null CableSolutionWishes gives no detail to report, so only the generic
                // no-offer message is added.
                var msg = new SizingMessage(theSizedComponentId, Guid.Empty, "Sizing.Error.Cable.NoOfferFoundForParameter", InternationalIecDictionaryAccessor.Instance, ElectricalPropertyBuilder.Build(theSizedComponentName));
                this.AddMessage(msg);
            }
            else if (!this.ComponentSizingResult.FixedCableSolutionNotValidForCurrentInstallationMethod)
            {
                // Skipped when the fixed solution was rejected for the installation method, since
                // CheckFixedCableMethodOfInstallation already filled in the messages for that
                // case.
                SizingMessage msg;

                // Cable CSAs being greater than the maximum available CSA in the DB:
                if (!CheckOfferMinSection(this.CableSolutionWishes))
                {
                    // The requested minimum sections have no matching cable in the database, which
                    // is reported before any cable count reason.
                    msg = new SizingMessage(theSizedComponentId, Guid.Empty, "Sizing.Error.Cable.NoOfferFoundForParameter", InternationalIecDictionaryAccessor.Instance, ElectricalPropertyBuilder.Build(theSizedComponentName));
                    this.AddMessage(msg);
                }

                // Number of cables greater than the maximum cable number found in the DB
                // => cannot size in parallel 
                // => error if setting this way
                else if (cableWishes.ErrorIfMoreThanMaxNumberOfCable &&
                    this.NumberOfParallelCableForActiveConductor - this.CableSizingWishes.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value > this.NumberCableMax)
                {
                    // The touching circuits are subtracted so that only the real parallel cables
                    // are compared with NumberCableMax. For example with 13 counted cables and 2
                    // touching circuits, 11 exceeds a maximum of 10.
                    msg = new SizingMessage(theSizedComponentId, Guid.Empty, "Sizing.Error.Cable.NoCableFoundParallelCable", InternationalIecDictionaryAccessor.Instance, ElectricalPropertyBuilder.Build(theSizedComponentName), ElectricalPropertyBuilder.Build(this.NumberCableMax));
                    this.AddMessage(msg);
                }

                // Number of wires in touch greater than maximum cable number found in the DB
                // => cannot size if more than 1 wire can touch in parallel
                else if (this.NumberOfParallelCableForActiveConductor + 1 > this.NumberTouchingCircuitsMax)
                {
                    // Adding one more cable would exceed the count supported for this installation
                    // method, so the method number, reference method and description are quoted in
                    // the message.
                    msg = new SizingMessage(
                                            theSizedComponentId,
                                            Guid.Empty,
                                            "Sizing.Error.Cable.NoCableFoundTouchingCircuit",
                                            InternationalIecDictionaryAccessor.Instance,
                                            ElectricalPropertyBuilder.Build(theSizedComponentName),
                                            ElectricalPropertyBuilder.Build(this.NumberTouchingCircuitsMax),
                                            ElectricalPropertyBuilder.Build(
                                                cableWishes.CableToSize.MethodOfInstallation.InstallationMethodNumber.DisplayedValue + "/" +
                                                cableWishes.CableToSize.MethodOfInstallation.ReferenceMethod.DisplayedValue + " " +
                                                cableWishes.CableToSize.MethodOfInstallation.Description.DisplayedValue));
                    this.AddMessage(msg);
                }
            }

            // When the setting does not make this an error, the same excess only produces a
            // warning, and it is added whether or not sizing succeeded.
            if (!cableWishes.ErrorIfMoreThanMaxNumberOfCable && this.NumberOfParallelCableForActiveConductor - this.CableSizingWishes.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value > this.NumberCableMax)
            {
                this.AddMessage(new SizingMessage(theSizedComponentId, Guid.Empty, "Sizing.Warning.Cable.MoreThanMaxParallelCable", InternationalIecDictionaryAccessor.Instance, ElectricalPropertyBuilder.Build(theSizedComponentName), ElectricalPropertyBuilder.Build(this.NumberCableMax)));
            }

            return sizeIsSuccessful;
        }

        /// <summary>
        /// Checks whether the min section requested is valid.
        /// </summary>
        /// <param name="theCableSolutionWishes">The cable solution wishes.</param>
        /// <returns>A boolean indicating either if the min section requested is valid or not.</returns>
        public static bool CheckOfferMinSection(CableSolutionWishes theCableSolutionWishes)
        {
            // A missing wish set counts as an invalid request, which Size then reports as no offer
            // found.
            if (theCableSolutionWishes == null)
            {
                return false;
            }

            var result = true;

            if (theCableSolutionWishes != null)
            {
                // Each requested section above zero is replaced in place by a tiny positive value,
                // so the database query keeps the other criteria but accepts any section. The
                // caller's object is therefore changed by this check.
                var errorMinSectionRequested = false;
                if (theCableSolutionWishes.NeutralCsa > 0)
                {
                    theCableSolutionWishes.NeutralCsa = 0.00000000001;
                    errorMinSectionRequested = true;
                }

                if (theCableSolutionWishes.PeCsa > 0)
                {
                    theCableSolutionWishes.PeCsa = 0.00000000001;
                    errorMinSectionRequested = true;
                }

                if (theCableSolutionWishes.PenCsa > 0)
                {
                    theCableSolutionWishes.PenCsa = 0.00000000001;
                    errorMinSectionRequested = true;
                }

                if (theCableSolutionWishes.PhaseCsa > 0)
                {
                    theCableSolutionWishes.PhaseCsa = 0.00000000001;
                    errorMinSectionRequested = true;
                }

                // The database is queried only when at least one section was requested; with no
                // requested section the request is treated as valid.
                if (errorMinSectionRequested && CableRuntimeDatabase.GetCables(theCableSolutionWishes).Count == 0)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Send voltage drop warning message
        /// </summary>
        /// <param name="theSizedComponentId">Sized component ID</param>
        /// <param name="theSizedComponentName">The sized component name</param>
        private void SendVoltageDropWarningMessage(Guid theSizedComponentId, string theSizedComponentName)
        {
            // Requires CurrentSolution to be set, which StoreResult only does when at least one
            // solution was found.
            var componentResult = this.ComponentSizingResult.CurrentSolution.ActiveConductorResult;
            if (!componentResult.IsIncreasedForVoltageDrop)
            {
                return;
            }

            var voltageDropMessage = componentResult.VoltageDropInfo.GetMessage(theSizedComponentId, theSizedComponentName, InternationalIecDictionaryAccessor.Instance);
            this.AddMessage(voltageDropMessage);
        }

        /// <summary>
        /// Get Cable sizing for all solution.
        /// </summary>
        /// <returns>Return true or false.</returns>
        public bool SizeAllSolution(CableSizingWishes cableSizingWishes)
        {
            Logger.Indent();
            var sizingMessageList = new List<SizingMessage>();
            // InitializeSizing can throw ArgumentOutOfRangeException from VerifyInputData before
            // any sizing is attempted.
            this.InitializeSizing(cableSizingWishes);
            if (!cableSizingWishes.IsFixed)
            {
                this.LoopForSolution(sizingMessageList);
            }
            else
            {
                this.SizedFixedSolution(sizingMessageList);
            }

            // Stores the first solution, if any, as the current one before the messages are
            // forwarded.
            this.StoreResult();
            // In the looping case the list only holds the messages of the last attempt, because
            // LoopForSolution clears it on each pass.
            if (sizingMessageList.Count > 0)
            {
                this.AddMessage(sizingMessageList);
            }

            Logger.Unindent();
            // Success means at least one solution was stored, not that every attempt succeeded.
            return this._cableResultCollection.Count > 0;
        }

        /// <summary>
        /// Sized fixed solution.
        /// </summary>
        /// <param name="sizingMessageList">Sizing message list.</param>
        private void SizedFixedSolution(List<SizingMessage> sizingMessageList)
        {
            // The fixed solution's conductor count plus any touching circuits gives the total
            // count checked against the installation method.
            this._nbCableCurrent = this.CableSizingWishes.FixedSolution.ActiveConductorResult.NumberOfConductor;
            if (this.CableSizingWishes.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.IsApplicable)
            {
                this._nbCableCurrent += this.CableSizingWishes.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;
            }

            if (!this.CheckFixedCableMethodOfInstallation(this._nbCableCurrent, sizingMessageList))
            {
                this.ComponentSizingResult.FixedCableSolutionNotValidForCurrentInstallationMethod = true;
                return;
            }

            // Set to one more than the current count so that Size does not report a touching
            // circuit error for the fixed count.
            this._nbCableMax = this._nbCableCurrent + 1;
            this._currentCableSolutionItem = CableSolutionFactory.Instance.CreateSolution();
            if (this.SizeFixedOneSolution(sizingMessageList))
            {
                this.CableResultCollection.Add(this._currentCableSolutionItem);
            }

            // Runs even when sizing failed, so the created solution always gets its phase count.
            this.UpdatePhaseCount();
        }

        /// <summary>
        /// Loop for solution.
        /// </summary>
        /// <param name="sizingMessageList">Sizing message list.</param>
        private void LoopForSolution(List<SizingMessage> sizingMessageList)
        {
            Logger.Indent();
            // Each pass tries one more parallel cable, until the count passes
            // NumberTouchingCircuitsMax or NumberSolutionMax solutions are found.
            while (this.ContinueOneMoreCableSizing())
            {
                // Messages from earlier attempts are dropped so only those of the latest attempt
                // are kept.
                sizingMessageList.Clear();
                this._currentCableSolutionItem = CableSolutionFactory.Instance.CreateSolution();
                if (this.SizeOneSolution(sizingMessageList))
                {
                    this.CableResultCollection.Add(this._currentCableSolutionItem);
                }

                this.UpdatePhaseCount();
                this._nbCableCurrent++;
            }

            // Steps back from the count that ended the loop to the last count actually tried,
            // which Size then compares with the limits.
            this._nbCableCurrent--;
            Logger.Unindent();
        }

        /// <summary>
        /// Update phase count.
        /// </summary>
        private void UpdatePhaseCount()
        {
            // Counts the phase bits 2, 4 and 8 of the conductor flags; for example a value of 14
            // gives three phases and 6 gives two.
            var NbPhaseCurrent = 0;
            if ((this.CableSizingWishes.CableToSize.Conductors.Value & 2) > 0)
            {
                NbPhaseCurrent += 1;
            }

            if ((this.CableSizingWishes.CableToSize.Conductors.Value & 4) > 0)
            {
                NbPhaseCurrent += 1;
            }

            if ((this.CableSizingWishes.CableToSize.Conductors.Value & 8) > 0)
            {
                NbPhaseCurrent += 1;
            }

            this._currentCableSolutionItem.PhaseCount = NbPhaseCurrent;
        }

        /// <summary>
        /// Verify input data.
        /// </summary>
        private void VerifyInputData()
        {
            // NaN is checked first because a NaN comparison with zero below would be false and let
            // it pass.
            if (double.IsNaN(this.CableSizingWishes.ISizePhase))
            {
                throw new ArgumentOutOfRangeException("iSize null from calculation", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.ISizePhase.ToString(CultureInfo.CurrentUICulture)));
            }

            if (this.CableSizingWishes.ISizePhase <= 0)
            {
                throw new ArgumentOutOfRangeException("iSize = 0 from calculation", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.LowerCable", this.CableSizingWishes.ISizePhase.ToString(CultureInfo.CurrentUICulture)));
            }

            if (this.CableSizingWishes.CableToSize == null)
            {
                throw new ArgumentOutOfRangeException(ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", "CableSizingWishes.CableToSize"));
            }

            if (this.CableSizingWishes.CableToSize.LiveConductorType.Value == null)
            {
                throw new ArgumentOutOfRangeException("LiveConductorType", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.LiveConductorType.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.PEConductorType.Value == null )
            {
                throw new ArgumentOutOfRangeException("PEConductorType", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.PEConductorType.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.Insulation.Value == null)
            {
                throw new ArgumentOutOfRangeException("Insulation", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.Insulation.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.PhaseConductorCore.Value == null)
            {
                throw new ArgumentOutOfRangeException("PhaseConductorCore", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.PhaseConductorCore.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.NeutralConductorCore.Value == null)
            {
                throw new ArgumentOutOfRangeException("NeutralConductorCore", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.NeutralConductorCore.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.PEConductorCore.Value == null)
            {
                throw new ArgumentOutOfRangeException("PEConductorCore", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.PEConductorCore.DisplayedValue));
            }

            if (double.IsNaN(this.CableSizingWishes.CableToSize.CsaMaxRequested.Value))
            {
                throw new ArgumentOutOfRangeException("CsaMaxRequested", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.CsaMaxRequested.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.NeutralPhaseCsaRequested.Value == null)
            {
                throw new ArgumentOutOfRangeException("NeutralPhaseCsaRequested", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.NeutralPhaseCsaRequested.DisplayedValue));
            }

            if (this.CableSizingWishes.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value == null)
            {
                throw new ArgumentOutOfRangeException("InstallationMethod", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.MethodOfInstallation.InstallationMethodNumber.Value));
            }

            if (double.IsNaN(this.CableSizingWishes.CableToSize.AmbientTemperatureAir.Value))
            {
                throw new ArgumentOutOfRangeException("AmbientTemperatureAir", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.AmbientTemperatureAir.DisplayedValue));
            }

            // A protection time of exactly zero is treated as unavailable; other values are not
            // range checked.
            if (this.CableSizingWishes.CableToSize.ProtectionHTTime.Value == 0)
            {
                throw new ArgumentOutOfRangeException("ProtectionHTTime", ElectricalEquipmentSizingExceptionResources.GetString("Sizing.Cable.Exception.UnavailableValue", this.CableSizingWishes.CableToSize.ProtectionHTTime.DisplayedValue));
            }
        }

        /// <summary>
        /// Gets the number of parallel cables.
        /// </summary>
        protected void GetNumberOfParallelCables()
        {
            this._nbCableCurrent = 1;
            this._nbCableCurrent += this.CableSizingWishes.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;
            // A negative touching circuit value could bring the count to zero or below, so at
            // least one cable is always tried.
            if (this._nbCableCurrent <= 0)
            {
                this._nbCableCurrent = 1;
            }
        }

        /// <summary>
        /// Store result.
        /// </summary>
        private void StoreResult()
        {
            if (this.CableResultCollection.Count > 0)
            {
                // The first solution found, with the fewest parallel cables in the looping case,
                // becomes the current solution and is written back to the cable component.
                this.ComponentSizingResult.CurrentSolution = this.CableResultCollection[0];
                this.CableResultCollection[0].UpdateComponentWithSolution(this._cableSizingWishesItem.CableToSize);
                // Each parallel count tried wrote its own drop on the cable: the chosen solution's is written last.
                var wishes = this._cableSizingWishesItem;
                if (!wishes.IsFixed)
                {
                    double current = wishes.MaxCurrentDemand != 0 ? wishes.MaxCurrentDemand : (wishes.SizingConductor == CableActiveConductor.Phase ? wishes.ISizePhase : wishes.ISizeNeutral);
                    new VoltageDropCheckerForSizing(wishes, this.CableResultCollection[0].ActiveConductorResult).CheckVoltageDrop(current);
                }
            }
        }

        /// <summary>
        /// Continue one more cable sizing.
        /// </summary>
        /// <returns>Return true or false.</returns>
        protected virtual bool ContinueOneMoreCableSizing()
        {  
            var oneMoreCableSizing = true;
            // Stops when the current count exceeds the touching circuit maximum or enough
            // solutions were collected; the count limit is inclusive, so the maximum itself is
            // still tried.
            if (this.NumberOfParallelCableForActiveConductor > this.NumberTouchingCircuitsMax || this.CableResultCollection.Count >= this.NumberSolutionMax)
            {
                oneMoreCableSizing = false;
            }

            return oneMoreCableSizing;
        }
    }
}
