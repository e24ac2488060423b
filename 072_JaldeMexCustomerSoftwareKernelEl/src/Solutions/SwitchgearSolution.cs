using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Switchgear solution: finds its breaking and protecting devices among the solution's devices
    /// and exposes their ratings, designations and tripping curves.
    /// </summary>
    [Serializable]
    public abstract class SwitchgearSolution : Solution, IHasCurves
    {

        #region constructors

        /// <summary>
        /// Both device caches start empty, so the first read of IBreakDevice or IProtectDevice
        /// searches DeviceCollection.
        /// </summary>
        protected SwitchgearSolution()
        {
            iBreakDeviceItem = null;
            iProtectDeviceItem = null;
        }
        #endregion

        #region INTERFACE PROPERTIES

        public bool HasIntegratedContactor { get; set; }

        public bool HasIntegratedUpstreamProtection { get; set; }

        public string CaseSize
        {
            get { return caseSize; }
            set { caseSize = value; }
        }

        public ProtectionDevice IThermalRelayDevice
        {
            get { return iThermalRelayDeviceItem; }
            set { iThermalRelayDeviceItem = value; }
        }

        /// <summary>
        /// Caches the first ProtectionDevice that has a circuit-breaker component. The search
        /// repeats while none is found, but once one is cached, later changes to DeviceCollection
        /// are not seen.
        /// </summary>
        public ProtectionDevice IBreakDevice
        {
            get
            {
                if (iBreakDeviceItem == null)
                {
                    foreach (Device device in DeviceCollection)
                    {
                        ProtectionDevice genericDevice = device as ProtectionDevice;
                        if (genericDevice != null && genericDevice.CircuitBreakerComponent != null)
                        {
                            iBreakDeviceItem = genericDevice;
                            break;
                        }
                    }
                }
                return iBreakDeviceItem;
            }
        }

        /// <summary>
        /// Same lookup-and-cache rule as IBreakDevice, but keyed on the IProtect component.
        /// </summary>
        public ProtectionDevice IProtectDevice
        {
            get
            {
                if (iProtectDeviceItem == null)
                {
                    foreach (Device device in DeviceCollection)
                    {
                        ProtectionDevice genericDevice = device as ProtectionDevice;
                        if (genericDevice != null && genericDevice.IProtectComponent != null)
                        {
                            iProtectDeviceItem = genericDevice;
                            break;
                        }
                    }
                }
                return iProtectDeviceItem;
            }
        }

        /// <summary>
        /// Null when there is no breaking device or it has no circuit-breaker component.
        /// </summary>
        public virtual DoubleElectricalProperty BreakerRating
        {
            get 
            {
                if (IBreakDevice != null && IBreakDevice.CircuitBreakerComponent != null)
                {
                    return IBreakDevice.CircuitBreakerComponent.InPhase;
                }
                return null;    
            }
        }

        public virtual DoubleElectricalProperty IProtectRating
        {
            get 
            { 
                
                if (IProtectDevice != null && IProtectDevice.IProtectComponent != null)
                {
                    if (IProtectDevice.IProtectComponent != null)
                    return IProtectDevice.IProtectComponent.InPhase;
                }
                return null;
            }
        }

        public virtual StringElectricalProperty IBreakDesignation
        {
            get 
            {
                if (IBreakDevice != null)
                {
                    return IBreakDevice.Designation;
                }
                return null;    
            }
        }

        /// <summary>
        /// Null when no protecting device is found.
        /// </summary>
        public virtual StringElectricalProperty IProtectDesignation
        {
            get 
            {
                StringElectricalProperty designation = null;
                if (IProtectDevice != null)
                {
                    designation = IProtectDevice.Designation;
                }
                return designation;
            }
        }

        public bool ReducedNeutral
        {
            get { return reducedNeutral; }
            set { reducedNeutral = value; }
        }

        public NeutralPhaseRatioEnum NeutralPhaseRatio
        {
            get
            {
                return neutralPhaseRatio;
            }
            set
            {
                neutralPhaseRatio = value;
            }
        }

        public abstract IBreakProtectionTypeOf IBreakProtectionTypeOf { get; }

        public bool IsWithdrawable { get; set; }

        public bool HasMotorMechanism { get; set; } //Motor or manual

        public abstract string SolutionLabel{get;}

        public abstract string Poles{get;}

        #endregion

        #region INTERFACE METHODS

        /// <summary>
        /// Subtypes without curves keep these throwing members, so calling them on such a subtype
        /// raises NotSupportedException.
        /// </summary>
        public virtual List<ITrippingCurve> ANSI5051TrippingCurves
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public virtual ITrippingCurve SwitchProtectionCurve
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public virtual ICurve CurveUsedForDownDiscriminationDevice
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public virtual ICurve CurveUsedForUpDiscriminationDevice
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public virtual ITrippingCurve CurveUsedForDirectProtectionBreakingTime
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public virtual ITrippingCurve CurveUsedToVerifyNormativeRuleRegardingImSetting
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Depends on ANSI5051TrippingCurves, so it throws on subtypes that do not override it.
        /// Always returns true.
        /// </summary>
        public bool UpdateParameter()
        {
            if (this.ANSI5051TrippingCurves.Count>0)
            {
                foreach (ITrippingCurve trippingCurve in this.ANSI5051TrippingCurves)
                {
                    // Every ANSI 50/51 curve is recomputed with the flag set to true.
                    trippingCurve.UpdateFragmentParameters(true);
                }
            }
            return true;
        }

        /// <summary>
        /// Same requirement as UpdateParameter: it needs an override of ANSI5051TrippingCurves and
        /// always returns true.
        /// </summary>
        public bool ResetCurveParameter()
        {
            if (this.ANSI5051TrippingCurves.Count>0)
            {
                foreach (ITrippingCurve trippingCurve in this.ANSI5051TrippingCurves)
                {
                    trippingCurve.ResetParameters();
                }
            }
            return true;
        }
        #endregion

        #region Privates


        /// <summary>
        /// Neutral settings and case size are serialized; the device caches below are not and are
        /// rebuilt by lookup after loading.
        /// </summary>
        NeutralPhaseRatioEnum neutralPhaseRatio;
        bool reducedNeutral;

        //Specific for UL, IEC protection device Integration
        [NonSerialized]
        ProtectionDevice iBreakDeviceItem;
        [NonSerialized]
        ProtectionDevice iProtectDeviceItem;
        [NonSerialized]
        ProtectionDevice iThermalRelayDeviceItem;

        string caseSize;

        #endregion



        
    }
}
