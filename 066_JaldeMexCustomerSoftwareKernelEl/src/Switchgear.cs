using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
   [Serializable]
   public abstract class Switchgear : PowerEquipment, IRcdOwner
   {
      #region Fields

      private bool _canHaveProtectionAgainstFire;
      private bool _canHaveDirectContactProtection;
      private bool _canHaveMotorProtection;
      private bool _canHaveModularContactor;

      private StringElectricalProperty mesure;
      private BooleanElectricalProperty hasRcdProperty;
      private BooleanElectricalProperty hasProtectionAgainstFireProperty;
      private BooleanElectricalProperty hasDirectContactProtectionProperty;
      private StringCollectionElectricalProperty earthLeakageImplementationProperty;
      private StringCollectionElectricalProperty earthLeakageClassProperty;
      private BooleanElectricalProperty hasContactorProperty;
      private StringCollectionElectricalProperty contactorImplementationProperty;
      private StringCollectionElectricalProperty coordinationTypeOfProperty;
      private BooleanElectricalProperty isReversingProperty;
      private BooleanElectricalProperty hasUpstreamProtectionProperty;
      private StringCollectionElectricalProperty upstreamProtectionImplementationProperty;
      private StringCollectionElectricalProperty tripClassProperty;
      private BooleanElectricalProperty hasSoftStarterProperty;
      private DoubleElectricalProperty inPhaseProperty;
      private IntegerCollectionElectricalProperty interruptedPolesProperty;
      private StringCollectionElectricalProperty isRemoteControlProperty;
      private StringCollectionElectricalProperty isWithdrawableProperty;
      private StringElectricalProperty rangeElectricalProperty;
      private StringCollectionElectricalProperty standardTypeOfProperty;
      private BooleanElectricalProperty motorMechanismRequiredProperty;
      private DoubleElectricalProperty iSizePhaseUser;
      private BooleanElectricalProperty needModularContactorProperty;

      #endregion Fields

      #region Constructors

      protected Switchgear()
      {
         // Properties must exist before the applicability updates below run, because those updates
         // read and set them. Event handlers are not attached here; derived types opt in through
         // the Subscribe methods.
         BuildProperties();         
         // The capability flags are still false at this point, so every dependent option starts
         // out not applicable until a setter raises a flag.
         UpdateRcdApplicability();
         UpdateMotorProtectionApplicability();
         UpdateModularContactorApplicability();
      }

      /// <summary>
      /// Once this is called, toggling HasRcd re-evaluates which earth leakage options the user may
      /// edit.
      /// </summary>
      protected void SubscribeRCDEvents()
      {
         HasRcd.ValueChanged += HasRcd_ValueChanged;
      }

      private void HasRcd_ValueChanged(object sender, EventArgs e)
      {
         UpdateRcdApplicability();
      }

      /// <summary>
      /// The RCD sub-options are editable only while an RCD is requested. Fire and direct contact
      /// protection also need the matching capability flag, so an RCD alone does not enable them.
      /// </summary>
      private void UpdateRcdApplicability()
      {
         bool isRcdApplicable = HasRcd.Value;
         HasDirectContactProtection.IsApplicable = isRcdApplicable && CanHaveDirectContactProtection;
         HasProtectionAgainstFire.IsApplicable = isRcdApplicable && CanHaveProtectionAgainstFire;
         EarthLeakageClass.IsApplicable = isRcdApplicable;
         EarthLeakageImplementation.IsApplicable = isRcdApplicable;
      }

      /// <summary>
      /// Recomputes all three motor protection groups together because each of them depends on
      /// CanHaveMotorProtection.
      /// </summary>
      private void UpdateMotorProtectionApplicability()
      {
         UpdateUpstreamProtectionApplicability();
         UpdateContactorApplicability();
         UpdateSoftStarterApplicability();
      }

      /// <summary>
      /// The null check lets this run before the upstream protection properties are built, such as
      /// on objects loaded from older projects.
      /// </summary>
      protected void SubscribeUpstreamProtectionEvents()
      {
         if (HasUpstreamProtection != null)
         {
            HasUpstreamProtection.ValueChanged += HasUpstreamProtection_ValueChanged;
         }
      }

      private void HasUpstreamProtection_ValueChanged(object sender, EventArgs e)
      {
         UpdateUpstreamProtectionApplicability();
      }

      /// <summary>
      /// Update the user entries application according to the selected property (HasUpstreamProtection)
      /// </summary>
      private void UpdateUpstreamProtectionApplicability()
      {
         // The property itself follows only the capability flag. Its trip class and implementation
         // also need the box ticked, so clearing it hides them without losing their values.
         bool isUpstreamProtectionApplicable = HasUpstreamProtection.Value;
         HasUpstreamProtection.IsApplicable = CanHaveMotorProtection;
         TripClass.IsApplicable = isUpstreamProtectionApplicable && CanHaveMotorProtection;
         UpstreamProtectionImplementation.IsApplicable = isUpstreamProtectionApplicable && CanHaveMotorProtection;
      }

      protected void SubscribeContactorEvents()
      {
         if (HasContactor != null)
         {
            HasContactor.ValueChanged += HasContactor_ValueChanged;
         }
      }

      private void HasContactor_ValueChanged(object sender, EventArgs e)
      {
         UpdateContactorApplicability();
      }

      /// <summary>
      /// Update the user entries application according to the selected property (HasContactor)
      /// </summary>
      private void UpdateContactorApplicability()
      {
         // Same rule as for upstream protection: HasContactor depends on the capability only, and
         // its details also need HasContactor to be true.
         bool isContactorApplicable = HasContactor.Value;
         HasContactor.IsApplicable = CanHaveMotorProtection;
         CoordinationTypeOf.IsApplicable = isContactorApplicable && CanHaveMotorProtection;
         ContactorImplementation.IsApplicable = isContactorApplicable && CanHaveMotorProtection;
         IsReversing.IsApplicable = isContactorApplicable && CanHaveMotorProtection;
      }

      ///<summary>
      ///Update modular contactor property applicability
      ///</summary>
      private void UpdateModularContactorApplicability()
      {
         NeedModularContactor.IsApplicable = CanHaveModularContactor;
      }

      protected void SubscribeSoftStarterEvents()
      {
         if (HasSoftStarter != null)
         {
            HasSoftStarter.ValueChanged += HasSoftStarter_ValueChanged;
         }
      }

      private void HasSoftStarter_ValueChanged(object sender, EventArgs e)
      {
         UpdateSoftStarterApplicability();
      }

      /// <summary>
      /// Update the user entries application according to the selected property (HasSoftStarter)
      /// </summary>
      private void UpdateSoftStarterApplicability()
      {
         // The soft starter has no sub-options, so only its own applicability follows the
         // capability flag.
         HasSoftStarter.IsApplicable = CanHaveMotorProtection;
      }
      #endregion Constructors

      #region Properties

      public StringElectricalProperty Mesure
      {
         get { return mesure; }
      }

      public StringElectricalProperty Range
      {
         get { return rangeElectricalProperty; }
      }

      /// <summary>
      /// I nominal pro phase
      /// </summary>
      public DoubleElectricalProperty InPhase
      {
         get { return inPhaseProperty; }
      }

      public StringCollectionElectricalProperty StandardTypeOf
      {
         get { return standardTypeOfProperty; }
      }

      public IntegerCollectionElectricalProperty InterruptedPoles
      {
         get { return interruptedPolesProperty; }
      }

      [PastedProperty]
      public StringCollectionElectricalProperty IsWithdrawable
      {
         get { return isWithdrawableProperty; }
      }

      [PastedProperty]
      public StringCollectionElectricalProperty IsRemoteControl
      {
         get { return isRemoteControlProperty; }
      }

      [PastedProperty]
      public BooleanElectricalProperty MotorMechanismRequired
      {
          get { return motorMechanismRequiredProperty; }
      }

      /// <summary>
      /// Use to specified that the acessory has Rcd device to perfom earth leakage protection?
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty HasRcd
      {
         get { return hasRcdProperty; }
      }

      /// <summary>
      /// Indicates that the switchgear is compatible of having a fire protection device
      /// </summary>
      public bool CanHaveProtectionAgainstFire
      {
         get { return _canHaveProtectionAgainstFire; }
         // Each capability setter reapplies the applicability rules at once, so changing a device
         // type's capabilities updates the options on screen without any other call.
         set
         {
            _canHaveProtectionAgainstFire = value;
            UpdateRcdApplicability();
         }
      }

      /// <summary>
      /// Indicates that the switchgear is compatible of having a motor protection device
      /// </summary>
      public bool CanHaveMotorProtection
      {
         get { return _canHaveMotorProtection; }
         set
         {
            _canHaveMotorProtection = value;
            UpdateMotorProtectionApplicability();
         }
      }

      /// <summary>
      /// Indicates that the switchgear is compatible of having a direct contact protection device
      /// </summary>
      public bool CanHaveDirectContactProtection
      {
         get { return _canHaveDirectContactProtection; }
         set
         {
            _canHaveDirectContactProtection = value;
            UpdateRcdApplicability();
         }
      }

      /// <summary>
      /// Indicates that the switchgear is compatible of having a modular contactor
      /// </summary>
      public bool CanHaveModularContactor
      {
         get { return _canHaveModularContactor; }
         set
         {
            _canHaveModularContactor = value;
            UpdateModularContactorApplicability();
         }
      }

      /// <summary>
      /// Does the RCD protection (if included) offer protection against fire?
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty HasProtectionAgainstFire
      {
         get { return hasProtectionAgainstFireProperty; }
      }

      /// <summary>
      /// Does the RCD protection (if included) offer protection against direct contact?
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty HasDirectContactProtection
      {
         get { return hasDirectContactProtectionProperty; }
      }

      [PastedProperty]
      public StringCollectionElectricalProperty EarthLeakageClass
      {
         get { return earthLeakageClassProperty; }
      }

      [PastedProperty]
      public StringCollectionElectricalProperty EarthLeakageImplementation
      {
         get { return earthLeakageImplementationProperty; }
      }

      /// <summary>
      /// Use to specified that the acessory has soft starter device to perfom motor protection?
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty HasSoftStarter
      {
         get { return hasSoftStarterProperty; }
      }

      /// <summary>
      /// Use to specified that the acessory has circuit breaker protection for motor
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty HasUpstreamProtection
      {
         get { return hasUpstreamProtectionProperty; }
      }

      /// <summary>
      /// Class of the protection against overload related to overloads and/or short circuits
      /// </summary>
      [PastedProperty]
      public StringCollectionElectricalProperty TripClass
      {
         get { return tripClassProperty; }
      }

      /// <summary>
      /// Indicates if the device has a separate circuit breaker to perform protection against overloads and/or short circuits
      /// </summary>
      [PastedProperty]
      public StringCollectionElectricalProperty UpstreamProtectionImplementation
      {
         get { return upstreamProtectionImplementationProperty; }
      }

      /// <summary>
      /// Indicates if the device has a separate contactor
      /// </summary>
      public bool HasSeparatedContactor
      {
         get
         {
            // Without a requested contactor this is always false, whatever implementation value is
            // still stored.
            if (HasContactor.Value == true)
            {
               return ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Separated.ToString();
            }
            return false;
         }
      }

      /// <summary>
      /// Indicates if the device has a separate circuit breaker to perform protection against overloads and/or short circuits
      /// </summary>
      public bool HasSeparatedUpstreamProtection
      {
         get
         {
            // Always false when no upstream protection is requested, even if External is still
            // selected.
            if (HasUpstreamProtection.Value == true)
            {
               return UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.External.ToString();
            }
            return false;
         }
      }

      /// <summary>
      /// Use to specified that the acessory has contactor device to perfom motor protection?
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty HasContactor
      {
         get { return hasContactorProperty; }
      }

      [PastedProperty]
      public StringCollectionElectricalProperty CoordinationTypeOf
      {
         get { return coordinationTypeOfProperty; }
      }

      /// <summary>
      /// Switch allowed control type (if contactor is present)
      /// </summary>
      [PastedProperty]
      public StringCollectionElectricalProperty ContactorImplementation
      {
         get { return contactorImplementationProperty; }
      }
      
      /// <summary>
      /// Is the contactor reversing?
      /// </summary>
      [PastedProperty]
      public BooleanElectricalProperty IsReversing
      {
         get { return isReversingProperty; }
      }

         [PastedProperty(CopiedInSwitchComponent = true)]
      public DoubleElectricalProperty ISizePhaseUser
      {
         get { return iSizePhaseUser; }

      }

         [PastedProperty]
      public BooleanElectricalProperty NeedModularContactor
      {
         get { return needModularContactorProperty; }
         set { needModularContactorProperty = value; }
      }

      #endregion Properties

      #region Private method's

      private void BuildProperties()
      {
         var resources = Utilities.ElectricalEquipmentResources.Instance;
         // StandardTypeOf has to be built before BuildRCDProperties, because
         // UpdateEarthLeakageImplementation reads StandardTypeOfAsEnum for circuit breakers.
         standardTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.StandardTypeOf", GetType(), this, "StandardTypeOf");
         interruptedPolesProperty = new IntegerCollectionElectricalProperty(resources, "EC.SWG.ATT.InterruptedPoles", GetType(), this, "InterruptedPoles");
         isWithdrawableProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.IsWithdrawable", GetType(), this, "IsWithdrawable");
         isRemoteControlProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.IsRemoteControl", GetType(), this, "IsRemoteControl");
         inPhaseProperty = new DoubleElectricalProperty(resources, "EC.SWG.ATT.InPhase", GetType(), this, "InPhase");
         rangeElectricalProperty = new StringElectricalProperty(resources, "EC.SWG.ATT.Range", GetType(), this, "Range");
         mesure = new StringElectricalProperty(resources, "EC.SWG.ATT.Mesure", GetType(), this, "Mesure");
         motorMechanismRequiredProperty = new BooleanElectricalProperty(resources, "EC.IBF.ATT.MotorMechanismRequired", GetType(), this, "MotorMechanismRequired");
         iSizePhaseUser = new DoubleElectricalProperty(resources, "EC.SWG.ATT.ISizePhaseUser", GetType(), this, "ISizePhaseUser");
         
         BuildRCDProperties();
         BuildUpstreamProtectionProperties();
         BuildSoftStarterProperties();
         BuildContactorProperties();
      }

      private void BuildRCDProperties()
      {
         var resources = Utilities.ElectricalEquipmentResources.Instance;
         hasRcdProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasRCD", GetType(), this, "HasRcd");          
         hasProtectionAgainstFireProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasProtectionAgainstFire", GetType(), this, "HasProtectionAgainstFire");         
         hasDirectContactProtectionProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasDirectContactProtection", GetType(), this, "HasDirectContactProtection");
         // This creates the implementation property when it is null and trims its allowed values
         // by device type. It runs before the class property exists, so it must not touch
         // EarthLeakageClass.
         UpdateEarthLeakageImplementation();
         earthLeakageClassProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.EarthLeakageClass", GetType(), this, "EarthLeakageClass");
      }

      private void BuildUpstreamProtectionProperties()
      {
         // Builds the group only when none of its properties exist, so upgrade routines can call
         // this again without replacing values loaded from a project.
         if (hasUpstreamProtectionProperty == null && upstreamProtectionImplementationProperty == null && tripClassProperty == null)
         {
            var resources = Utilities.ElectricalEquipmentResources.Instance;
            hasUpstreamProtectionProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasUpstreamProtection", GetType(), this, "HasUpstreamProtection");
            upstreamProtectionImplementationProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.UpstreamProtectionImplementation", GetType(), this, "UpstreamProtectionImplementation");
            tripClassProperty = new StringCollectionElectricalProperty(resources, "EC.RTH.ATT.TripClass", GetType(), this, "TripClass");
         }
      }

      private void BuildContactorProperties()
      {
         // Guarded like the upstream group so that repeat calls from upgrade code keep existing
         // contactor settings.
         if (hasContactorProperty == null && contactorImplementationProperty == null && coordinationTypeOfProperty == null && isReversingProperty == null)
         {
            var resources = Utilities.ElectricalEquipmentResources.Instance;
            hasContactorProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasContactor", GetType(), this, "HasContactor");
            contactorImplementationProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.ContactorImplementation", GetType(), this, "ContactorImplementation");
            coordinationTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.ASMFB.ATT.CoordinationTypeOf", GetType(), this, "CoordinationTypeOf");
            isReversingProperty = new BooleanElectricalProperty(resources, "EC.ASMFB.ATT.Reversing", GetType(), this, "IsReversing");
         }
         // Checked on its own so that projects which already have the contactor group still get
         // this property.
         if (needModularContactorProperty == null)
         {
            var resources = Utilities.ElectricalEquipmentResources.Instance;
            needModularContactorProperty = new BooleanElectricalProperty(resources, "EC.CBR.ATT.NeedModularContactor", GetType(), this, "NeedModularContactor");
         }
      }

      private void BuildSoftStarterProperties()
      {
         if (hasSoftStarterProperty == null)
         {
            var resources = Utilities.ElectricalEquipmentResources.Instance;
            hasSoftStarterProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasSoftStarter", GetType(), this, "HasSoftStarter"); 
         }
      }
      #endregion Private method's

      #region Public method's
      public bool UpstreamProtectionRequested
      {
         get { return HasUpstreamProtection.Value; }
      }

      public bool ContactorRequested
      {
         get { return HasContactor.Value; }
      }

      public bool RcdRequested
      {
         get { return HasRcd.Value; }
      }

      public bool RcdHasFireProtection
      {
         get { return HasProtectionAgainstFire.Value; }
      }

      public SwitchgearStandardTypeOf StandardTypeOfAsEnum
      {
         // Enum.Parse throws when the stored value is null or not a member name of
         // SwitchgearStandardTypeOf.
         get { return (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), StandardTypeOf.Value); }
      }

      public bool RcdHasContactProtection
      {
         get { return HasDirectContactProtection.Value; }
      }

      public RcdImplementation DesiredRcdImplementation
      {
         // Throws when the stored implementation is not a RcdImplementation member name.
         get { return (RcdImplementation)Enum.Parse(typeof(RcdImplementation), EarthLeakageImplementation.Value); }
      }

      public RcdClass DesiredRcdClass
      {
         get
         {
            // A null class means no preference, so it maps to RcdClass.Any rather than being
            // parsed.
            return EarthLeakageClass.Value == null ? RcdClass.Any : (RcdClass)Enum.Parse(typeof(RcdClass), EarthLeakageClass.Value);
         }
      }

      public List<ElectricalProperty> ObtainRcdElectricalPropertiesList()
      {
         return new List<ElectricalProperty> { HasRcd, EarthLeakageClass, EarthLeakageImplementation, HasProtectionAgainstFire, HasDirectContactProtection };
      }

      public List<ElectricalProperty> ObtainUpstreamProtectionElectricalPropertiesList()
      {
         return new List<ElectricalProperty> { HasUpstreamProtection, TripClass, UpstreamProtectionImplementation };
      }

      public List<ElectricalProperty> ObtainContactorElectricalPropertiesList()
      {
         return new List<ElectricalProperty> { HasContactor, CoordinationTypeOf, ContactorImplementation };
      }

      public List<ElectricalProperty> ObtainSoftStarterElectricalPropertiesList()
      {
         return new List<ElectricalProperty> { HasSoftStarter };
      }

      /// <summary>
      /// Kernel project dev version 0.0024
      /// </summary>
      public void ModifyForKernelProjectDevVersion0X24Compatibity()
      {
         // Builds only the groups that are missing and then applies the motor protection rules to
         // them, because older projects were saved without these properties.
         BuildUpstreamProtectionProperties();
         BuildContactorProperties();
         BuildSoftStarterProperties();
         UpdateMotorProtectionApplicability();
      }

      /// <summary>
      /// Kernel project dev version 0.0026
      /// Evolution : create a new prop HasContactor in SWG
      /// </summary>
      public void ModifyForKernelProjectDevVersion0X26Compatibity()
      {
         // HasContactor stands in for the whole motor protection group. HasUpstreamProtection is
         // assumed to exist whenever HasContactor does.
         if (HasContactor != null)
         {
            HasContactor.Value = false;
            HasContactor.DefaultValue = false;

            HasUpstreamProtection.Value = false;
            HasUpstreamProtection.DefaultValue = false;
         }
      }

      /// <summary>
      /// Kernel project dev version 0.30
      /// Evelution :secondary characteristics: isize phase
      /// </summary>
      public void ModifyForKernelProjectDevVersion0X30Compatibity()
      {
         var resources = Utilities.ElectricalEquipmentResources.Instance;
         // Replaces the property unconditionally, so any value it held before is dropped.
         iSizePhaseUser = new DoubleElectricalProperty(resources, "EC.SWG.ATT.ISizePhaseUser", GetType(), this, "ISizePhaseUser");
      }

      /// <summary>
      /// Kernel project dev version 0.48
      /// Change the earth leakage implementation value from "part of multi-functions device " to "part of multi-functions device (TESYS U)"
      /// if HasRcd = true
      /// </summary>
      public virtual void ModifyForKernelProjectDevVersion0X48Compatibity()
      {
         if (hasRcdProperty.Value)
         {
            var resources = Utilities.ElectricalEquipmentResources.Instance;
            // Reloads the implementation range so that a stored multi-function value is mapped
            // onto the current list. It does this only for devices with an RCD.
            UpdateEarthLeakageImplementation();
            if(earthLeakageClassProperty.Value ==  RcdClass.Any.ToString())
            {
               // The class is rebuilt from resources only when it held Any, so a specific class
               // the user chose is kept.
               earthLeakageClassProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.EarthLeakageClass", GetType(), this, "EarthLeakageClass"); 
            }
         }
      }

      /// <summary>
      /// Kernel project dev version 0.487
      /// </summary>
      public virtual void ModifyForKernelProjectDevVersion0X487Compatibity()
      {
         // The applicability is captured before the property is rebuilt, because the new instance
         // would otherwise lose the current RCD state. Its value returns to the resource default.
         bool isApplicable = hasProtectionAgainstFireProperty.IsApplicable;
         var resources = Utilities.ElectricalEquipmentResources.Instance;
         
         hasProtectionAgainstFireProperty = new BooleanElectricalProperty(resources, "EC.SWG.ATT.HasProtectionAgainstFire", GetType(), this, "HasProtectionAgainstFire");
         hasProtectionAgainstFireProperty.IsApplicable = isApplicable;
         
         if (earthLeakageClassProperty.Value == "Any")
         {
            var earthLeakageClass = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.EarthLeakageClass", GetType(), this, "EarthLeakageClass");
            // Any is replaced only when the current resource range no longer offers it.
            // Applicability is set again from HasRcd because the new instance does not go through
            // UpdateRcdApplicability.
            if(!earthLeakageClass.ValueList.ContainsKey("Any"))
            {
               earthLeakageClassProperty = earthLeakageClass;
               earthLeakageClassProperty.IsApplicable = HasRcd.Value;
            }
         }

         if (EarthLeakageImplementation.Value == "Any")
         {
            var earthLeakageImplementation = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.EarthLeakageImplementation", GetType(), this, "EarthLeakageImplementation");
            if (!earthLeakageImplementation.ValueList.ContainsKey("Any"))
            {
               earthLeakageImplementationProperty = earthLeakageImplementation;
               earthLeakageImplementationProperty.IsApplicable = HasRcd.Value;
            }
         }
         // Runs last so that a freshly built implementation property also gets the device-type
         // restrictions.
         UpdateEarthLeakageImplementation();
      }

      public void UpdateEarthLeakageImplementation()
      {
         // The previous instance is kept so that its selection can be restored after the range is
         // reloaded.
         StringCollectionElectricalProperty oldEarthLeakageImplementationProperty = earthLeakageImplementationProperty;
         var resources = Utilities.ElectricalEquipmentResources.Instance;
         
         if (earthLeakageImplementationProperty == null)
         {
            earthLeakageImplementationProperty = new StringCollectionElectricalProperty(resources, "EC.SWG.ATT.EarthLeakageImplementation", GetType(), this, "EarthLeakageImplementation");
         }
         earthLeakageImplementationProperty.ReLoadRangeValues();
         // The keys are copied into a list so entries can be removed without changing the
         // property's own value list.
         List<string> valueList = new List<string>(earthLeakageImplementationProperty.ValueList.Keys);

         if (this is CircuitBreaker)
         {
            if (StandardTypeOfAsEnum == SwitchgearStandardTypeOf.VIGInstDevice)
            {
               // For a VIG instantaneous device, Monob is not an allowed implementation.
               valueList.Remove(RcdImplementation.Monob.ToString());
               // The previously selected value stays selected when it is still in the list;
               // otherwise the current value or the first allowed value is chosen.
               if (oldEarthLeakageImplementationProperty != null && valueList.Contains(oldEarthLeakageImplementationProperty.Value))
               {
                  earthLeakageImplementationProperty.UpdateAuthorizedValues(valueList, oldEarthLeakageImplementationProperty.Value.ToString());
                  return;
               }
               string newValue = valueList.Contains(earthLeakageImplementationProperty.Value) ? earthLeakageImplementationProperty.Value : valueList[0];
               earthLeakageImplementationProperty.UpdateAuthorizedValues(valueList, newValue);
            }
            else
            {  
               if (oldEarthLeakageImplementationProperty != null && valueList.Contains(oldEarthLeakageImplementationProperty.Value))
               {
                  earthLeakageImplementationProperty.UpdateAuthorizedValues(valueList, oldEarthLeakageImplementationProperty.Value.ToString());
                  return;
               }
            }

         }
         else if (this is FuseCombinationUnit)
         {
            // A fuse combination unit cannot use Monob or a separated Vigi. Its selection is
            // always forced to MultiFunctionsTesysU, whatever was chosen before.
            valueList.RemoveAll(x =>
                                        x.ToString() == RcdImplementation.MonobPlusSeparatedVigi.ToString() ||
                                        x.ToString() == RcdImplementation.SeparatedVigi.ToString() ||
                                        x.ToString() == RcdImplementation.Monob.ToString());
            earthLeakageImplementationProperty.UpdateAuthorizedValues(valueList, RcdImplementation.MultiFunctionsTesysU.ToString());
         }
      }

      /// <summary>
      /// Reset earth leakage class property authorized values (and select one authorized if needed)
      /// </summary>
      /// <param name="classValueList">Authorized values</param>
      public void UpdateAllowedClassProperties(List<string> classValueList)
      {
         // The current class is kept when it is still allowed; otherwise the first entry is
         // chosen. The list must not be empty, or indexing it throws.
         string newValue = classValueList.Contains(EarthLeakageClass.Value) ? EarthLeakageClass.Value : classValueList[0];
         EarthLeakageClass.UpdateAuthorizedValues(classValueList, newValue);
      }
      #endregion

      public override void UpdatePropertyAfterComponentAdded()
      {
         base.UpdatePropertyAfterComponentAdded();
         // Replays the implementation change handler with the current value so that anything that
         // depends on it is recomputed after a component is added. The handler receives an empty
         // argument array.
         if (EarthLeakageImplementation.ChangePropertyDelegateToCall != null)
         {
            EarthLeakageImplementation.ChangePropertyDelegateToCall(this, EarthLeakageImplementation, EarthLeakageImplementation.Value, EarthLeakageImplementation.DisplayedValue, new object[0]);
         }
      }
   /// <summary>
   /// no validate for KernelDevProjectVersion 0.48
   /// Add new property to select modular contactor
   /// </summary>
      public void ModifyForKernelProjectDevVersion0X491Compatibity(bool lightingBlock)
      {
         // Only projects without this property are changed. It starts out false, and for lighting
         // blocks it is made applicable whatever CanHaveModularContactor says.
         if (needModularContactorProperty == null)
         {
            var resources = Utilities.ElectricalEquipmentResources.Instance;
            needModularContactorProperty = new BooleanElectricalProperty(resources, "EC.CBR.ATT.NeedModularContactor", GetType(), this, "NeedModularContactor");
            if (lightingBlock)
            {
               NeedModularContactor.IsApplicable = true;
            }
            NeedModularContactor.Value = false;
         }
      }

   }
}
