#region Usings

using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Facade over one manual-choice controller; each Get call sets the earlier selection steps
    /// itself, so calls may come in any order, but every call overwrites the controller's previous
    /// selection.
    /// </summary>
    public class CurveManager : ICurveManager
    {
        #region Public methods

        #region ICurveManager members

        public CurveManager()
        {
        }

        #region General members

        /// <summary>
        /// Open session
        /// </summary>
        /// <param name="countryCodeIso">Country Code ISO</param>
        /// <returns>True if OK</returns>
        public bool OpenSession(string countryCodeIso)
        {
            // A second open is refused instead of resetting, so solutions built so far stay in the
            // session dictionary.
            if (isSessionOpen)
                return false;
            else
            {
                // The regulation area is set on a shared singleton, so every user of that instance
                // sees it from now on, whatever country code was passed.
                ElectricalResourcesResources.Instance.RegulationAreaSetting = "InternationalIec";
                // Opens on the industrial standard at 380; GetCBController can later swap in a
                // controller for another standard or voltage.
                controller = new SwitchgearManualChoiceController(null, SwitchgearStandardTypeOf.Industrial, 380);
                // Maps a solution Id to the kernel solution built for it, so discrimination and
                // curve updates can look up the live object behind a wrapper.
                sessionCurrentCircuitBreakerSolution = new Dictionary<Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution>();
                isSessionOpen = true;
                return true;
            }
        }


        /// <summary>
        /// Close session
        /// </summary>
        /// <returns>True if Close session opperation is a success</returns>
        public bool CloseSession()
        {
            // Closing an already closed session returns false and changes nothing.
            if (!isSessionOpen)
                return false;
            else
            {
                isSessionOpen = false;

                // After this, the session dictionary is null, so GetDiscriminationResult and
                // UpdateSolutionCurve throw NullReferenceException until OpenSession runs again.
                sessionCurrentCircuitBreakerSolution = null;

                controller = null;

                return true;
            }
        }
        #endregion

        #region Solutions research members

        /// <summary>
        /// Get Usages for the current regulationArea.
        /// </summary>
        public System.Collections.ObjectModel.Collection<UsageTypes> GetUsages()
        {
            if (!isSessionOpen)
                throw new SessionNotOpenException();

            // Same fixed list for every regulation area.
            System.Collections.ObjectModel.Collection<UsageTypes> result = new System.Collections.ObjectModel.Collection<UsageTypes>();
            result.Add(UsageTypes.Domestic);
            result.Add(UsageTypes.Industrial);
            return result;
        }

        /// <summary>
        /// Get Ranges for the current regulationArea according to the usage provided as argument.
        /// </summary>
        /// <param name="usage">Mandatory</param>
        public System.Collections.ObjectModel.Collection<string> GetRanges(UsageTypes usage)
        {
            if (!isSessionOpen)
                throw new SessionNotOpenException();

            System.Collections.ObjectModel.Collection<string> result = new System.Collections.ObjectModel.Collection<string>();

            // The usage argument is not read; the ranges come only from the controller's current
            // standard.
            foreach (var pair in controller.Range.ValueList)
            {
                result.Add(pair.Value);
            }

            return result;
        }

        /// <summary>
        /// Get BreakerDesignation (Product Reference)
        /// </summary>
        /// <param name="usage">Mandatory</param>
        /// <param name="range">Mandatory</param>
        public System.Collections.ObjectModel.Collection<string> GetBreakers(UsageTypes usage, string range)
        {
            if (!isSessionOpen)
                throw new SessionNotOpenException();

            System.Collections.ObjectModel.Collection<string> result = new System.Collections.ObjectModel.Collection<string>();

            // Setting Range re-filters the designations the controller offers, so it must be set
            // before reading them.
            controller.Range.Value = range;

            foreach (var pair in controller.BreakDeviceDesignation.ValueList)
            {
                result.Add(pair.Value);
            }

            return result;
        }

        /// <summary>
        /// Get Rating for the current regulationArea according to the range and breaker provided as arguments.
        /// </summary>
        /// <param name="usage">Mandatory</param>
        /// <param name="range">Mandatory</param>
        /// <param name="breaker">Mandatory</param>
        public System.Collections.ObjectModel.Collection<double> GetRatings(UsageTypes usage, string range, string breaker)
        {
            if (!isSessionOpen)
            {
                throw new SessionNotOpenException();
            }

            System.Collections.ObjectModel.Collection<double> result = new System.Collections.ObjectModel.Collection<double>();

            // Range must be set before designation, because each step narrows the choices for the
            // next.
            controller.Range.Value = range;
            controller.BreakDeviceDesignation.Value = breaker;

            foreach (string valString in controller.Rating.DisplayedValueStringCollection)
            {
                // Displayed strings are parsed with the current culture, so the thread culture
                // must match the one that formatted them or Parse throws FormatException.
                double val = Double.Parse(valString, System.Globalization.CultureInfo.CurrentCulture);
                result.Add(val);
            }

            return result;
        }

        /// <summary>
        /// Get Poles (Number) for the current regulationArea according to the range, breaker and rating provided as arguments.
        /// </summary>
        /// <param name="usage">Mandatory</param>
        /// <param name="range">Mandatory</param>
        /// <param name="breaker">Mandatory</param>
        /// <param name="rating">Mandatory</param>
        public System.Collections.ObjectModel.Collection<PoleTypes> GetPoles(UsageTypes usage, string range, string breaker, double rating)
        {
            if (!isSessionOpen)
                throw new SessionNotOpenException();

            System.Collections.ObjectModel.Collection<PoleTypes> result = new System.Collections.ObjectModel.Collection<PoleTypes>();

            controller.Range.Value = range;
            controller.BreakDeviceDesignation.Value = breaker;
            controller.Rating.Value = rating;

            foreach (var pair in controller.PolesCount.ValueList)
            {
                // Pole labels missing from the local table are skipped, so the result can be
                // shorter than the controller's list, or empty.
                if (stringToPoleTypesDictionary.ContainsKey(pair.Value))
                {
                    result.Add(stringToPoleTypesDictionary[pair.Value]);
                }
            }

            return result;
        }

        /// <summary>
        /// Get protections for the current regulationArea according to the range, breaker, rating and pole provided as arguments.
        /// </summary>
        /// <param name="usage">Mandatory</param>
        /// <param name="range">Mandatory</param>
        /// <param name="breaker">Mandatory</param>
        /// <param name="rating">Mandatory</param>
        /// <param name="pole">Mandatory</param>
        public System.Collections.ObjectModel.Collection<string> GetProtections(UsageTypes usage, string range, string breaker, double rating, PoleTypes pole)
        {
            if (!isSessionOpen)
                throw new SessionNotOpenException();

            System.Collections.ObjectModel.Collection<string> result = new System.Collections.ObjectModel.Collection<string>();

            controller.Range.Value = range;
            controller.BreakDeviceDesignation.Value = breaker;
            controller.Rating.Value = rating;

            // Reverse lookup in the pole table; if no label maps to the pole, PolesCount keeps its
            // earlier value.
            foreach (var pair in stringToPoleTypesDictionary)
            {
                if (pair.Value == pole)
                {
                    controller.PolesCount.Value = pair.Key;
                    break;
                }
            }

            foreach (var pair in controller.ProtectDeviceDesignation.ValueList)
            {
                result.Add(pair.Value);
            }

            return result;
        }

        /// <summary>
        /// Get protection ratings for the current regulationArea according to the range, breaker, rating, pole and protection provided as arguments.
        /// </summary>
        /// <param name="usage">Mandatory</param>
        /// <param name="range">Mandatory</param>
        /// <param name="breaker">Mandatory</param>
        /// <param name="rating">Mandatory</param>
        /// <param name="pole">Mandatory</param>
        /// <param name="protection">Mandatory</param>
        public System.Collections.ObjectModel.Collection<double> GetProtectionRating(UsageTypes usage, string range, string breaker, double rating, PoleTypes pole, string protection)
        {
            if (!isSessionOpen)
            {
                throw new SessionNotOpenException();
            }

            System.Collections.ObjectModel.Collection<double> result = new System.Collections.ObjectModel.Collection<double>();

            controller.Range.Value = range;
            controller.BreakDeviceDesignation.Value = breaker;
            controller.Rating.Value = rating;

            foreach (var pair in stringToPoleTypesDictionary)
            {
                if (pair.Value == pole)
                {
                    controller.PolesCount.Value = pair.Key;
                    break;
                }
            }

            // The protection must be set after the poles, since the choices it is checked against
            // depend on them.
            controller.ProtectDeviceDesignation.Value = protection;

            foreach (string valString in controller.ProtectionRating.DisplayedValueStringCollection)
            {
                result.Add(Double.Parse(valString, System.Globalization.CultureInfo.CurrentCulture));
            }

            return result;
        }

        /// <summary>
        /// Build a SwitchgearSolution for the current regulationArea according to the range, breaker, rating, pole, protection and protectionRating provided as arguments.
        /// </summary>
        /// <param name="usage">Mandatory</param>
        /// <param name="range">Mandatory</param>
        /// <param name="breaker">Mandatory</param>
        /// <param name="rating">Mandatory</param>
        /// <param name="pole">Mandatory</param>
        /// <param name="protection">Mandatory</param>
        /// <param name="protectionRating">Mandatory</param>
        public SwitchgearSolution GetSwitchgearSolution(UsageTypes usage, string range, string breaker, double rating, PoleTypes pole, string protection, double protectionRating)
        {
            // No session check here: with no open session, controller and dictionary are null and
            // this throws NullReferenceException instead of SessionNotOpenException.
            controller.Range.Value = range;
            controller.BreakDeviceDesignation.Value = breaker;
            controller.Rating.Value = rating;

            foreach (var pair in stringToPoleTypesDictionary)
            {
                if (pair.Value == pole)
                {
                    controller.PolesCount.Value = pair.Key;
                    break;
                }
            }
            // Protection rating comes last; the controller builds from whatever the selection
            // chain now holds.
            controller.ProtectDeviceDesignation.Value = protection;
            controller.ProtectionRating.Value = protectionRating;

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Solution solution = controller.BuildSelectedSolution();
            SwitchgearSolution result = null;
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution swSolution = solution as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution;
            if (swSolution != null)
            {
                // Add throws ArgumentException if the controller hands back an Id that is already
                // stored.
                sessionCurrentCircuitBreakerSolution.Add(solution.Id, swSolution);
                result = new SwitchgearSolution(swSolution);
            }

            // Null when the built solution is not a switchgear solution; then nothing is stored.
            return result;
        }

        #endregion

        #region Discrimination members

        /// <summary>
        /// Get discrimination result
        /// </summary>
        public DiscriminationResult GetDiscriminationResult(SwitchgearSolution upstreamSolution, SwitchgearSolution downstreamSolution, int voltage)
        {
            // Both solutions must have come from GetSwitchgearSolution in this session, or the
            // lookup throws KeyNotFoundException; note the couple takes downstream first.
            var protCouple = new ProtectionCouple(sessionCurrentCircuitBreakerSolution[downstreamSolution.Id], sessionCurrentCircuitBreakerSolution[upstreamSolution.Id], voltage);

            // Any selectivity state not listed below leaves this default: None with a limit of 0.
            DiscriminationResult result = new DiscriminationResult(DiscriminationStates.None, 0);

            switch (protCouple.Selectivity)
            {
                case SelectivityStates.Total:
                    // Full discrimination has no current limit, shown as positive infinity;
                    // NonApplicable uses negative infinity so it is told apart from None at 0.
                    result = new DiscriminationResult(DiscriminationStates.Full, Double.PositiveInfinity);
                    break;
                case SelectivityStates.Limited:
                    result = new DiscriminationResult(DiscriminationStates.Partial, protCouple.SelectivityLimit);
                    break;
                case SelectivityStates.NonApplicable:
                    result = new DiscriminationResult(DiscriminationStates.None, Double.NegativeInfinity);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Update SRP solution about switchgearSolution
        /// </summary>
        public void UpdateSolutionCurve(SwitchgearSolution switchgearSolution)
        {
            // Unknown Ids are ignored silently; the wrapper keeps its old curve.
            if (sessionCurrentCircuitBreakerSolution.ContainsKey(switchgearSolution.Id))
            {
                // Settings are pushed into the kernel solution first; the curve is rebuilt only
                // when UpdateParameter returns true.
                switchgearSolution.UpdateSolutionParameter(sessionCurrentCircuitBreakerSolution[switchgearSolution.Id]);  
                if (sessionCurrentCircuitBreakerSolution[switchgearSolution.Id].UpdateParameter())
                {
                    switchgearSolution.UpdateDatasFromSrpSolution(sessionCurrentCircuitBreakerSolution[switchgearSolution.Id]);
                }
            }
        }
        #endregion

        #region MTC members
        /// <summary>
        /// Get a controller to manage CB by standard
        /// </summary>
        public bool GetCBController(int voltage, UsageTypes standardType)
        {
            // Replacing the controller drops the current selection but keeps solutions already
            // built.
            if (isSessionOpen)
            {
                if (standardType == UsageTypes.Domestic)
                {
                    controller = new SwitchgearManualChoiceController(null, SwitchgearStandardTypeOf.Household, voltage);
                }
                else
                {
                    controller = new SwitchgearManualChoiceController(null, SwitchgearStandardTypeOf.Industrial, voltage);
                }
                return true;
            }
            else return false;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Keys are the pole labels the controller lists; GetPoles and the reverse lookups rely on
        /// labels and enum values both being unique.
        /// </summary>
        private static Dictionary<string, PoleTypes> initPoleDictionary()
        {
            Dictionary<string, PoleTypes> result = new Dictionary<string, PoleTypes>();
            result.Add("1P1d", PoleTypes.Poles_1P1d);
            result.Add("2P1d", PoleTypes.Poles_2P1d);
            result.Add("2P2d", PoleTypes.Poles_2P2d);
            result.Add("3P3d", PoleTypes.Poles_3P3d);
            result.Add("4P3d", PoleTypes.Poles_4P3d);
            result.Add("4P3d+Nr", PoleTypes.Poles_4P3dNr);
            result.Add("4P3d+Ns", PoleTypes.Poles_4P3dNs);
            result.Add("4P4d", PoleTypes.Poles_4P4d);
            return result;
        }
        #endregion

        #endregion

        #endregion


        #region Fields

        private bool isSessionOpen;

        private SwitchgearManualChoiceController controller;

        private Dictionary<Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution> sessionCurrentCircuitBreakerSolution;

        /// <summary>
        /// Built once per type and shared by all instances, read only after that.
        /// </summary>
        private static Dictionary<string, PoleTypes> stringToPoleTypesDictionary = initPoleDictionary();
        #endregion

    }
}
