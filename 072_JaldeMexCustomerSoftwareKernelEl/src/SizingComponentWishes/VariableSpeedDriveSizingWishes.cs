/*
 * Pairs motor starter wishes and their result group for the drive's upstream protection with an
 * Ik3Max value, and keys its cache entries on the base key alone.
 */
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class VariableSpeedDriveSizingWishes : SizingWishes
    {
        private MotorStarterSizingWishes _upstreamProtectionMotorStarterSizingwhishes;
        private MotorStarterSizingResultGroup _upstreamProtectionMotorStarterSizingResult;
        private double _ik3Max;

        /// <summary>
        /// The wishes and the result are independent fields; setting one does not update the other.
        /// </summary>
        public MotorStarterSizingWishes UpstreamProtectionMotorStarterSizingwhishes
        {
            get { return _upstreamProtectionMotorStarterSizingwhishes; }
            set { _upstreamProtectionMotorStarterSizingwhishes = value; }
        }

        public MotorStarterSizingResultGroup UpstreamProtectionMotorStarterSizingResult
        {
            get { return _upstreamProtectionMotorStarterSizingResult; }
            set { _upstreamProtectionMotorStarterSizingResult = value; }
        }

        public double Ik3Max
        {
            get { return _ik3Max; }
            set { _ik3Max = value; }
        }

        /// <summary>
        /// Wraps GenerateKey in a StringBuilder with nothing appended, so none of the three fields
        /// here add to the key directly.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            var cachingKey = new StringBuilder();

            cachingKey.Append(GenerateKey());

            return cachingKey.ToString();
        }
    }
}
