namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System;
    using System.Linq;
    using ElectricalEquipmentSizing.Utilities;
    using ElectricalSolution.Solutions;
    using ElectricalEquipment;
    using ElectricalEquipment.InternationalIec.Utilities;
    using ElectricalSolutionRuntimeData;
    using System.Collections.Generic;

    #region using

    #endregion

    # region PowerTransformerSizingController

    public class PowerTransformerSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PowerTransformerSizingController
    {
        #region Constructors

        protected internal PowerTransformerSizingController()
        {
        }

        #endregion

        #region Methods

        public override PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer, double maxCurrentMaxDemanded)
        {
            double? powerDemand = null;

            // Apparent power from the three-phase relation S = sqrt(3) x Vr x I. For example, Vr
            // 400 and I 100 give about 69282, in the units of Vr times the current. Sr is compared
            // against this value in those same units.
            double transformerMaxCurrentMaxDemandedValue =
                Math.Sqrt(3) * powerTransformer.Vr.Value * maxCurrentMaxDemanded;

            // A locked Sr leaves powerDemand null, so the database query is not filtered by
            // demand. The lowest-rated catalogue entry is then checked against the demand, and can
            // come back as TransformerLesserThanRequired.
            if (!powerTransformer.Sr.IsLocked)
            {
                powerDemand = transformerMaxCurrentMaxDemandedValue;
            }

            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                TransformerSolutions =
                    TransformerRuntimeDatabase.GetTransformers(powerTransformer, powerDemand);

                if (TransformerSolutions.Count > 0)
                {
                    TransformerSolution = GetSolutionWithLowestSr(TransformerSolutions);

                    // A transformer below demand is still stored in TransformerSolution. Only the
                    // returned status tells callers it is undersized.
                    if (TransformerSolution.Sr < transformerMaxCurrentMaxDemandedValue)
                    {
                        if (powerTransformer.Sr.IsLocked)
                        {
                            return PowerTransformerSizingResult.TransformerLesserThanRequired;
                        }

                        return PowerTransformerSizingResult.TransformerFoundButLesser;
                    }

                    return PowerTransformerSizingResult.Ok;
                }
            }

            return PowerTransformerSizingResult.NoSolutionFound;
        }

        public override PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer,
                                                            double maxCurrentMaxDemanded,
                                                            TransformerSolution transformerSolution,
                                                            List<double> srAvailableList)
        {
            double? powerDemand = null;

            double transformerMaxCurrentMaxDemandedValue =
                Math.Sqrt(3) * powerTransformer.Vr.Value * maxCurrentMaxDemanded;

            if (!powerTransformer.Sr.IsLocked)
            {
                powerDemand = transformerMaxCurrentMaxDemandedValue;
            }

            PowerTransformerSizingResult
                result;
            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                TransformerSolution = transformerSolution;

                // When nothing in srAvailableList reaches the demand, FirstOrDefault yields 0,
                // which then reports TransformerFoundButLesser with Sr 0. The pick is the first
                // match in list order, so the list is expected sorted ascending to get the
                // smallest adequate rating.
                double transformerSr = powerTransformer.Sr.IsLocked
                                           ? powerTransformer.Sr.Value
                                           : srAvailableList.Where(sr => sr >= powerDemand).FirstOrDefault();

                if (transformerSr < transformerMaxCurrentMaxDemandedValue)
                {
                    if (powerTransformer.Sr.IsLocked)
                    {
                        result = PowerTransformerSizingResult.TransformerLesserThanRequired;
                    }
                    else
                    {
                        result = PowerTransformerSizingResult.TransformerFoundButLesser;
                        
                    }
                    
                }
                else
                {
                    result = PowerTransformerSizingResult.Ok;
                }

                // Truncates to int, so 630.7 becomes 630. The passed-in transformerSolution object
                // is changed in place.
                transformerSolution.Sr = (int)transformerSr;
                TransformerSolution = transformerSolution;
            }
            else
            {
                result = PowerTransformerSizingResult.NoSolutionFound;
            }

            return result;
        }

        public override PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer, double maxCurrentMaxDemanded , List<TransformerSolution> listSolution)
        {
            double? powerDemand = null;

            double transformerMaxCurrentMaxDemandedValue =
                Math.Sqrt(3) * powerTransformer.Vr.Value * maxCurrentMaxDemanded;

            if (!powerTransformer.Sr.IsLocked)
            {
                powerDemand = transformerMaxCurrentMaxDemandedValue;
            }
            else
            {
                // A locked Sr filters the list by the locked rating rather than by demand. The
                // status is still judged against the real demand below.
                powerDemand = powerTransformer.Sr.Value;
            }

            PowerTransformerSizingResult
                result;
            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                // Picks the smallest rating that reaches powerDemand. If nothing reaches it, the
                // result is NoSolutionFound and TransformerSolution keeps its previous value.
                TransformerSolution solution = (listSolution.Where(candidate => candidate.Sr >= powerDemand).OrderBy(sol => sol.Sr)).FirstOrDefault();
             
                if(solution != null)
                {
                    double transformerSr = powerTransformer.Sr.IsLocked
                                               ? powerTransformer.Sr.Value
                                               : solution.Sr;

                    if (transformerSr < transformerMaxCurrentMaxDemandedValue)
                    {
                        if (powerTransformer.Sr.IsLocked)
                        {
                            result = PowerTransformerSizingResult.TransformerLesserThanRequired;
                        }
                        else
                        {
                            result = PowerTransformerSizingResult.TransformerFoundButLesser;

                        }

                    }
                    else
                    {
                        result = PowerTransformerSizingResult.Ok;
                    }

                    TransformerSolution = solution;
                }
                else
                {
                    result = PowerTransformerSizingResult.NoSolutionFound;
                }
            }
            else
            {
                result = PowerTransformerSizingResult.NoSolutionFound;
            }

            return result;
        }

        public override PowerTransformerSizingResult Sizing(LVLVPowerTransformer lvPowerTransformer,
                                                            double maxCurrentMaxDemanded)
        {
            double? powerDemand = null;

            double transformerMaxCurrentMaxDemandedValue =
                Math.Sqrt(3) * lvPowerTransformer.Vr.Value * maxCurrentMaxDemanded;

            // The cast to PowerTransformer reads Sr through the base type, so the same locking
            // rules apply to the low-voltage/low-voltage overload as to the plain transformer.
            if (!lvPowerTransformer.Sr.IsLocked)
            {
                powerDemand = transformerMaxCurrentMaxDemandedValue;
            }

            if (lvPowerTransformer.CoherenceMode.Value ==
                InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                TransformerSolutions =
                    TransformerRuntimeDatabase.GetTransformers(lvPowerTransformer, powerDemand);

                if (TransformerSolutions.Count > 0)
                {
                    TransformerSolution = GetSolutionWithLowestSr(TransformerSolutions);

                    if (TransformerSolution.Sr < transformerMaxCurrentMaxDemandedValue)
                    {
                        if (lvPowerTransformer.Sr.IsLocked)
                        {
                            return PowerTransformerSizingResult.TransformerLesserThanRequired;
                        }

                        return PowerTransformerSizingResult.TransformerFoundButLesser;
                    }

                    return PowerTransformerSizingResult.Ok;
                }
            }

            return PowerTransformerSizingResult.NoSolutionFound;
        }

        /// <summary>
        /// Despite the method name, this keeps the lowest Sr among whatever GetBiggestTransformer
        /// returns. It reports Ok whenever the list is non-empty.
        /// </summary>
        public override PowerTransformerSizingResult GetBiggestTransformer(PowerTransformer powerTransformer)
        {
            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Method1.ToString())
            {
                TransformerSolutions =
                    TransformerRuntimeDatabase.GetBiggestTransformer(powerTransformer);

                if (TransformerSolutions.Count > 0)
                {
                    TransformerSolution = GetSolutionWithLowestSr(TransformerSolutions);

                    return PowerTransformerSizingResult.Ok;
                }
            }

            return PowerTransformerSizingResult.NoSolutionFound;
        }

        /// <summary>
        /// Min is re-evaluated for each element, so cost grows with the square of the list size. On
        /// ties the first entry in list order is kept, and an empty list gives null.
        /// </summary>
        protected static TransformerSolution GetSolutionWithLowestSr(List<TransformerSolution> solutions)
        {
            return solutions
                .Where(solution => solution.Sr == solutions.Min(sol => sol.Sr))
                .FirstOrDefault();
        }

        #endregion
    }

    # endregion
}
