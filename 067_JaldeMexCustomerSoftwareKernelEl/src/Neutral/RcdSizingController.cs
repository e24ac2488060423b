namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using ElectricalSolutionRuntimeData;
    using Notifying;

    public class RcdSizingController : SizingController
    {
        private readonly RcdSolutionRepository rcdRepository;
        private RcdSolution bestUpStreamSolution;
        private RcdSizingWishes sizingWishes;

        private string _theSizedComponentName;

        private Dictionary<string, INotifyingParameter[]> _fixedSolutionCheckMessageIds;

        public RcdSizingController()
        {
            this.ComponentSizingResult = new RcdSizingResult();
            this.rcdRepository = RcdSolutionRepository.Instance;
            this._fixedSolutionCheckMessageIds = new Dictionary<string, INotifyingParameter[]>();
        }

        public new RcdSizingResult ComponentSizingResult
        {
            get
            {
                return (RcdSizingResult)base.ComponentSizingResult;
            }

            private set
            {
                base.ComponentSizingResult = value;
            }
        }

        public Dictionary<string, INotifyingParameter[]> FixedSolutionCheckMessageIds
        {
            get
            {
                return this._fixedSolutionCheckMessageIds;
            }
        }

        /// <summary>
        /// The fixed-sizing flag and functional block name are ignored, and sizing runs without a
        /// given solution.
        /// </summary>
        public override bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            this._theSizedComponentName = theSizedComponentName;
            this.SizedComponentId = theSizedComponentId;
            return this.Size((RcdSizingWishes)wishes, null);
        }

        public bool Size(RcdSizingWishes rcdSizingWishes, Guid theSizedComponentId, string theSizedComponentName, RcdSolution rcdSolution)
        {
            this._theSizedComponentName = theSizedComponentName;
            this.SizedComponentId = theSizedComponentId;
            return this.Size(rcdSizingWishes, rcdSolution);
        }

        public bool Size(RcdSizingWishes wishes, RcdSolution rcdSolution)
        {
            this.sizingWishes = wishes;
            // Candidates are limited to those matching the wished implementation, location,
            // breaker, trip unit, switch, rating and interrupted poles.
            List<RcdSolution> rcDs = this.rcdRepository.GetAllRCDWihtImplementation(
                wishes.RequestedImplementation,
                wishes.Location,
                wishes.CBBreakerId,
                wishes.CBTripUnitId,
                wishes.SwitchId,
                wishes.ProtectionRating,
                wishes.ProtectionInterruptedPoles);

            // A given solution narrows a separate-RCD search to that one device. Its failures go
            // to FixedSolutionCheckMessageIds and not to the sizing messages.
            if (rcdSolution != null && wishes.RequestedImplementation == RcdImplementation.SeparateRcd)
            {
                rcDs = rcDs.Where(sol => sol.BddId == rcdSolution.BddId).ToList();
                if (rcDs.Count == 0)
                {
                    // Each message id can be added once per controller instance. Dictionary.Add
                    // throws if the same id is already present.
                    this._fixedSolutionCheckMessageIds.Add(
                        "CRTL.CheckRcdSolution.Error.NoRCDForImplementationAndLocaltion",
                        new INotifyingParameter[]
                        {
                            ElectricalPropertyBuilder.Build(this._theSizedComponentName),
                            ElectricalPropertyBuilder.Build(wishes.RequestedImplementation),
                            ElectricalPropertyBuilder.Build(wishes.Location)
                        });
                    return false;
                }
            }

            if (rcDs.Count == 0)
            {
                this.AddMessage(this.SizedComponentId, "Sizing.RCD.Error.NoRCDForImplementationAndLocaltion", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(this._theSizedComponentName), ElectricalPropertyBuilder.Build(wishes.RequestedImplementation), ElectricalPropertyBuilder.Build(wishes.Location) });
                return false;
            }

            rcDs = RcdSolutionRepository.FilterOnVoltage(rcDs, wishes.Voltage);
            if (rcDs.Count == 0)
            {
                if (rcdSolution != null)
                {
                    this._fixedSolutionCheckMessageIds.Add(
                        "CRTL.CheckRcdSolution.Error.VoltageIsNotSupported",
                        new INotifyingParameter[]
                        {
                            ElectricalPropertyBuilder.Build(this._theSizedComponentName),
                            ElectricalPropertyBuilder.Build(rcdSolution.VoltageBounds.Min, Power10Ratio.Unit, MksaUnit.Volt),
                            ElectricalPropertyBuilder.Build(rcdSolution.VoltageBounds.Max, Power10Ratio.Unit, MksaUnit.Volt),
                            ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Volt)
                        });
                }
                else
                {
                    this.AddMessage(this.SizedComponentId, "Sizing.RCD.Error.NoRcdForVoltage", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(this._theSizedComponentName), ElectricalPropertyBuilder.Build(wishes.Voltage, Power10Ratio.Unit, MksaUnit.Volt) });
                }
                return false;
            }

            rcDs = RcdSolutionRepository.FilterOnClass(rcDs, wishes.RequestedClass);
            if (rcDs.Count == 0)
            {
                if (rcdSolution != null)
                {
                    this._fixedSolutionCheckMessageIds.Add(
                        "CRTL.CheckRcdSolution.Error.ClassIsNotSupported",
                        new INotifyingParameter[]
                        {
                            ElectricalPropertyBuilder.Build(this._theSizedComponentName),
                            ElectricalPropertyBuilder.Build(rcdSolution.Class)
                        });
                }
                else
                {
                    this.AddMessage(this.SizedComponentId, "Sizing.RCD.Error.NoRcdForClass", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(this._theSizedComponentName), ElectricalPropertyBuilder.Build(wishes.RequestedClass) });
                }
                return false;
            }

            var normativeInfos = ElectricalResourcesFactory.Instance.RCDNormativeElements;
            RcdNormativeBounds normativeBounds = normativeInfos.ReadNormativesBounds(wishes);
            // A DefaultCurrent of double.MaxValue lifts the upper sensitivity bound to
            // double.MaxValue, so the normative filter then applies no upper sensitivity limit.
            if (wishes.DefaultCurrent == double.MaxValue)
            {
                normativeBounds.Sensitivity.Max = double.MaxValue;
            }

            // The best selectivity setting is computed only for terminals without protections. It
            // is later passed to SelectSettingsForRcdWithNoParent.
            if (this.sizingWishes.IsTerminalWithNoProtections)
            {
                this.sizingWishes.BestSelectivitySettingForUnprotectedLoad = normativeInfos.ReadBestSentivity(this.sizingWishes.FromFunctionnalBlock, this.sizingWishes.DefaultCurrent);
            }

            // The normative bounds filter runs after the voltage and class filters. Each filter
            // that leaves nothing reports its own message and stops sizing.
            rcDs = RcdSolutionRepository.FilterOnNormativeBounds(rcDs, normativeBounds);
            if (rcDs.Count == 0)
            {
                if (rcdSolution != null)
                {
                    this._fixedSolutionCheckMessageIds.Add(
                        "CRTL.CheckRcdSolution.Error.IsNotValidForBounds",
                        new INotifyingParameter[]
                        {
                            ElectricalPropertyBuilder.Build(this._theSizedComponentName),
                            ElectricalPropertyBuilder.Build(normativeBounds.BreakTime.Min, Power10Ratio.Unit, MksaUnit.Second),
                            ElectricalPropertyBuilder.Build(normativeBounds.BreakTime.Max, Power10Ratio.Unit, MksaUnit.Second),
                            ElectricalPropertyBuilder.Build(normativeBounds.Sensitivity.Min, Power10Ratio.Unit, MksaUnit.Ampere),
                            ElectricalPropertyBuilder.Build(normativeBounds.Sensitivity.Max, Power10Ratio.Unit, MksaUnit.Ampere)
                        });
                }
                else
                {
                    this.AddMessage(this.SizedComponentId, "Sizing.RCD.Error.NoRcdInsideNormativeBounds", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(this._theSizedComponentName), ElectricalPropertyBuilder.Build(normativeBounds.BreakTime, Power10Ratio.Unit, MksaUnit.Second), ElectricalPropertyBuilder.Build(normativeBounds.Sensitivity, Power10Ratio.Unit, MksaUnit.Ampere) });
                }
                return false;
            }

            if (wishes.IsSourceBlock)
            {
                // On a source block, candidates below 0.03 A sensitivity are preferred. If none
                // qualify, the full list from the normative filter is kept, so this step never
                // empties the list.
                List<RcdSolution> tempSol = RcdSolutionRepository.FilterRcdSensitivitySmallerThan(rcDs, 0.03d);
                if (tempSol.Count > 0)
                {
                    rcDs = tempSol;
                }
            }

            // This step runs after all limit filters, so the removal of same-device
            // different-rating entries only acts on valid candidates.
            rcDs = RcdDataSolution.FilterSameRcdDifferenctRating(rcDs);

            if (wishes.Location == RcdLocation.SeparatedRcd)
            {
                // The list is iterated through a copy because candidates are removed inside the
                // loop. Each kept candidate gets its own clone of the lowest-rated fitting
                // contactor.
                foreach (var rcd in rcDs.ToList())
                {
                    var corespondingContactors = SizeContactorForRcd(wishes);
                    if (corespondingContactors.Count() <= 0)
                    {
                        rcDs.Remove(rcd);
                    }
                    else
                    {
                        // A clone is stored so that candidates do not share one contactor solution
                        // object.
                        rcd.DrivedContactorSolution = corespondingContactors.First().Clone();
                    }
                }

                // Every candidate was dropped for want of a fitting contactor, so sizing fails.
                if (rcDs.Count() <= 0)
                {
                    this.AddMessage(this.SizedComponentId, "Sizing.RCD.Error.NocontactorForSeparatedRcd", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(this._theSizedComponentName) });
                    return false;
                }
            }

            // The power combo controller sees the filtered list before the current solution is
            // chosen from it.
            if (this.PowerComboSizingController != null)
            {
                this.PowerComboSizingController.Size(wishes, this.SizedComponentId, rcDs);
            }

            // The first remaining candidate becomes current, which also adds it to SolutionList,
            // and the others are appended. After this, SolutionList holds all candidates.
            for (int i = 0; i < rcDs.Count; i++)
            {
                if (i == 0)
                {
                    this.ComponentSizingResult.CurrentSolution = rcDs[i];
                }
                else
                {
                    this.ComponentSizingResult.SolutionList.Add(rcDs[i]);
                }
            }

            // SingleOrDefault throws if two candidates share the wished trip unit name. A match
            // replaces the current solution and stays in SolutionList.
            var GivenTripUnitByUser = rcDs.SingleOrDefault(x => x.Designation == wishes.CBTripUnitName);
            if (GivenTripUnitByUser != null)
            {
                this.ComponentSizingResult.CurrentSolution = GivenTripUnitByUser;
            }

            return rcDs.Count > 0;
        }

        /// <summary>
        /// Contactors come from the Differential category. One fits when the wished voltage lies
        /// within its voltage range inclusively, its poles match the interrupted poles, and its
        /// rating is at least ISize. Results are ordered by rating, ascending, so First() picks the
        /// smallest one that fits. For example, with ISize 25, ratings 40 and 32 both fit, and 32
        /// is picked.
        /// </summary>
        public static IEnumerable<ContactorSolution> SizeContactorForRcd(RcdSizingWishes wishes)
        {
            var contactors = ContactorRuntimeDatabase.ReadCategoryContactorSolutionDictionary(ContactorCategory.Differential);

            var localWhishes = wishes;
            var fittingContactor = from contactorSolution in contactors.Values
                                   where
                                       contactorSolution.VoltageMin <= localWhishes.Voltage
                                       && contactorSolution.VoltageMax >= localWhishes.Voltage
                                       && contactorSolution.InterruptedPoles == localWhishes.ProtectionInterruptedPoles
                                       && contactorSolution.Rating >= localWhishes.ISize
                                   select contactorSolution;

            // The query is lazy. Each enumeration re-reads the dictionary values, and Any()
            // enumerates it once before the ordering is added.
            if (fittingContactor.Any())
            {
                fittingContactor = fittingContactor.OrderBy(solution => solution.Rating);
            }

            return fittingContactor;
        }

        public void ApplySelectivity(RcdSizingResult upStreamResult)
        {
            // An empty SolutionList leaves everything unchanged, including the current solution
            // and the upstream result.
            if (this.ComponentSizingResult.SolutionList.Count == 0)
            {
                return;
            }

            var correctUpStreamResult = upStreamResult != null && upStreamResult.CurrentSolution != null;
            // Selectivity2 on the upstream current solution marks it as non-selective. Any other
            // value takes the selective-upstream path.
            var upStreamIsSelective = correctUpStreamResult && upStreamResult.CurrentSolution.Selectivity != RcdSelectivity.Selectivity2;

            // A missing upstream result or upstream current solution means this RCD has no parent.
            // Its settings are then chosen without coordination.
            if (!correctUpStreamResult)
            {
                this.ApplySelectivityOnTopRcd();
                return;
            }

            if (upStreamIsSelective)
            {
                this.ApplySelectivityWithSelectivUpstreamRcd(upStreamResult);
                return;
            }

            this.ApplySelectiveOnNonSelectiveUpstreamRcd(upStreamResult);
        }

        private void ApplySelectiveOnNonSelectiveUpstreamRcd(RcdSizingResult upStreamResult)
        {
            Console.WriteLine("ApplySelectiveOnNonSelectiveUpstreamRcd");
            this.bestUpStreamSolution = null;
            // A fixed upstream choice, or one with fixed current settings, is used as it is.
            // Otherwise the upstream candidate with the longest break time wins, and equal break
            // times go to the larger sensitivity.
            if (upStreamResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Fixed || upStreamResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.CurrentSettingFixed)
            {
                this.bestUpStreamSolution = upStreamResult.CurrentSolution;
            }
            else
            {
                foreach (RcdSolution solution in upStreamResult.SolutionList)
                {
                    if (this.IsBetterThanBestSolution(solution))
                    {
                        this.bestUpStreamSolution = solution;
                    }
                }
            }

            foreach (RcdSolution compatibleSolution in this.ComponentSizingResult.SolutionList)
            {
                compatibleSolution.TryToFindSelectiveSetting(this.bestUpStreamSolution, this.sizingWishes);
            }

            // The downstream list is re-sorted, and its first entry made current, only when its
            // choice type is Changed. A fixed downstream choice keeps its current solution.
            if (this.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Changed)
            {
                this.ComponentSizingResult.SolutionList.Sort(new RcdSelectivitySolutionComparer(this.sizingWishes));
                this.ComponentSizingResult.CurrentSolution = (RcdSolution)this.ComponentSizingResult.SolutionList[0];
            }

            // When the downstream result is not Selectivity2, the chosen upstream solution is
            // moved to the front of the upstream list and made current. The other upstream entries
            // follow in their old order without duplicates.
            if (this.ComponentSizingResult.CurrentSolution.Selectivity != RcdSelectivity.Selectivity2)
            {
                SolutionCollection solutions = new SolutionCollection();
                solutions.Add(this.bestUpStreamSolution);
                foreach (var solution in upStreamResult.SolutionList)
                {
                    if (!solutions.Contains(solution))
                    {
                        solutions.Add(solution);
                    }
                }

                upStreamResult.SolutionList = solutions;
                upStreamResult.CurrentSolution = (RcdSolution)upStreamResult.SolutionList[0];
            }

            this.SetTripUnitAsRCD();
        }

        /// <summary>
        /// The candidate whose designation equals the wished trip unit name becomes current. An
        /// empty or null name leaves the current solution unchanged. If several candidates match,
        /// the last one wins.
        /// </summary>
        private void SetTripUnitAsRCD()
        {
            foreach (RcdSolution rcd in this.ComponentSizingResult.SolutionList)
            {
                if (!string.IsNullOrEmpty(this.sizingWishes.CBTripUnitName) && this.sizingWishes.CBTripUnitName == rcd.Designation)
                {
                    this.ComponentSizingResult.CurrentSolution = rcd;
                }
            }
        }

        private bool IsBetterThanBestSolution(RcdSolution solution)
        {
            // A null best always loses, so the first candidate examined becomes the best. Later
            // candidates need a strictly longer break time, or an equal break time with a strictly
            // larger sensitivity.
            if (this.bestUpStreamSolution == null || solution.BreakTime > this.bestUpStreamSolution.BreakTime)
            {
                return true;
            }

            if (solution.BreakTime == this.bestUpStreamSolution.BreakTime && solution.Sensivity > this.bestUpStreamSolution.Sensivity)
            {
                return true;
            }

            return false;
        }

        private void ApplySelectivityWithSelectivUpstreamRcd(RcdSizingResult upStreamResult)
        {
            var selectedSolution = upStreamResult.CurrentSolution;
            foreach (RcdSolution solution in this.ComponentSizingResult.SolutionList)
            {
                solution.TryToFindSelectiveSetting(selectedSolution, this.sizingWishes);
            }

            // Candidates are tuned against the upstream current solution and then ranked by the
            // selectivity comparer. The best-ranked one becomes current unless the trip unit name
            // selects another.
            this.ComponentSizingResult.SolutionList.Sort(new RcdSelectivitySolutionComparer(this.sizingWishes));
            this.ComponentSizingResult.CurrentSolution = (RcdSolution)this.ComponentSizingResult.SolutionList[0];
            this.SetTripUnitAsRCD();
        }

        private void ApplySelectivityOnTopRcd()
        {
            foreach (RcdSolution solution in this.ComponentSizingResult.SolutionList)
            {
                // IsLocked must hold a value here, since .Value is read directly. Locked settings
                // are left untouched, but Selectivity3 is still assigned to every candidate.
                if (!solution.RcdCurve.RcdFunctionSetting.IsLocked.Value)
                {
                    solution.SelectSettingsForRcdWithNoParent(this.sizingWishes.IsTerminal, this.sizingWishes.HasAdditionnalProtection, this.sizingWishes.BestSelectivitySettingForUnprotectedLoad);
                }

                solution.Selectivity = RcdSelectivity.Selectivity3;
            }

            // The selectivity comparer orders the candidates so that the first becomes current,
            // subject to the trip unit name override.
            this.ComponentSizingResult.SolutionList.Sort(new RcdSelectivitySolutionComparer(this.sizingWishes));
            this.ComponentSizingResult.CurrentSolution = (RcdSolution)this.ComponentSizingResult.SolutionList[0];
            this.SetTripUnitAsRCD();
        }

        private void AddMessage(Guid electricalNetworkComponentId, string messageId, params INotifyingParameter[] parameters)
        {
            var message = new SizingMessage(electricalNetworkComponentId, default(Guid), messageId, InternationalIecDictionaryAccessor.Instance, MessageType.Error, parameters);
            this.AddMessage(message);
        }
        /// <summary>
        /// The trip unit override is applied again after selectivity, so a user-named device stays
        /// current.
        /// </summary>
        public void ApplySelectivity(ComponentSizingResult componentSizingResult)
        {
            this.ApplySelectivity((RcdSizingResult)componentSizingResult);
            this.SetTripUnitAsRCD();
        }
        public void ApplySelectivity(RcdSizingWishes rcdSizingWishes, RcdSizingResult fixedRcdResult, ComponentSizingResult upstreamRcd)
        {
            this.sizingWishes = rcdSizingWishes;
            this.ComponentSizingResult = fixedRcdResult;
            var selectedSolution = fixedRcdResult.CurrentSolution;
            this.ApplySelectivity(upstreamRcd);

            // Selectivity may change the current solution, so the fixed solution chosen before the
            // call is put back afterwards.
            this.ComponentSizingResult.CurrentSolution = selectedSolution;
        }
    }
}
