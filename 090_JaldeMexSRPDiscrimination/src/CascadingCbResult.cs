using System;
namespace JaldeMex.SRP.Discrimination
{
    public enum CascadingResult
    {
        Ok,
        NotOk
    }

    /// <summary>
    /// Immutable once built: both values are fixed by the constructor and have no setters.
    /// </summary>
    public class CascadingCbResult
    {
        /// <summary>
        /// These initializers are overwritten by the only constructor, so they never survive into a
        /// built instance.
        /// </summary>
        private readonly double _cascadingValue = Double.PositiveInfinity;
        private readonly CascadingResult _cascadingResult = CascadingResult.NotOk;

        public CascadingCbResult(double cascadingValue, CascadingResult cascadingResult)
        {
            _cascadingValue = cascadingValue;
            _cascadingResult = cascadingResult;
        }

        public double CascadingValue
        {
            get { return _cascadingValue; }
        }

        public CascadingResult CascadingResult
        {
            get { return _cascadingResult; }
        }
    }
}
