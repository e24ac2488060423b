/*
 * Stores a chosen switch configuration entirely as serializable strings. It covers identification,
 * rating, interrupted pole count, four yes/no features, and the Icm, Icw and IcwBreakingTime
 * values. Every property is a plain pass-through to its field.
 */
using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Represents a SwitchSolutionWishes.
    /// </summary>
    [Serializable]
    public class SwitchSolutionWishes : SolutionWishes
    {
        /// <summary>
        /// Like every field in this class, this is a string that stays null until assigned, so
        /// readers must handle a missing value.
        /// </summary>
        private string _range;
        private string _designation;
        private string _rating;
        private string _interruptedPolesCount;
        /// <summary>
        /// These yes/no features are strings, not bools. Callers compare text, and a value such as
        /// "True" versus "true" is not normalised here.
        /// </summary>
        private string _isWithdrawable;
        private string _isBreakingVisible;
        private string _hasRemoteOpening;
        private string _hasMotorMechanism;
        private string _icm;
        /// <summary>
        /// Icm, Icw and IcwBreakingTime are also plain text, so no unit, range or numeric check is
        /// applied when they are set.
        /// </summary>
        private string _icw;
        private string _icwBreakingTime;

        // Identification
        public string Range
        {
            get { return _range; }
            set { _range = value; }
        }

        public string Designation
        {
            get { return _designation; }
            set { _designation = value; }
        }

        // Electrical specifications.
        public string Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public string InterruptedPolesCount
        {
            get { return _interruptedPolesCount; }
            set { _interruptedPolesCount = value; }
        }

        public string IsWithdrawable
        {
            get { return _isWithdrawable; }
            set { _isWithdrawable = value; }
        }

        public string IsBreakingVisible
        {
            get { return _isBreakingVisible; }
            set { _isBreakingVisible = value; }
        }

        public string HasRemoteOpening
        {
            get { return _hasRemoteOpening; }
            set { _hasRemoteOpening = value; }
        }

        public string HasMotorMechanism
        {
            get { return _hasMotorMechanism; }
            set { _hasMotorMechanism = value; }
        }

        public string Icm
        {
            get { return _icm; }
            set { _icm = value; }
        }

        public string Icw
        {
            get { return _icw; }
            set { _icw = value; }
        }

        public string IcwBreakingTime
        {
            get { return _icwBreakingTime; }
            set { _icwBreakingTime = value; }
        }
    }
}
