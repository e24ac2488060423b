using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class MVRelayGenericCurveFragmentSettings : MVRelayCurveFragmentSettings
    {
        public MVRelayGenericCurveFragmentSettings(IHasCurves ownerCurve)
            : base(ownerCurve)
        {
            SelectedModuleIndex.ValueChanged += SelectedModuleIndex_ValueChanged;
        }

        /// <summary>
        /// A change of curve type rebuilds both the threshold and the delay choices for the new
        /// type.
        /// </summary>
        private void SelectedModuleIndex_ValueChanged(object sender, EventArgs e)
        {
            UpdateRating(NewRating);
            UpdateTempo();
        }

        /// <summary>
        /// Rebuilds the ILongThreshold choices as multiples of newRating. It keeps the previous
        /// multiple of the rating when the resulting value is still listed. With no module, or a
        /// zero rating, the choices stay untouched.
        /// </summary>
        public override void UpdateRating(double newRating)
        {
            try
            {
                if (MVRelaySelectedModule == null)
                {
                    return;
                }

                if (newRating == 0)
                {
                    return;
                }
                // Before any rating is known, the threshold value itself is used as the multiple.
                double currentRatingMultiple = ILongThreshold.Value;
                if (NewRating > 0)
                {
                    currentRatingMultiple = ILongThreshold.Value / NewRating;
                }

                double newIStepThreshold = -1;
                NewRating = newRating;
                List<double> possibleThresholds = new List<double>();

                // The 0.05 steps accumulate floating error, so a computed threshold can miss the
                // list and fall back to the first entry. For example, DT with rating 100 gives
                // about 5, 10, ... up to 2400.
                double currentRatingMultipleInitialValue = 0.05;
                ILongThreshold.IsApplicable = true;
                switch (MVRelaySelectedModule.Label.ToUpperInvariant())
                {
                    case "DT":
                        while (currentRatingMultipleInitialValue <= 24)
                        {
                            possibleThresholds.Add(currentRatingMultipleInitialValue * newRating);
                            currentRatingMultipleInitialValue = currentRatingMultipleInitialValue + 0.05;
                        }
                        newIStepThreshold = currentRatingMultiple * NewRating;
                        break;

                    case "SIT":
                    case "VIT":
                    case "LTI":
                    case "EIT":
                    case "UI":
                        while (currentRatingMultipleInitialValue <= 2.4)
                        {
                            possibleThresholds.Add(currentRatingMultipleInitialValue * newRating);
                            currentRatingMultipleInitialValue = currentRatingMultipleInitialValue + 0.05;
                        }
                        newIStepThreshold = currentRatingMultiple * NewRating;
                        break;

                    default:
                        // Any other curve type gets a single -1 entry, and the threshold is marked
                        // not applicable.
                        possibleThresholds.Add(-1);
                        newIStepThreshold = -1;
                        ILongThreshold.IsApplicable = false;
                        break;
                }

                if (possibleThresholds.Contains(newIStepThreshold))
                {
                    ILongThreshold.UpdateAuthorizedValues(possibleThresholds, newIStepThreshold);
                }
                else
                {
                    ILongThreshold.UpdateAuthorizedValues(possibleThresholds, possibleThresholds.First());
                }
            }
            finally
            {
                // This runs on every exit, but a zero rating leaves the stored one, so the
                // threshold multiple is still read against the previous rating.
                if (newRating != 0)
                {
                    NewRating = newRating;
                }
            }
        }

        /// <summary>
        /// Delay choices are 0.05 to 300 in 0.05 steps for DT, and 0.5 to 12.5 in 0.5 steps for the
        /// inverse types. The current delay is kept when it is listed.
        /// </summary>
        public override void UpdateTempo()
        {
            if (MVRelaySelectedModule == null)
            {
                return;
            }
            List<double> possibleTempos = new List<double>();
            double currentDelay = 0;
            TLongDelay.IsApplicable = true;
            double newTempo = TLongDelay.Value;
            switch (MVRelaySelectedModule.Label.ToUpperInvariant())
            {
                case "DT":
                    currentDelay = 0.05;
                    while (currentDelay <= 300)
                    {
                        possibleTempos.Add(currentDelay);
                        currentDelay = currentDelay + 0.05;
                    }
                    break;

                case "SIT":
                case "VIT":
                case "LTI":
                case "EIT":
                case "UI":
                    currentDelay = 0.5;
                    while (currentDelay <= 12.5)
                    {
                        possibleTempos.Add(currentDelay);
                        currentDelay = currentDelay + 0.5;
                    }
                    break;

                // Any other type gets a single -1 entry, and the delay is marked not applicable.
                default:
                    possibleTempos.Add(-1);
                    newTempo = -1;
                    TLongDelay.IsApplicable = false;
                    break;
            }
            if (possibleTempos.Contains(newTempo))
            {
                TLongDelay.UpdateAuthorizedValues(possibleTempos, newTempo);
            }
            else
            {
                TLongDelay.UpdateAuthorizedValues(possibleTempos, possibleTempos.First());
            }
        }

        public override void RestoreInitialRating()
        {
            UpdateRating(InitialRating);
        }

        /// <summary>
        /// A zero rating never overwrites the stored initial rating.
        /// </summary>
        public override void SetInitialRating()
        {
            if (NewRating != 0)
            {
                InitialRating = NewRating;
            }
        }
    }
}
