using System;
using System.Collections.Generic;

using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Cette classe gère le suivi du temps de calcul, donc les traces de calcul.
    /// </summary>
    public class SizingTrackingManagement
    {
        /// <summary>
        /// Stays at -1 from StartTracking until EndTracking is called with no step name.
        /// </summary>
        private double _sizingDuration;
        private DateTime _startDate;
        private readonly Dictionary<string, int> _sizingCallCountStepDictionary = new Dictionary<string, int>();

        private readonly Dictionary<string, double> _sizingDurationStepDictionary = new Dictionary<string, double>();
        private readonly Dictionary<string, DateTime> _sizingStartingStepDictionary = new Dictionary<string, DateTime>();

        public SizingTrackingManagement()
        {
            StartTracking();
        }

        public void StartTracking()
        {
            StartTracking(null);
        }

        /// <summary>
        /// A null step name restarts everything and clears all step data; a named step only records
        /// its start time, replacing an earlier one.
        /// </summary>
        public void StartTracking(string stepName)
        {
            if (stepName == null)
            {
                _sizingDuration = -1;
                _sizingDurationStepDictionary.Clear();
                _sizingCallCountStepDictionary.Clear();
                _sizingStartingStepDictionary.Clear();
                _startDate = DateTime.Now;
            }
            else
            {
                if (!_sizingStartingStepDictionary.ContainsKey(stepName))
                {
                    _sizingStartingStepDictionary.Add(stepName, DateTime.Now);
                }
                else
                {
                    _sizingStartingStepDictionary[stepName] = DateTime.Now;
                }
            }
        }

        public void EndTracking()
        {
            EndTracking(null);
        }

        /// <summary>
        /// Durations add up over calls of the same step, and the count goes up by one each time, so
        /// the summary shows the total time and the number of calls.
        /// </summary>
        public void EndTracking(string stepName)
        {
            if (stepName == null)
            {
                var duration = DateTime.Now - _startDate;
                _sizingDuration = duration.TotalSeconds;
            }
            else
            {
                // Ending a step that was never started is ignored, so the duration and call
                // dictionaries always hold the same keys.
                if (_sizingStartingStepDictionary.ContainsKey(stepName))
                {
                    // Restarting does not remove the start time, so a second end without a new
                    // start counts again from the old start.
                    var durationStep = DateTime.Now - _sizingStartingStepDictionary[stepName];
                    if (!_sizingDurationStepDictionary.ContainsKey(stepName))
                    {
                        _sizingDurationStepDictionary.Add(stepName, durationStep.TotalSeconds);
                    }
                    else
                    {
                        _sizingDurationStepDictionary[stepName] += durationStep.TotalSeconds;
                    }

                    if (!_sizingCallCountStepDictionary.ContainsKey(stepName))
                    {
                        _sizingCallCountStepDictionary.Add(stepName, 1);
                    }
                    else
                    {
                        _sizingCallCountStepDictionary[stepName] += 1;
                    }
                }
            }
        }

        public double SizingDuration
        {
            get { return _sizingDuration; }
            set { _sizingDuration = value; }
        }

        /// <summary>
        /// This hides rather than overrides object.ToString, so it runs only when called through
        /// this type. Format: total seconds, then the steps, e.g. "1.5s.a=0.2s.(calls=3)".
        /// </summary>
        public string ToString()
        {
            var trackingSummary = string.Format(CultureInfo.CurrentCulture, "{0:0.####}", _sizingDuration) + "s.";

            if (_sizingDurationStepDictionary.Count > 0)
            {
                var keyStepString = "";
                var separator = "";
                foreach (KeyValuePair<string, double> kvp in _sizingDurationStepDictionary)
                {
                    keyStepString += separator + kvp.Key + "=" +
                                     string.Format(CultureInfo.CurrentCulture, "{0:0.####}", kvp.Value) + "s.(calls=" +
                                     string.Format(CultureInfo.CurrentCulture, "{0}",
                                         _sizingCallCountStepDictionary[kvp.Key]) + ")";
                    separator = ",";
                }

                trackingSummary = trackingSummary + keyStepString;
            }
            return trackingSummary;
        }
    }
}
