/*
 * Turns catalogue curve data into kernel protection functions and tripping curves for circuit
 * breakers, fuse combination units and MV protection solutions. Each GetCurves overload fills a
 * search parameter from the solution and asks CurveSearch for curve data. For each curve found,
 * CreateWithSettings picks a protection function topology from the fragment settings.
 * AddTrippingCurveToProtectionFunction then converts the API fragments into kernel fragments by
 * storage type and attaches the resulting tripping curve. The function is then subscribed,
 * initialized and added to the owning device's collection. A circuit breaker with a thermal relay
 * gets both curves combined under one ThermalRelayProtectionFunction. The remaining helpers map
 * data type strings to parameters, symbols and types, and translate between the two thermal class
 * enums.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using fsResx = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Holds only static members; with the constructor private, no instance can be created.
    /// </summary>
    public sealed class TrippingCurveRuntimeDatabase
    {
        /// <summary>
        /// Private so callers use the static members and cannot construct the class.
        /// </summary>
        private TrippingCurveRuntimeDatabase()
        {
        }

        /// <summary>
        /// Addition of the ANSI51/50 LV protection functions to Circuit Breaker and Fuse Combination Unit solutions.
        /// </summary>
        /// <param name="solution"> Switchgear Solution the curves are added to (Circuit Breaker or Fuse Combination Unit).</param>
        /// <param name="magneticOnly">Indicates if the device is Magnetic Only.</param>
        /// <param name="thermalRelaySolution">The thermal relay solution.</param>
        /// <param name="thermalRelayStartClass">The thermal relay start class.</param>
        public static void AddANSI5051LVProtectionFunctions(SwitchgearSolution solution, bool magneticOnly,
            ThermalRelaySolution thermalRelaySolution, ThermalRelayStartClass thermalRelayStartClass)
        {
            // Dispatches on the runtime type. Any other SwitchgearSolution subtype, or null,
            // matches neither test and gets no curves. The curve data returned by GetCurves is
            // discarded here; only the protection functions it stores on the device matter to this
            // caller.
            if (solution is CircuitBreakerSolution)
            {
                // The cast succeeds because of the type test above. The magnetic-only flag and
                // thermal relay arguments are passed through unchanged.
                GetCurves((CircuitBreakerSolution)solution, magneticOnly, thermalRelaySolution, thermalRelayStartClass);
            }
            else if (solution is FuseCombinationUnitSolution)
            {
                // The fuse overload takes no magnetic-only or thermal relay input, so those three
                // arguments are ignored for fuse combination units.
                GetCurves((FuseCombinationUnitSolution)solution);
            }
        }

        /// <summary>
        /// Addition of the ANSI51 MV protection functions to MV Protection solution.
        /// </summary>
        /// <param name="solution"> MV Protection Solution the curves are added to.</param>
        public static void AddANSI5051LVProtectionFunctions(MVProtectionSolution solution)
        {
            // Forwards to the MV GetCurves overload and drops its return value. The result that
            // matters is the protection function added to the solution's own collection.
            GetCurves(solution);
        }

        /// <summary>
        /// Get the curves (if any) for a circuit breaker.
        /// </summary>
        /// <param name="cbSolution">Must be a circuit breaker solution</param>
        /// <param name="magneticOnly">Indicates if the device is Magnetic Only.</param>
        /// <param name="thermalRelaySolution">An optional thermal relay solution</param>
        /// <param name="thermalRelayStartClass">Start class to use for the thermal protection curves in case none where given in the solution</param>
        /// <returns>the curves for the cb.</returns>
        public static CurveSolutionData GetCurves(CircuitBreakerSolution cbSolution, bool magneticOnly,
            ThermalRelaySolution thermalRelaySolution, ThermalRelayStartClass thermalRelayStartClass)
        {
            // default parameters
            CurveSolutionData curveBlock = null;
            // Both stay null unless a breaker curve is found. In that case the method returns null
            // and adds nothing to the trip unit.
            IProtectionFunction protectionFunction = null;

            // parameter for the circuit breaker
            CircuitBreakerCurveParameter cbParameter = new CircuitBreakerCurveParameter();

            // Get the breaker and trip unit id from the circuit breaker solutions
            cbParameter.BreakerId = cbSolution.BddBreakerId;
            // The breaker and trip unit database ids from the solution are the keys of the
            // catalogue search.
            cbParameter.TripUnitId = cbSolution.BddTripUnitId;

            // get the trip unit designation and rating
            cbParameter.TripUnitDesignation = cbSolution.IProtectDevice.Designation.Value;
            // The trip unit's phase rating, read from its InPhase value, is sent with the
            // designation so the search can select the matching curve.
            cbParameter.TripUnitRating = cbSolution.IProtectDevice.TripUnitComponent.InPhase.Value;

            // A start class is forced only when there is no relay solution and the class is not
            // None. With a relay solution, the relay's own curve supplies the thermal part, and
            // ThermalClass keeps the parameter's default.
            if ((thermalRelaySolution == null) && (thermalRelayStartClass != ThermalRelayStartClass.None))
            {
                cbParameter.ThermalClass = thermalRelayStartClass;
            }

            // Get the plug relation; since this is from an ANSI550 function, always use "Std" for
            // non-magnetic-only breakers. For magnetic only, use "Off" since no thermal will be returned.
            if (magneticOnly == true)
            {
                cbParameter.PlugType = "Off";
            }
            else
            {
                cbParameter.PlugType = "Std";
            }

            // Kept so the final protection function, either combined or breaker-only, can be added
            // to the trip unit's collection at the end.
            TripUnit tripUnit = cbSolution.IProtectDevice.TripUnitComponent;
            CurveSolutionData thermalCurveSolution = null;
            IProtectionFunction thermalProtection = null;
            ITrippingCurve thermalRelayTrippingCurve = null;
            // The relay curve is searched only when a relay solution is given. Its database id is
            // the only search key used.
            if (thermalRelaySolution != null)
            {
                ThermalRelayCurveParameter parameter = new ThermalRelayCurveParameter();
                parameter.ThermalRelayId = thermalRelaySolution.ThermalRelayDatabaseId;

                // The search may return null. Then no thermal protection is built, and the breaker
                // curve is used alone further down.
                thermalCurveSolution = CurveSearch.GetThermalRelayCurve(parameter);
            }

            if (thermalCurveSolution != null)
            {
                // The relay protection is sized with the breaker solution's protection rating, so
                // relay and breaker curves share the same reference current. It is typed Settable,
                // not ANSI 50/51.
                thermalProtection = CreateWithSettings(thermalCurveSolution,
                        cbSolution.IProtectRating.Value);
                thermalProtection.Type = ProtectionFunctionType.Settable;
                // The relay tripping curve is kept because the combined ThermalRelayTrippingCurve
                // needs it below.
                thermalRelayTrippingCurve = AddTrippingCurveToProtectionFunction(cbSolution,
                    thermalCurveSolution, thermalProtection);
                // Subscribe comes before Initialize. Every protection function in this file
                // follows this order.
                thermalProtection.Subscribe();
                thermalProtection.Initialize();
            }

            // The breaker curve is searched even when a relay curve was found, since the combined
            // function needs both.
            CurveSolutionData cbCurve = CurveSearch.GetCircuitBreakerCurve(cbParameter);

            IProtectionFunction defaultProtection = null;
            ITrippingCurve defaultTrippingCurve = null;
            // Without breaker curve data, nothing further is built. The method then returns null,
            // even if a relay curve was found.
            if (cbCurve != null)
            {
                // The breaker protection uses the same protection rating as the relay protection
                // and carries the ANSI 50/51 type.
                defaultProtection = CreateWithSettings(cbCurve,
                    cbSolution.IProtectRating.Value);
                defaultProtection.Type = ProtectionFunctionType.Ansi_50_51;
                defaultTrippingCurve = AddTrippingCurveToProtectionFunction(cbSolution,
                    cbCurve, defaultProtection);

                // When the component's displayed application value contains "Motor", the
                // long-delay thermal setting is aligned to the trip class after the curve is
                // attached. The curve must already exist because the setting is reached through
                // the tripping curve.
                if (cbSolution.IProtectDevice.IProtectComponent.Applications.DisplayedValue.Contains("Motor"))
                {
                    defaultProtection.TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelayToTripClass();
                }

                // The breaker protection is subscribed and initialized before any combined
                // function is built around it.
                defaultProtection.Subscribe();
                defaultProtection.Initialize();
            }

            // A combined function needs both curves. A relay curve without a breaker curve falls
            // through, and nothing is stored.
            if (cbCurve != null)
            {
                if (thermalCurveSolution != null)
                {
                    // create protection function as a thermall protection function
                    ThermalRelayProtectionFunction fatherProtection = new ThermalRelayProtectionFunction(thermalProtection, defaultProtection);
                    // The combined function takes the ANSI 50/51 type. The inner relay protection
                    // stays Settable.
                    fatherProtection.Type = ProtectionFunctionType.Ansi_50_51;
                    // create tripping curve as a thermall relay tripping curve
                    ThermalRelayTrippingCurve trippingCurve = new ThermalRelayTrippingCurve(thermalRelayTrippingCurve, defaultTrippingCurve);
                    // The combined tripping curve wraps the relay curve and the breaker curve. It
                    // is assigned before Subscribe and Initialize so they see the final curve.
                    fatherProtection.TrippingCurve = trippingCurve;
                    // Subscribe and initialize the newly created protection function.
                    fatherProtection.Subscribe();
                    fatherProtection.Initialize();
                    // The relay protection is subscribed and initialized again, this time after
                    // the combined function has been set up around it.
                    thermalProtection.Subscribe();
                    thermalProtection.Initialize();
                    // In the combined case, the relay's curve data is returned instead of the
                    // breaker's, and StorageCurve on the solution is left unchanged.
                    curveBlock = thermalCurveSolution;
                    protectionFunction = fatherProtection;
                }
                else
                {
                    curveBlock = cbCurve;
                    protectionFunction = defaultProtection;
                    // The solution records the breaker curve's storage type only in the
                    // breaker-only case.
                    cbSolution.StorageCurve = cbCurve.StorageType;
                }
            }

            if (protectionFunction != null)
            {
                // Only the top-level function, combined or breaker-only, is added to the trip
                // unit. The inner relay and breaker functions are reached only through the
                // combined one.
                tripUnit.ProtectionFunctionCollection.Add(protectionFunction);
            }

            // Null when no breaker curve was found. Otherwise this is the relay curve data
            // (combined case) or the breaker curve data.
            return curveBlock;
        }


        /// <summary>
        /// get the curves (if any) of a fuse combination unit
        /// </summary>
        /// <param name="fuseSolution">must be a fuse combination unit solution</param>
        /// <returns></returns>
        public static CurveSolutionData GetCurves(FuseCombinationUnitSolution fuseSolution)
        {
            // default parameter
            CurveSolutionData curveBlock = null;

            // build parameter for phase fuse
            FuseCurveParameter fuseParameter = new FuseCurveParameter();

            // The phase fuse is looked up by its own fuse id. The neutral fuse is searched
            // separately below.
            fuseParameter.FuseId = fuseSolution.PhaseFuseId;
            curveBlock = CurveSearch.GetFuseCurve(fuseParameter);

            // If no phase curve is found, the phase fuse gets no protection function, but the
            // neutral fuse is still processed.
            if (curveBlock != null)
            {
                // create protection function with settings
                IProtectionFunction protectionFunction = CreateWithSettings(curveBlock,
                    fuseSolution.PhaseRating);
                // Fuse protections are typed Settable, like the relay protection in the breaker
                // overload.
                protectionFunction.Type = ProtectionFunctionType.Settable;

                // add tripping curve to the protection function
                AddTrippingCurveToProtectionFunction(fuseSolution, curveBlock, protectionFunction);

                // subscribe and initialize
                protectionFunction.Subscribe();
                protectionFunction.Initialize();

                // The phase protection goes into the phase fuse's collection, not into a shared
                // collection on the combination unit.
                fuseSolution.PhaseFuse.ProtectionFunctionCollection.Add(protectionFunction);
            }

            // if the combination unit has a neutral fuse
            if (fuseSolution.HasNeutralFuse)
            {
                // build parameter for neutral fuse
                fuseParameter = new FuseCurveParameter();
                // A fresh parameter is built for the neutral fuse id, so no field carries over
                // from the phase search.
                fuseParameter.FuseId = fuseSolution.NeutralFuseId;

                // Overwrites curveBlock, so with a neutral fuse the method returns the neutral
                // result. If the phase curve is found but the neutral search returns null, the
                // method returns null even though the phase fuse got its protection function.
                curveBlock = CurveSearch.GetFuseCurve(fuseParameter);
                if (curveBlock != null)
                {
                    // create protection function with settings
                    IProtectionFunction protectionFunction = CreateWithSettings(curveBlock,
                        fuseSolution.NeutralRating);
                    protectionFunction.Type = ProtectionFunctionType.Settable;

                    // add tripping curve to the protection function
                    AddTrippingCurveToProtectionFunction(fuseSolution, curveBlock, protectionFunction);

                    // subscribe and initialize
                    protectionFunction.Subscribe();
                    protectionFunction.Initialize();

                    // The neutral protection is sized on the neutral rating and stored in the
                    // neutral fuse's collection.
                    fuseSolution.NeutralFuse.ProtectionFunctionCollection.Add(protectionFunction);
                }
            }

            // Without a neutral fuse this is the phase curve data. With one, it is the neutral
            // curve data or null.
            return curveBlock;
        }

        /// <summary>
        /// Gets the curves.
        /// </summary>
        /// <param name="mvProtectionSolution">The MV protection solution</param>
        /// <returns>The curves (if any) of a MV protection solution.</returns>
        public static CurveSolutionData GetCurves(MVProtectionSolution mvProtectionSolution)
        {
            // default parameter
            CurveSolutionData curveBlock = null;

            // build parameter for phase fuse
            MVFuseCurveParameter fuseParameter = new MVFuseCurveParameter();

            // The MV solution's database id is passed as the fuse id of an MV-specific parameter,
            // and the same GetFuseCurve search name is used as for LV fuses.
            fuseParameter.FuseId = mvProtectionSolution.BddId;
            curveBlock = CurveSearch.GetFuseCurve(fuseParameter);

            if (curveBlock != null)
            {
                // create protection function with settings
                IProtectionFunction protectionFunction = CreateWithSettings(curveBlock,
                    mvProtectionSolution.Rating);
                protectionFunction.Type = ProtectionFunctionType.Settable;

                // add tripping curve to the protection function
                AddTrippingCurveToProtectionFunction(mvProtectionSolution, curveBlock, protectionFunction);

                // subscribe and initialize
                protectionFunction.Subscribe();
                protectionFunction.Initialize();

                // MV protection solutions keep their protection functions directly in their own
                // collection.
                mvProtectionSolution.ProtectionFunctionCollection.Add(protectionFunction);
            }

            return curveBlock;
        }

        /// <summary>
        /// from an IHasCurves in the kernel (e.g. CircuitBreaker, NSX or Fusegear) and a CurveSolutionData many business data, it creates
        /// a TrippingCurve containing some fragment ( and eventually some parameters.)
        /// </summary>
        /// <param name="hasCurve">the kernel object that needs curves.</param>
        /// <param name="curveSolution">the data to convert into a TrippingCurve filled with fragment.</param>
        /// <param name="protectionFunction">the protectionFunction to compute and add the TrippingCurve.</param>
        /// <returns>the new tripping curve</returns>
        private static ITrippingCurve AddTrippingCurveToProtectionFunction(IHasCurves hasCurve, CurveSolutionData curveSolution,
            IProtectionFunction protectionFunction)
        {
            // Conversion runs first because the kernel type of the first converted fragment
            // decides which tripping curve class is created.
            FragmentCollection curveFragmentCollection = GetCurveFragments(curveSolution);
            if (curveFragmentCollection.Count == 0)
            {
                // A curve needs at least one fragment. An empty conversion result throws before
                // any curve is created or assigned.
                throw new NotSupportedException("Can not add a tripping curve with no fragments");
            }

            // get the curve to shape.
            ITrippingCurve trippingCurve = InstanciateTrippingCurve(hasCurve, curveSolution, curveFragmentCollection);

            //add parameter which are not binded to a fragments.
            foreach (CurveModuleData data in curveSolution.CommonDataForAllFragments)
            {
                // Curve-wide data becomes parameters of the tripping curve itself. Data types that
                // ConvertCurveModuleDataToParameter does not handle come back as null and are
                // skipped.
                Parameter parameter = ConvertCurveModuleDataToParameter(data);
                if (parameter != null)
                {
                    // The curve-wide parameters are added before the fragments, so they are in
                    // place when each fragment is appended.
                    trippingCurve.ParameterCollection.Add(parameter);
                }
            }

            // use the instance of the tripping curve to add the computed fragments.
            foreach (Fragment fragment in curveFragmentCollection)
            {
                // The converted fragments are added in the order of the API fragments.
                trippingCurve.FragmentCollection.Add(fragment);
            }

            // return and set the new tripping curve in the ProtectionFunction
            return protectionFunction.TrippingCurve = trippingCurve;
        }

        /// <summary>
        /// Instanciate the correct ITripping curve type.
        /// </summary>
        /// <param name="hasCurve">the kernel object that needs curves.</param>
        /// <param name="curveSolution">the data to convert into a TrippingCurve filled with fragment.</param>
        /// <param name="fragmentCollection">The already computed fragments</param> 
        /// <returns></returns>
        private static ITrippingCurve InstanciateTrippingCurve(IHasCurves hasCurve, CurveSolutionData curveSolution, FragmentCollection fragmentCollection)
        {
            // Only the first fragment is inspected, so all fragments in the collection are
            // expected to be of the same kind.
            ITrippingCurve trippingCurve = null;

            // Equation fragments, created as EquationThermalMagneticFragment and held as
            // ThermalMagneticFragment, also pass this test and get a thermal-magnetic curve.
            if (fragmentCollection[0] is ThermalMagneticFragment)
            {
                trippingCurve = new ThermalMagneticTrippingCurve(hasCurve);
            }
            else if (fragmentCollection[0] is ElectronicFragment)
            {
                trippingCurve = new ElectronicTrippingCurve(hasCurve);
            }
            else if (fragmentCollection[0] is ArgosFragment)
            {
                // The Argos branch expects hasCurve to be a CircuitBreakerSolution. Its trip unit
                // designation and phase rating, together with the curve's setting type, make up
                // the trip unit definition.
                CircuitBreakerSolution cbSolution = hasCurve as CircuitBreakerSolution;
                ArgosTripUnitDefinition tripUnitDefinition = new ArgosTripUnitDefinition(cbSolution.IProtectDevice.Designation.Value,
                    cbSolution.IProtectDevice.TripUnitComponent.InPhase.Value, curveSolution.SettingType);
                // Unlike the other two curve kinds, the Argos curve also receives the raw curve
                // data and the trip unit definition.
                trippingCurve = new ArgosTrippingCurve(curveSolution, hasCurve, tripUnitDefinition);
            }
            else
            {
                // Any other fragment class throws, so new fragment kinds need a branch here.
                throw new NotSupportedException("Unknown fragment type");
            }

            return trippingCurve;
        }

        /// <summary>
        /// Dispatch the conversion of ApiData fragments into kernel fragments
        /// </summary>
        /// <param name="apiCurveSolution">APISolution</param>
        /// <returns>The converted fragment collection.</returns>
        private static FragmentCollection GetCurveFragments(CurveSolutionData apiCurveSolution)
        {
            // The initial empty collection is replaced in every case that does not throw.
            FragmentCollection fragmentCollection = new FragmentCollection();

            switch (apiCurveSolution.StorageType)
            {
                case CurveStorage.Electronics:
                    fragmentCollection = ConvertApiDataFragmentsToKernelElectronicFragment(apiCurveSolution);
                    break;
                case CurveStorage.Argos:
                    fragmentCollection = ConvertApiDataFragmentsToArgosFragment(apiCurveSolution);
                    break;
                case CurveStorage.ThermalMagnetic:
                    fragmentCollection = ConvertApiDataFragmentsToKernelThermalMagneticFragment(apiCurveSolution);
                    break;
                // ProMag data, and the point and coefficient curves the catalogue search builds
                // (plain and equation fragments), use the thermal-magnetic conversion.
                case CurveStorage.ProMag:
                case CurveStorage.Point:
                case CurveStorage.Coef:
                    fragmentCollection = ConvertApiDataFragmentsToKernelThermalMagneticFragment(apiCurveSolution);
                    break;
                default:
                    // A storage type not listed above throws an ArgumentException naming the
                    // value, before any fragment is built.
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unexpected StorageType : '{0}'", apiCurveSolution.StorageType), "apiCurveSolution");
            }

            return fragmentCollection;
        }

        /// <summary>
        /// Converts ApiData fragments into a kernel thermal magnetic Fragment.
        /// </summary>
        /// <param name="apiCurveSolution"></param>
        /// <returns>FragmentModuleCollection</returns>
        private static FragmentCollection ConvertApiDataFragmentsToKernelThermalMagneticFragment(
            CurveSolutionData apiCurveSolution)
        {
            // Raises the log indentation for the conversion. The matching Unindent runs after the
            // loop.
            Logger.Indent();

            FragmentCollection fragmentCollection = new FragmentCollection();
            // Builds exactly one kernel fragment per API fragment, in the same order, so index i
            // refers to the same fragment on both sides.
            for (int i = 0; i < apiCurveSolution.Fragments.Count; i++)
            {
                ThermalMagneticFragment curveFragment = null;

                // Equation fragments get a low and a high equation, built from the Low and High
                // constant sets and both sized on the fragment rating.
                EquationCurveDataFragment eqCurveDataFragment = apiCurveSolution.Fragments[i] as EquationCurveDataFragment;

                if (eqCurveDataFragment != null)
                {
                    // Build ThermalMagneticProtectionFunction from data fragment
                    Collection<Constant> equationMinConstants = new Collection<Constant>();
                    // A, B and C are taken as given. Isd is the rating, while Ir2 and IMagMin are
                    // factors times the rating. For example, a rating of 100 with LowIMaxFactor
                    // 1.05 gives Ir2 = 105, and LowIMinFactor 8 gives IMagMin = 800.
                    equationMinConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.A.ToString(),
                        eqCurveDataFragment.LowA, ThermalMagneticEquationConstantSymbol.A.ToString()));
                    equationMinConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.B.ToString(),
                        eqCurveDataFragment.LowB, ThermalMagneticEquationConstantSymbol.B.ToString()));
                    equationMinConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.C.ToString(),
                        eqCurveDataFragment.LowC, ThermalMagneticEquationConstantSymbol.C.ToString()));
                    equationMinConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.Isd.ToString(),
                        eqCurveDataFragment.Rating, ThermalMagneticEquationConstantSymbol.Isd.ToString()));
                    equationMinConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.Ir2.ToString(),
                        eqCurveDataFragment.LowIMaxFactor * eqCurveDataFragment.Rating, ThermalMagneticEquationConstantSymbol.Ir2.ToString()));
                    equationMinConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.IMagMin.ToString(),
                        eqCurveDataFragment.LowIMinFactor * eqCurveDataFragment.Rating, ThermalMagneticEquationConstantSymbol.IMagMin.ToString()));
                    ThermalMagneticEquation equationMin = new ThermalMagneticEquation(equationMinConstants);

                    // Mirrors the low set with the High values. Isd stays the plain rating, as in
                    // the low equation.
                    Collection<Constant> equationMaxConstants = new Collection<Constant>();
                    equationMaxConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.A.ToString(),
                        eqCurveDataFragment.HighA, ThermalMagneticEquationConstantSymbol.A.ToString()));
                    equationMaxConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.B.ToString(),
                        eqCurveDataFragment.HighB, ThermalMagneticEquationConstantSymbol.B.ToString()));
                    equationMaxConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.C.ToString(),
                        eqCurveDataFragment.HighC, ThermalMagneticEquationConstantSymbol.C.ToString()));
                    equationMaxConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.Isd.ToString(),
                        eqCurveDataFragment.Rating, ThermalMagneticEquationConstantSymbol.Isd.ToString()));
                    equationMaxConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.Ir2.ToString(),
                        eqCurveDataFragment.HighIMaxFactor * eqCurveDataFragment.Rating,
                        ThermalMagneticEquationConstantSymbol.Ir2.ToString()));
                    equationMaxConstants.Add(new Constant(ThermalMagneticEquationConstantSymbol.IMagMin.ToString(),
                        eqCurveDataFragment.HighIMinFactor * eqCurveDataFragment.Rating,
                        ThermalMagneticEquationConstantSymbol.IMagMin.ToString()));
                    ThermalMagneticEquation equationMax = new ThermalMagneticEquation(equationMaxConstants);

                    // The equation fragment keeps both equations, so it can describe the band
                    // between the low and high bound.
                    curveFragment = new EquationThermalMagneticFragment(equationMin, equationMax);

                    // Recompute IMagMin for EquationCurveDataFragment in order to evaluate them with upper bound of tole,
                    // in case it overlap IRMinSdFactor
                    eqCurveDataFragment.LowIMinFactor = equationMin.GetCurrent(10000) / eqCurveDataFragment.Rating; //10000 random high value
                    eqCurveDataFragment.HighIMinFactor = equationMax.GetCurrent(10000) / eqCurveDataFragment.Rating; //10000 random high value

                    // Replaces PointsMax on the API fragment with two points. Each point's x is a
                    // factor of the rating and its y is the equation's time delay at factor times
                    // rating. FillWrap then copies these points into the high wrap.
                    List<CurvePoint> pointsMax = new List<CurvePoint>();
                    pointsMax.Add(new CurvePoint(eqCurveDataFragment.HighIMinFactor,
                        equationMax.GetTimeDelay(eqCurveDataFragment.HighIMinFactor * eqCurveDataFragment.Rating))); // Ir2
                    pointsMax.Add(new CurvePoint(eqCurveDataFragment.HighIMaxFactor,
                        equationMax.GetTimeDelay(eqCurveDataFragment.HighIMaxFactor * eqCurveDataFragment.Rating))); //Ir1
                    eqCurveDataFragment.PointsMax = pointsMax;

                    // Same two-point construction for the low bound, which FillWrap later copies
                    // into the low wrap.
                    List<CurvePoint> pointsMin = new List<CurvePoint>();
                    pointsMin.Add(new CurvePoint(eqCurveDataFragment.LowIMinFactor,
                        equationMin.GetTimeDelay(eqCurveDataFragment.LowIMinFactor * eqCurveDataFragment.Rating))); // Ir2
                    pointsMin.Add(new CurvePoint(eqCurveDataFragment.LowIMaxFactor,
                        equationMin.GetTimeDelay(eqCurveDataFragment.LowIMaxFactor * eqCurveDataFragment.Rating))); //Ir1
                    eqCurveDataFragment.PointsMin = pointsMin;
                }
                else if (apiCurveSolution.Fragments[i] != null)
                {
                    // Non-equation fragments become plain thermal-magnetic fragments, whose wraps
                    // come straight from the catalogue points.
                    curveFragment = new ThermalMagneticFragment();
                }
                else
                {
                    // A null entry in the fragment list throws.
                    throw new NotSupportedException();
                }

                // Get modules into fragment
                CurveDataFragment fragment = null;
                if (i < apiCurveSolution.Fragments.Count)
                {
                    fragment = apiCurveSolution.Fragments[i];
                    // The label defaults to empty. When a code exists, it is replaced by the
                    // resource string keyed "Fragments." followed by the fragment code.
                    curveFragment.Label = "";
                    if (fragment.Code != null)
                    {
                        curveFragment.Label = ElectricalEquipmentResources.Instance.Dictionary.GetString("Fragments." + fragment.Code.FragmentCode);
                    }
                    curveFragment.CanBeInhibited = fragment.CanDisableFragment;
                    // Maps the API fragment type to the kernel enum. An unlisted value throws.
                    curveFragment.Type = ConvertCurveFragmentToFragmentTypeEnum(fragment.Type);
                }

                // A new wrap is created for each fragment. Its high list is filled from PointsMax
                // and its low list from PointsMin, including any points rewritten above for
                // equation fragments.
                curveFragment.MaxAdjustmentWrap = new ThermalMagneticWrap();
                FillWrap(apiCurveSolution.Fragments[i].PointsMax, curveFragment.MaxAdjustmentWrap.PointListHighWrap);
                FillWrap(apiCurveSolution.Fragments[i].PointsMin, curveFragment.MaxAdjustmentWrap.PointListLowWrap);

                if (fragment != null)
                {
                    foreach (CurveFragmentModule module in fragment.Module)
                    {
                        foreach (CurveModuleData data in module.Data)
                        {
                            // Each module's data is tried as a parameter. Unhandled data types are
                            // skipped, and a K or KAsV parameter may set the fragment's threshold
                            // label.
                            Parameter parameter = ConvertCurveModuleDataToParameter(data);
                            if (parameter != null)
                            {
                                curveFragment.ParameterCollection.Add(parameter);
                                FillThresholdLabel(curveFragment, data, parameter);
                            }
                        }
                    }
                }
                // Added in API order, which AddTrippingCurveToProtectionFunction keeps when it
                // copies the fragments into the curve.
                fragmentCollection.Add(curveFragment);
            }

            Logger.Unindent();

            return fragmentCollection;
        }

        /// <summary>
        /// Converts ApiData fragments into a kernel argos Fragment.
        /// </summary>
        /// <param name="apiCurveSolution"></param>
        /// <returns>FragmentCollection</returns>
        private static FragmentCollection ConvertApiDataFragmentsToArgosFragment(
            CurveSolutionData apiCurveSolution)
        {
            // Indentation is raised for the Argos conversion and lowered again after the point
            // lists are filled.
            Logger.Indent();

            FragmentCollection fragmentCollection = new FragmentCollection();
            for (int i = 0; i < apiCurveSolution.Fragments.Count; i++)
            {
                // Every API fragment becomes an ArgosFragment, whatever its content. This keeps
                // the index match that UpdateArgosPointCollection relies on.
                ArgosFragment curveFragment = new ArgosFragment();
                CurveDataFragment fragment = null;
                // Get modules into fragment
                if (i < apiCurveSolution.Fragments.Count)
                {
                    fragment = apiCurveSolution.Fragments[i];
                    curveFragment.Label = "";
                    if (fragment.Code != null)
                    {
                        // The label lookup uses the same resource key scheme as the
                        // thermal-magnetic conversion.
                        curveFragment.Label = ElectricalEquipmentResources.Instance.Dictionary.GetString("Fragments." + fragment.Code.FragmentCode);
                    }
                    curveFragment.CanBeInhibited = fragment.CanDisableFragment;
                    curveFragment.Type = ConvertCurveFragmentToFragmentTypeEnum(fragment.Type);
                }

                if (fragment != null)
                {
                    foreach (CurveFragmentModule module in fragment.Module)
                    {
                        foreach (CurveModuleData data in module.Data)
                        {
                            Parameter parameter = ConvertCurveModuleDataToParameter(data);
                            if (parameter != null)
                            {
                                // TmOff and TmOn data go into separate I2t-off and I2t-on
                                // collections. Both map to the T symbol in
                                // ConvertCurveDataToParameterSymbol. Every other data type goes
                                // into the general collection.
                                if (data.Type.DataType == "TmOff")
                                {
                                    curveFragment.I2tOffParameterCollection.Add(parameter);
                                }
                                else if (data.Type.DataType == "TmOn")
                                {
                                    curveFragment.I2tOnParameterCollection.Add(parameter);
                                }
                                else
                                {
                                    curveFragment.ParameterCollection.Add(parameter);
                                }
                                // The threshold label is checked for every parameter, whichever
                                // collection it went into.
                                FillThresholdLabel(curveFragment, data, parameter);
                            }
                        }
                    }
                }

                fragmentCollection.Add(curveFragment);
            }
            // Points are added only once every fragment exists, because they are matched to
            // fragments by index.
            UpdateArgosPointCollection(fragmentCollection, apiCurveSolution);
            Logger.Unindent();

            return fragmentCollection;
        }

        /// <summary>
        /// Builds up the collection of points for both wraps of each fragment.
        /// </summary>
        /// <param name="argosFragmentCollection">The argos fragment collection in Kernel</param>
        /// <param name="apiCurveSolution">APISolution</param>
        private static void UpdateArgosPointCollection(FragmentCollection argosFragmentCollection, CurveSolutionData apiCurveSolution)
        {
            // Expects argosFragmentCollection to hold one ArgosFragment per API fragment in the
            // same order, as the converter above builds it.
            for (int i = 0; i < apiCurveSolution.Fragments.Count; i++)
            {
                ArgosFragment fragment = argosFragmentCollection[i] as ArgosFragment;
                foreach (CurvePoint point in apiCurveSolution.Fragments[i].PointsMin)
                {
                    // Minimum points fill MinimumPointList and maximum points fill
                    // MaximumPointList. X and Y are copied from PointX and PointY. Nothing is
                    // cleared first, so points are appended to any already present.
                    fragment.MinimumPointList.Add(new Point(point.PointX, point.PointY));
                }
                foreach (CurvePoint point in apiCurveSolution.Fragments[i].PointsMax)
                {
                    fragment.MaximumPointList.Add(new Point(point.PointX, point.PointY));
                }
            }
        }

        /// <summary>
        /// Converts ApiData fragments into a kernel Fragment.
        /// </summary>
        /// <param name="apiCurveSolution"></param>
        /// <returns>FragmentModuleCollection</returns>
        private static FragmentCollection ConvertApiDataFragmentsToKernelElectronicFragment(CurveSolutionData apiCurveSolution)
        {
            // Indentation is raised for the electronic conversion and lowered once all fragments
            // are built.
            Logger.Indent();

            FragmentCollection fragmentCollection = new FragmentCollection();

            foreach (CurveDataFragment f in apiCurveSolution.Fragments)
            {
                ElectronicFragment fragment = new ElectronicFragment();
                // The label uses the same "Fragments." resource key scheme, read here without a
                // null check on the code.
                fragment.Label = ElectricalEquipmentResources.Instance.Dictionary.GetString("Fragments." + f.Code.FragmentCode);
                fragment.CanBeInhibited = f.CanDisableFragment;
                fragment.Type = ConvertCurveFragmentToFragmentTypeEnum(f.Type);

                foreach (CurveFragmentModule m in f.Module)
                {
                    // Each API module becomes a kernel module linked back to its fragment. Its
                    // label is the module code, or empty when there is no code.
                    FragmentModule module = new FragmentModule();
                    module.Fragment = fragment;
                    module.Label = "";
                    if (m.Code != null)
                    {
                        module.Label = m.Code.FragmentModuleCode;
                    }

                    // attach Constant from data to Equation if they exist
                    ObservableCollection<Constant> constants = new ObservableCollection<Constant>();
                    // Both voltage factors default to 1 and change only when KAsVinf or KAsVsup
                    // data is present. They become the bounds of the module's relative tolerance
                    // threshold wrap.
                    double lowVoltageFactor = 1;
                    double highVoltageFactor = 1;
                    foreach (CurveModuleData data in m.Data)
                    {
                        // Equation constants take the first Num value under their own data type
                        // name. KT is also listed in ConvertCurveModuleDataToParameter, so it ends
                        // up both as a constant and as a parameter.
                        switch (data.Type.DataType)
                        {
                            case "Alpha":
                            case "Kad":
                            case "Kb":
                            case "Kc":
                            case "Ta":
                            case "Tcnst":
                            case "KT":
                                Constant constant = new Constant(data.Type.DataType, data.Num[0], data.Type.DataType);
                                constants.Add(constant);
                                break;
                            case "KAsVinf":
                                lowVoltageFactor = data.Num[0];
                                break;
                            case "KAsVsup":
                                highVoltageFactor = data.Num[0];
                                break;
                        }
                        // Every data item is tried as a parameter, whatever the switch above did
                        // with it. Items that are neither constants nor handled data types add
                        // nothing.
                        Parameter parameter = ConvertCurveModuleDataToParameter(data);
                        if (parameter != null)
                        {
                            module.ParameterCollection.Add(parameter);
                            FillThresholdLabel(fragment, data, parameter);
                        }
                    }

                    Equation equation = null;
                    // The module type names the equation. Ansi49Cold and Ansi49Hot equations are
                    // built from the module's parameters, and every other equation from the
                    // constants gathered above.
                    if (m.Type.Module == "Ansi49Cold" || m.Type.Module == "Ansi49Hot")
                    {
                        equation = Equation.CreateInstance(m.Type.Module, module.ParameterCollection);
                    }
                    else
                    {
                        equation = Equation.CreateInstance(m.Type.Module, constants);
                    }
                    module.Equation = equation;
                    // With no voltage factors in the data, this is
                    // CreateInstance("RelativeTolerance", 1, 1).
                    module.ThresholdWrap = Wrap.CreateInstance("RelativeTolerance", lowVoltageFactor, highVoltageFactor);
                    fragment.ModuleCollection.Add(module);
                }
                // The module selection is made only after all modules have been added, so an EIT
                // module anywhere in the list is found.
                UpdateFragmentSelectionEIT(fragment);
                fragmentCollection.Add(fragment);
            }

            Logger.Unindent();

            return fragmentCollection;
        }

        /// <summary>
        /// Updates Electronic curves fragment selection with EIT module ONLY if exist (else the first module is selected by default).
        /// </summary>
        /// <param name="fragment"></param>
        private static void UpdateFragmentSelectionEIT(ElectronicFragment fragment)
        {
            foreach (FragmentModule module in fragment.ModuleCollection)
            {
                // Each module labelled "EIT" is selected in turn, so the last one wins. Without
                // one, fragment.Module is left as it is.
                if (module.Label == "EIT")
                {
                    fragment.Module = module;
                }
            }
        }

        /// <summary>
        /// Converts Curve Module Data into one Kernel Parameter
        /// </summary>
        /// <param name="moduleData">the one to convert</param>
        /// <returns></returns>
        private static Parameter ConvertCurveModuleDataToParameter(CurveModuleData moduleData)
        {
            Parameter parameter = null;

            switch (moduleData.Type.DataType)
            {
                // Only these data types yield a parameter. Every other type, including the
                // electronic equation constants except KT, returns null.
                case "K":
                case "K0":
                case "KT":
                case "KAsV":
                case "KAsH":
                case "T":
                case "TmOn":
                case "TmOff":
                case "BT":
                case "S":
                case "Es":
                    ParameterType correctType = ConvertCurveValueToParameterType(moduleData);
                    ParameterSymbol correctSymbol = ConvertCurveDataToParameterSymbol(moduleData.Type);
                    // Threshold parameters, which have no code, get an empty code string. All
                    // others take the data code.
                    string code = "";
                    if (correctType != ParameterType.ThresholdParameter)
                    {
                        code = moduleData.Code.DataCode;
                    }
                    parameter = Parameter.CreateInstance(correctType, code, correctSymbol);
                    // Duplicate values are removed before they are added. For example, Num values
                    // 1, 2, 2, 3 add only 1, 2 and 3.
                    double[] values = new List<double>(moduleData.Num.ToArray()).Distinct().ToArray();
                    parameter.AddValues(values);
                    ThinDiscreteParameter thinParameter = parameter as ThinDiscreteParameter;
                    if (thinParameter != null)
                    {
                        // The thin setting and its minimum apply only when the created parameter
                        // is a ThinDiscreteParameter.
                        thinParameter.AddThinSetting(moduleData.ThinSetting, moduleData.ThinSettingMinimum);
                    }

                    // Time parameters may also carry wraps and displayed labels. Wraps are added
                    // only when both the lower and the upper value lists are non-empty.
                    if (moduleData.Type.DataType == "T")
                    {
                        if (moduleData.TInfValues != null && moduleData.TInfValues.Count > 0 && moduleData.TSupValues != null && moduleData.TSupValues.Count > 0)
                        {
                            parameter.AddWraps(moduleData.TInfValues.ToArray(), moduleData.TSupValues.ToArray());
                        }

                        if (moduleData.Label != null && moduleData.Label.Count > 0)
                        {
                            parameter.AddDisplayedValues(moduleData.Label.ToArray());
                        }
                    }
                    break;
            }

            return parameter;
        }

        /// <summary>
        /// Create a protection function in a specific topology, the topology itself define what
        /// parameter are available to adjust. Observe that different protection function type share
        /// the same topology.
        /// </summary>
        /// <param name="curveSolution">the curve solution to inspect to know topology.</param>
        /// <param name="rating">the nominal current us as reference to compute absolute value.</param>
        /// <returns></returns>
        private static IProtectionFunction CreateWithSettings(CurveSolutionData curveSolution, double rating)
        {

            // A curve without fragments cannot be given a topology, so this throws before any
            // protection function is created.
            if (curveSolution.Fragments.Count == 0)
            {
                throw new NotSupportedException("The curve has no fragments !");
            }

            CurveDataFragment fragment1 = curveSolution.Fragments[0];

            // 0 or 1 fragment.
            if ((curveSolution.Fragments.Count == 1) || (curveSolution.Fragments[1].SettingType == null))
            {

                // The single-fragment tests run in a fixed order, and the first match names the
                // topology passed to CreateInstance. The rating is handed over as the reference
                // for absolute values.
                if (fragment1.IsCorrect("Im", false, true, false))      // this test must be the first to be done
                {
                    return BaseProtectionFunction.CreateInstance("ImRelatif", rating);
                }
                else if (fragment1.IsCorrect("Ir", true, false))
                {
                    return BaseProtectionFunction.CreateInstance("FixedAbsolute", rating);
                }
                else if (fragment1.IsCorrect("Ir", false, false))
                {
                    return BaseProtectionFunction.CreateInstance("FixRelFixAbs", rating);
                }
                else if (fragment1.IsCorrect("Ir", false, true, false))
                {
                    return BaseProtectionFunction.CreateInstance("IrRelFixAbs", rating);
                }
                else if (fragment1.IsCorrect("Ir", false, true, true))
                {
                    return BaseProtectionFunction.CreateInstance("IrAbsFixAbs", rating);
                }
                else if (fragment1.IsCorrect("Im", false, false))
                {
                    return BaseProtectionFunction.CreateInstance("FixedImRelatif", rating);
                }
                else if (fragment1.SettingType.Setting == "Distrib" ||
                         fragment1.SettingType.Setting == "Motor")
                {
                    // When no Ir or Im pattern matches and the setting is Distrib or Motor, the
                    // Argos topology is used.
                    return BaseProtectionFunction.CreateInstance("Argos", rating);
                }
                // Any other setting string is passed on as the topology name itself.
                return BaseProtectionFunction.CreateInstance(fragment1.SettingType.Setting, rating);
            }
            // 2 fragments.
            else if (curveSolution.Fragments.Count == 2)
            {
                // With two fragments, the first fragment's Ir pattern chooses a group and the
                // second fragment's Im pattern chooses inside it. A pair that matches nothing
                // falls through to the exception below.
                CurveDataFragment fragment2 = curveSolution.Fragments[1];

                // This Ir pattern is also tested in the single-fragment branch. There it maps to
                // IrAbsFixAbs by itself, while here the Im pattern of the second fragment decides.
                if (fragment1.IsCorrect("Ir", false, true, true))
                {
                    if (fragment2.IsCorrect("Im", true, false))
                    {
                        return BaseProtectionFunction.CreateInstance("IrAbsFixAbs", rating);
                    }
                    else if (fragment2.IsCorrect("Im", false, false))
                    {
                        return BaseProtectionFunction.CreateInstance("IrAbsFixRel", rating);
                    }
                    else if (fragment2.IsCorrect("Im", true, true, true))
                    {
                        return BaseProtectionFunction.CreateInstance("IrAbsImAbs", rating);
                    }
                    else if (fragment2.IsCorrect("Im", false, true, false))
                    {
                        return BaseProtectionFunction.CreateInstance("IrAbsImRel", rating);
                    }
                }
                else if (fragment1.IsCorrect("Ir", false, true, false))
                {
                    if (fragment2.IsCorrect("Im", true, false))
                    {
                        return BaseProtectionFunction.CreateInstance("IrRelFixAbs", rating);
                    }
                    else if (fragment2.IsCorrect("Im", false, true, false))
                    {
                        return BaseProtectionFunction.CreateInstance("IrRelImRel", rating);
                    }
                }
                else if (fragment1.IsCorrect("Ir", false, false))
                {
                    if (fragment2.IsCorrect("Im", false, false))
                    {
                        return BaseProtectionFunction.CreateInstance("FixRelFixRel", rating);
                    }
                    else if (fragment2.IsCorrect("Im", true, false))
                    {
                        return BaseProtectionFunction.CreateInstance("FixRelFixAbs", rating);
                    }
                }
            }

            // Reached for pairs that match no rule, and for three or more fragments whose second
            // fragment has a setting type.
            throw new NotSupportedException("Could not find what king of protection function should be created !");

        }

        /// <summary>
        /// Fill wrap with points
        /// </summary>
        /// <param name="points">CurvePoints</param>
        /// <param name="pointList">PointList</param>
        private static void FillWrap(List<CurvePoint> points, List<Point> pointList)
        {
            // Appends to the given list without clearing it, copying PointX and PointY into new
            // points.
            foreach (CurvePoint point in points)
            {
                Point tmpPoint = new Point();
                tmpPoint.X = point.PointX;
                tmpPoint.Y = point.PointY;
                pointList.Add(tmpPoint);
            }
        }

        /// <summary>
        /// Converts a trip unit thermal class into a thermal relay start class
        /// </summary>
        /// <param name="thermalClass"> The thermal class of the solution</param>
        /// <returns>the TPernalRelayStartClass</returns>
        public static ThermalRelayStartClass ConvertTripUnitThermalOverloadClassToThermalRelayStartClass(TripUnitThermalOverloadClass thermalClass)
        {
            // Each trip unit class maps to the start class of the same name. A value outside the
            // listed cases throws with the parameter name and value.
            switch (thermalClass)
            {
                case TripUnitThermalOverloadClass.C10A:
                    return ThermalRelayStartClass.C10A;
                case TripUnitThermalOverloadClass.C15:
                    return ThermalRelayStartClass.C15;
                case TripUnitThermalOverloadClass.C20:
                    return ThermalRelayStartClass.C20;
                case TripUnitThermalOverloadClass.C25:
                    return ThermalRelayStartClass.C25;
                case TripUnitThermalOverloadClass.C30:
                    return ThermalRelayStartClass.C30;
                case TripUnitThermalOverloadClass.Undefined:
                    return ThermalRelayStartClass.Undefined;
                case TripUnitThermalOverloadClass.C10:
                    return ThermalRelayStartClass.C10;
                case TripUnitThermalOverloadClass.C5:
                    return ThermalRelayStartClass.C5;
                case TripUnitThermalOverloadClass.None:
                    return ThermalRelayStartClass.None;
                default:
                    throw new ArgumentOutOfRangeException("thermalClass", thermalClass, "Must be C5, C10, C10A, C15, C20, C25, C30, Undefined or None");
            }
        }

        /// <summary>
        /// Converts a thermal relay start class class into a trip unit thermal class
        /// </summary>
        /// <param name="motorStarterThermalClass"> The thermal relay start class</param>
        /// <returns>The TripUnitThermalOverloadClass</returns>
        public static TripUnitThermalOverloadClass ConvertThermalRelayStartClassToTripUnitThermalOverloadClass(ThermalRelayStartClass motorStarterThermalClass)
        {
            // Values not matched by any case fall through and return None. The reverse conversion
            // throws instead. The catalogue's classes are the Type_ names.
            TripUnitThermalOverloadClass thermalClass = TripUnitThermalOverloadClass.None;

            // Type_ and C variants both map to the same trip unit class. For example, Type_10
            // gives C10, and converting C10 back gives ThermalRelayStartClass.C10, not Type_10.
            switch (motorStarterThermalClass)
            {
                case ThermalRelayStartClass.None:
                    thermalClass = TripUnitThermalOverloadClass.None;
                    break;
                case ThermalRelayStartClass.Undefined:
                    thermalClass = TripUnitThermalOverloadClass.Undefined;
                    break;
                case ThermalRelayStartClass.Type_5:
                case ThermalRelayStartClass.C5:
                    thermalClass = TripUnitThermalOverloadClass.C5;
                    break;
                case ThermalRelayStartClass.Type_10:
                case ThermalRelayStartClass.C10:
                    thermalClass = TripUnitThermalOverloadClass.C10;
                    break;
                case ThermalRelayStartClass.Type_15:
                case ThermalRelayStartClass.C15:
                    thermalClass = TripUnitThermalOverloadClass.C15;
                    break;
                case ThermalRelayStartClass.Type_20:
                case ThermalRelayStartClass.C20:
                    thermalClass = TripUnitThermalOverloadClass.C20;
                    break;
                case ThermalRelayStartClass.Type_25:
                case ThermalRelayStartClass.C25:
                    thermalClass = TripUnitThermalOverloadClass.C25;
                    break;
                case ThermalRelayStartClass.Type_30:
                case ThermalRelayStartClass.C30:
                    thermalClass = TripUnitThermalOverloadClass.C30;
                    break;
                case ThermalRelayStartClass.Type_10A:
                case ThermalRelayStartClass.C10A:
                    thermalClass = TripUnitThermalOverloadClass.C10A;
                    break;
            }
            return thermalClass;
        }

        private static void FillThresholdLabel(Fragment fragment, CurveModuleData moduleData, Parameter parameter)
        {
            // Only K and KAsV parameters can set the threshold label, and only when adjustable and
            // without "(A)" in the label. The text before the first "(" is kept. For example, "Ir
            // (xIn)" gives "Ir " with its trailing space. When several parameters qualify, the
            // last one wins.
            if (moduleData.Type.DataType == "KAsV" || moduleData.Type.DataType == "K")
            {
                if (!parameter.Label.Contains("(A)") && parameter.IsAdjustable)
                {
                    // Uses the current culture comparison to find the opening parenthesis.
                    int index = parameter.Label.IndexOf("(", StringComparison.CurrentCulture);
                    if (index != -1)
                    {
                        fragment.ThresholdLabel = parameter.Label.Substring(0, index);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a api curve fragment to a enumarator type.
        /// </summary>
        /// <param name="type">Specified Type</param>
        /// <returns>Corresponding enum equivalent</returns>
        private static FragmentTypeEnum ConvertCurveFragmentToFragmentTypeEnum(CurveFragment type)
        {
            // Inst maps to Instantaneous and every other listed value maps to the value of the
            // same name. Any other value throws.
            switch (type)
            {
                case CurveFragment.Long:
                    return FragmentTypeEnum.Long;
                case CurveFragment.Short:
                    return FragmentTypeEnum.Short;
                case CurveFragment.Inst:
                    return FragmentTypeEnum.Instantaneous;
                case CurveFragment.One:
                    return FragmentTypeEnum.One;
                case CurveFragment.Minimum:
                    return FragmentTypeEnum.Minimum;
                case CurveFragment.Two:
                    return FragmentTypeEnum.Two;
                default:
                    throw new ArgumentOutOfRangeException("Invalid curvefragment : " + type);
            }
        }
		
		/// <summary>
		/// Maps data type strings to parameter symbols. S maps to K, while BT, TmOn and TmOff map
		/// to T, so different data types can share a symbol. Unknown strings throw with a localized
		/// message. Every type accepted by ConvertCurveModuleDataToParameter has a case here.
		/// </summary>
		public static ParameterSymbol ConvertCurveDataToParameterSymbol(CurveData type)
        {
            ParameterSymbol parameterSymbol;
            switch (type.DataType)
            {
                case "K":
                    parameterSymbol = ParameterSymbol.K;
                    break;
                case "K0":
                    parameterSymbol = ParameterSymbol.K0;
                    break;
                case "KAsH":
                    parameterSymbol = ParameterSymbol.KAsh;
                    break;
                case "KAsV":
                    parameterSymbol = ParameterSymbol.KAsv;
                    break;
                case "KT":
                    parameterSymbol = ParameterSymbol.KT;
                    break;
                case "T":
                case "TmOn":
                case "TmOff":
                    parameterSymbol = ParameterSymbol.T;
                    break;
                case "S":
                    parameterSymbol = ParameterSymbol.K;
                    break;
                case "BT":
                    parameterSymbol = ParameterSymbol.T;
                    break;
                case "Es":
                    parameterSymbol = ParameterSymbol.Es;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(fsResx.Instance.Dictionary.GetString("ArgumentOutOfRangeException.UnavailableValue.Message"));
            }
            return parameterSymbol;
        }

        /// <summary>
        /// identify what kind of data it it and return uts ParameterType
        /// </summary>
        /// <param name="curveModuleData">a module data always correspond to a parameter.</param>
        /// <returns></returns>
        private static ParameterType ConvertCurveValueToParameterType(CurveModuleData curveModuleData)
        {
            // The checks run in order. A missing code always means a threshold parameter, even for
            // multiple values. Otherwise multiple values give a discrete parameter, and a non-NaN
            // thin setting a thin one. For example, data with a code, a single value and
            // ThinSetting 0.5 becomes a thin parameter.
            ParameterType correctType = ParameterType.Parameter;

            if (curveModuleData.Code == null)           // no code => its a ThresholdParameter
            {
                correctType = ParameterType.ThresholdParameter;
            }
            else if (curveModuleData.Value == CurveValueType.Multiple)  // multiple => its an discreteParameter
            {
                correctType = ParameterType.DiscreteParameter;
            }
            else if (!double.IsNaN(curveModuleData.ThinSetting))
            {
                correctType = ParameterType.ThinParameter;
            }
            else
            {
                correctType = ParameterType.Parameter;
            }
            return correctType;
        }
    }
}
