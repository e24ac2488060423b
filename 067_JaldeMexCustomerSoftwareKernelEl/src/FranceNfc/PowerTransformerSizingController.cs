using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using PowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PowerTransformer;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc
{
    /// <summary>
    /// The dedicated power transformer sizing for France Nfc norm
    /// </summary>
    public class PowerTransformerSizingController : EuropeCenelec.PowerTransformerSizingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerTransformerSizingController"/> class.
        /// </summary>
        protected internal PowerTransformerSizingController()
            : base()
        {
        }

        /// <summary>
        /// Sizing the specified power transformer
        /// </summary>
        /// <param name="powerTransformer">The power transformer</param>
        /// <param name="maxCurrentMaxDemanded">The required maximum current of demand</param>
        /// <returns>The power transformer sizing operation result</returns>
        public override PowerTransformerSizingResult Sizing(PowerTransformer powerTransformer, double maxCurrentMaxDemanded)
        {
            double? requiredPower = null;
            // The required apparent power is √3 × Vr × I. For example, 400 V and 100 A give about
            // 69 282.
            requiredPower = Math.Sqrt(3) * powerTransformer.Vr.Value * maxCurrentMaxDemanded;

            // A coherence mode that matches neither branch leaves TransformerSolutions as it was
            // before this call.
            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Collection.ToString())
            {
                this.TransformerSolutions = TransformerRuntimeDatabase.GetTransformers(powerTransformer, requiredPower);
            }
            else if (powerTransformer.CoherenceMode.Value == FranceNfcPowerTransformerCoherenceMode.Table.ToString())
            {
                this.TransformerSolutions = DefinedTransformerSolutionsFromTable(powerTransformer, requiredPower);
            }

            if (this.TransformerSolutions.Count > 0)
            {
                this.TransformerSolution = GetSolutionWithLowestSr(this.TransformerSolutions);

                // The first check covers an unlocked Sr and the second one a locked Sr.
                if (!powerTransformer.Sr.IsLocked && (this.TransformerSolution.Sr < requiredPower))
                {
                    return PowerTransformerSizingResult.TransformerFoundButLesser;
                }

                if (powerTransformer.Sr.IsLocked && (this.TransformerSolution.Sr < requiredPower))
                {
                    return PowerTransformerSizingResult.TransformerLesserThanRequired;
                }
            }
            else
            {
                return PowerTransformerSizingResult.NoSolutionFound;
            }

            return PowerTransformerSizingResult.Ok;
        }

        /// <summary>
        /// Defined the transformer solution from table
        /// </summary>
        /// <param name="powerTransformer">the power transformer.</param>
        /// <param name="powerDemand">The power demand.</param>
        /// <returns>the list of transformer solution</returns>
        private static List<TransformerSolution> DefinedTransformerSolutionsFromTable(PowerTransformer powerTransformer, double? powerDemand)
        {
            var result = new List<TransformerSolution>();

            IXPathNavigable tableResult = PowerTransformerNormativeElement.DetermineTableToRead(powerTransformer.Insulation.Value);
            if (tableResult == null)
            {
                return result;
            }
            else
            {
                // Table impedances are tabulated at 400 V and scaled by the square of the voltage
                // ratio. For example, Vr = 230 gives a coefficient of about 0.33.
                double coeff = Math.Pow((powerTransformer.Vr.Value / 400.0), 2.0);
                foreach (XmlNode curNode in ((XmlNode)tableResult).ChildNodes)
                {
                    // Every table node must have a "value" attribute holding an integer written in
                    // invariant culture, otherwise this throws.
                    int srXml = Convert.ToInt32(curNode.Attributes["value"].Value, CultureInfo.InvariantCulture);                  
                    // An unlocked Sr keeps every rating at or above the demand, while a locked Sr
                    // keeps ratings at or above the locked value.
                    if ((((!powerTransformer.Sr.IsLocked) && (powerDemand <= srXml)) || (powerTransformer.Sr.IsLocked && (powerTransformer.Sr.Value <= srXml))))
                    {
                        result.Add(FillSolution(powerTransformer, coeff, curNode, srXml));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fill the solution.
        /// </summary>
        /// <param name="powerTransformer">the power transformer.</param>
        /// <param name="coeff">the coefficient.</param>
        /// <param name="curNode">the current noed.</param>
        /// <param name="srTemp">the temporaure sr</param>
        /// <returns>the transformer solution</returns>
        private static TransformerSolution FillSolution(PowerTransformer powerTransformer, double coeff, XmlNode curNode, int srTemp)
        {
            var solution = new TransformerSolution { Sr = srTemp };
            solution.Frequency = powerTransformer.Frequency.Value;
            solution.VrInput = powerTransformer.VrInput.Value;
            solution.Vr = powerTransformer.Vr.Value;
            solution.Insulation = powerTransformer.Insulation.Value;
            solution.LossesType = powerTransformer.LossesType.Value;
            solution.ConnectionInputSolution = powerTransformer.ConnectionInput.Value;
            solution.ConnectionOutputSolution = powerTransformer.ConnectionOutput.Value;
            solution.Qtr0 = powerTransformer.Qr.Value;
            solution.VrInput = powerTransformer.VrInput.Value;
            // Child nodes are read by position: the first is ukr, then R1, then X1. Changing their
            // order in the XML changes the values read.
            solution.UkrT = Convert.ToDouble(curNode.ChildNodes[0].InnerText, CultureInfo.InvariantCulture);
            solution.R1 = coeff * Convert.ToDouble(curNode.ChildNodes[1].InnerText, CultureInfo.InvariantCulture);
            solution.X1 = coeff * Convert.ToDouble(curNode.ChildNodes[2].InnerText, CultureInfo.InvariantCulture);

            return solution;
        }

        public override PowerTransformerSizingResult GetBiggestTransformer(PowerTransformer powerTransformer)
        {
            PowerTransformerSizingResult result = PowerTransformerSizingResult.NoSolutionFound;

            if (powerTransformer.CoherenceMode.Value == InternationalIecPowerTransformerRessources.PowerTransformerInternationalIecCoherenceMode.Collection.ToString())
            {
                this.TransformerSolutions = TransformerRuntimeDatabase.GetBiggestTransformer(powerTransformer);
            }
            else if (powerTransformer.CoherenceMode.Value == FranceNfcPowerTransformerCoherenceMode.Table.ToString())
            {
                this.TransformerSolutions = DefinedBiggestTransformerSolutionsFromTable(powerTransformer);
            }

            if (this.TransformerSolutions.Count > 0)
            {
                // The table path returns at most one entry, the biggest, so the first entry is
                // taken.
                this.TransformerSolution = this.TransformerSolutions[0];
                result = PowerTransformerSizingResult.Ok;
            }

            return result;
        }

        private static List<TransformerSolution> DefinedBiggestTransformerSolutionsFromTable(PowerTransformer powerTransformer)
        {
            var result = new List<TransformerSolution>();

            IXPathNavigable tableResult = PowerTransformerNormativeElement.DetermineTableToRead(powerTransformer.Insulation.Value);
            if (tableResult == null)
            {
                return result;
            }
            else
            {
                double coeff = Math.Pow((powerTransformer.Vr.Value / 400.0), 2.0);
                XmlNode biggestTransformer = null;
                // Starting at -1 lets any non-negative rating win. If several nodes share the
                // maximum, the first one is kept.
                int biggestTransformerSr = -1;
                foreach (XmlNode curNode in ((XmlNode)tableResult).ChildNodes)
                {
                    if (Convert.ToInt32(curNode.Attributes["value"].Value, CultureInfo.InvariantCulture) > biggestTransformerSr)
                    {
                        biggestTransformer = curNode;
                        biggestTransformerSr = Convert.ToInt32(biggestTransformer.Attributes["value"].Value, CultureInfo.InvariantCulture);
                    }
                }

                // This stays null only when the table has no child nodes, and then an empty list
                // is returned.
                if (biggestTransformer != null)
                {
                    result.Add(FillSolution(powerTransformer, coeff, biggestTransformer, biggestTransformerSr));
                }
            }

            return result;
        }
    }
}
