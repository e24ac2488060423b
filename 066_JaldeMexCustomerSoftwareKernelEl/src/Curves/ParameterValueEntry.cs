using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Class containing physical parameter values
    /// </summary>
    [Serializable]
    public class ParameterValueEntry
    {
        #region Fields
        
        /// <summary>
        /// Dictionary containing for thresholds Long delay parameters
        /// </summary>
        Dictionary<ParameterSymbol, double> longDelayParameters;

        /// <summary>
        /// Dictionary containing for thresholds Short delay parameters
        /// </summary>
        Dictionary<ParameterSymbol, double> shortDelayParameters;

        /// <summary>
        /// Dictionary containing for thresholds Instantaneous delay parameters
        /// </summary>
        Dictionary<ParameterSymbol, double> instantaneousDelayParameters;
        #endregion

        #region Methods

        /// <summary>
        /// Add of replace the value of a long delay parameter
        /// </summary>
        /// <param name="parameterSymbol">Symbol name</param>
        /// <param name="value">Value</param>
        public void AddLongParameter(ParameterSymbol parameterSymbol, double value)
        {
            // Adding a symbol that is already present replaces its value, so each symbol holds at
            // most one value per table.
            if (!longDelayParameters.ContainsKey(parameterSymbol))
            {
                longDelayParameters.Add(parameterSymbol, value);
            }
            else
            {
                longDelayParameters[parameterSymbol] = value;
            }
        }

        /// <summary>
        /// Get value of a long delay parameter
        /// </summary>
        /// <param name="parameterSymbol">Parameter symbol name</param>
        /// <returns>The parameter value if found otherwise Double.NaN</returns>
        public double GetLongParameter(ParameterSymbol parameterSymbol)
        {
            // A missing symbol returns NaN and does not throw; callers test it with double.IsNaN.
            if (longDelayParameters.ContainsKey(parameterSymbol))
            {
                return longDelayParameters[parameterSymbol];
            }
            return Double.NaN;
        }

        /// <summary>
        /// Add of replace the value of a short delay parameter
        /// </summary>
        /// <param name="parameterSymbol">Symbol name</param>
        /// <param name="value">Value</param>
        public void AddShortParameter(ParameterSymbol parameterSymbol, double value)
        {
            if(!shortDelayParameters.ContainsKey(parameterSymbol))
            {
                shortDelayParameters.Add(parameterSymbol, value);
            }
            else
            {
                shortDelayParameters[parameterSymbol] = value;
            }
        }

        /// <summary>
        /// Get value of a short delay parameter
        /// </summary>
        /// <param name="parameterSymbol">Parameter symbol name</param>
        /// <returns>The parameter value if found otherwise Double.NaN</returns>
        public double GetShortParameter(ParameterSymbol parameterSymbol)
        {
            // NaN marks a missing short parameter; the IsdFactor display relies on this to choose
            // which factors to show.
            if (shortDelayParameters.ContainsKey(parameterSymbol))
            {
                return shortDelayParameters[parameterSymbol];
            }
            return Double.NaN;
        }

        /// <summary>
        /// Add of replace the value of a instantaneous parameter
        /// </summary>
        /// <param name="parameterSymbol">Symbol name</param>
        /// <param name="value">Value</param>
        public void AddInstantaneousParameter(ParameterSymbol parameterSymbol, double value)
        {
            if(!instantaneousDelayParameters.ContainsKey(parameterSymbol))
            {
                instantaneousDelayParameters.Add(parameterSymbol, value);
            }
            else
            {
                instantaneousDelayParameters[parameterSymbol] = value;
            }
        }

        /// <summary>
        /// Get value of a instantaneous parameter
        /// </summary>
        /// <param name="parameterSymbol">Parameter symbol name</param>
        /// <returns>The parameter value if found otherwise Double.NaN</returns>
        public double GetInstantaneousParameter(ParameterSymbol parameterSymbol)
        {
            if (instantaneousDelayParameters.ContainsKey(parameterSymbol))
            {
                return instantaneousDelayParameters[parameterSymbol];
            }
            return Double.NaN;
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterValueEntry()
        {
            // All three tables are created here, so the Add and Get methods never meet a null
            // table.
            this.longDelayParameters = new Dictionary<ParameterSymbol, double>();
            this.shortDelayParameters = new Dictionary<ParameterSymbol, double>();
            this.instantaneousDelayParameters = new Dictionary<ParameterSymbol, double>();
        }
    }
}
