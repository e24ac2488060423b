using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUISolutionUseCases
{
    /// <summary>  
    /// This Use Case applies Global Lock.
    /// </summary>
    internal class GuiUseCaseGlobalLock : GUIUseCase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiUseCaseGlobalLock"/> class.
        /// </summary>
        public GuiUseCaseGlobalLock( GUIController theParentController ): base( theParentController )
        {
            _theParentController = theParentController;
        }
        #endregion

        #region Private members
        /// <summary>
        /// Kept alongside the base class's own reference to the parent controller.
        /// </summary>
        private GUIController _theParentController;
        #endregion

        #region GUIUseCaseBase methods
        /// <summary>
        /// Check pre conditions.
        /// </summary>
        /// <returns>always true</returns>
        protected override bool CheckPreConditions( params object[] LaunchParameters )
        {
            // Nothing to check
            const bool allGood = true;
            return allGood;
        }

        /// <summary>
        /// Check the post conditions.
        /// </summary>
        /// <returns>always true</returns>
        protected override bool CheckPostConditions( params object[] LaunchParameters )
        {
            // Nothing to check
            const bool allGood = true;
            return allGood;
        }

        /// <summary>
        /// Called in order to do the stuff associated with this use case.
        /// </summary>
        /// <returns></returns>
        protected override bool UseCaseTreatment( params object[] launchParameters )
        {
            WPFHelpers.StartWaitCursor();
            #region try/finnaly
            try
            {                
                // launchParameters[0] is the lock flag: true locks, false unlocks. It is converted
                // with the invariant culture so that text values such as "True" parse the same on
                // every locale.
                if ( Convert.ToBoolean( launchParameters[0],CultureInfo.InvariantCulture))
                {
                    HandleLockingForComponents();
                }
                else
                {
                    HandleUnlockingForComponents();
                }
               
            }
            finally
            {
                // The wait cursor is always restored, even if a kernel use case throws partway
                // through the components. Components already handled keep their new state.
                WPFHelpers.StopWaitCursor();
            } 
            #endregion
            // Always true. Failures inside the treatment surface as exceptions, not as a false
            // result.
            return true;

        }

        private void HandleLockingForComponents()
        {
            //Get List of mutualised component to not apply global lock to them
            List<Guid> mutualisedComponentList = Session.KernelController.FindMutuaLisedElectricalComponents();
            // Only components of the current electrical network are visited. The cast assumes that
            // network is a ComponentsGroup.
            var componentList = ((ComponentsGroup)Session.KernelController.CurrentProject.CurrentElectricalNetwork).ElectricalComponents.Values;
            foreach (ElectricalNetworkComponent theElectricalNetworkComponent in componentList)
            {
                if ( !mutualisedComponentList.Contains(theElectricalNetworkComponent.ElectricalComponent.Id))
                {
               switch ( theElectricalNetworkComponent.ElectricalNetworkComponentType)
                {
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNode:
                        {
                            //nothing to lock
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.CommutationDevice:
                        {
                            SetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.Cable:
                    case ElectricalNetworkComponentTypeEnumeration.BusbarTrunking:
                    case ElectricalNetworkComponentTypeEnumeration.MVCable:
                    case ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer:
                    case ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer:
                        {
                            ( theElectricalNetworkComponent.ElectricalComponent.Sr as  JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty).IsLocked = true;
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.RcdDevice:                    
                        {
                            var currentRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                            // When RCD sizing has solutions, the component's sizing is locked and
                            // its current RCD curve is locked as well. Otherwise only the
                            // component sizing is locked.
                            if ( currentRCDComponent!= null && currentRCDComponent.RcdSizingResult!=null && currentRCDComponent.RcdSizingResult.SolutionList.Count >0)
                            {
                                SetManualChoiceForComponents(theElectricalNetworkComponent, false);
                                // Every link down to the RcdFunctionSetting must be present,
                                // because LockCurveForRCD reads IsLocked on the setting directly.
                                if(currentRCDComponent.RcdSizingResult!=null && currentRCDComponent.RcdSizingResult.CurrentSolution!=null && currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve!=null && currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting!=null && currentRCDComponent.RcdSizingResult.SolutionList.Count >0)
                            {
                                   LockCurveForRCD( true,(RcdFunctionSetting) currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                            }                               
                            }
                            else
                            {
                                 SetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            }


                            //Selectivity
                            if ( Session.CurrentKernelProject.NetworkSelectivityController != null )
                            {

                                    // Couples depend on the schematic's current operating mode, so
                                    // only the curves for that mode are locked.
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                    if (couples != null)
                                    {                                
                                    // Only the first protection couple returned for this component
                                    // and operating mode is locked. The list is expected to hold
                                    // at least one couple whenever it is not null.
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if ( couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(true, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if(couple.UpStreamProtectionFunctionSettings!=null) 
                                        LockCurveForCbFuse(true,  couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    }
                            }

                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.Fuse:
                        {
                            var fuseRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                            if (fuseRCDComponent!=null && fuseRCDComponent.RcdSizingResult!=null && fuseRCDComponent.RcdSizingResult.SolutionList.Count >0)
                            {
                                if ( fuseRCDComponent.RcdSizingResult != null && fuseRCDComponent.RcdSizingResult.CurrentSolution != null && fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve != null && fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting != null && fuseRCDComponent.RcdSizingResult.SolutionList.Count > 0)
                                {
                                    LockCurveForRCD(true, (RcdFunctionSetting)fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                                }
                            }

                            //Selectivity
                            if ( Session.CurrentKernelProject.NetworkSelectivityController != null )
                            {
                              
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                        if (couples != null)
                                    {                                 
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if ( couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(true, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if(couple.UpStreamProtectionFunctionSettings!=null) 
                                        LockCurveForCbFuse(true,  couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    }
                            }

                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.MVCellCircuitBreakerSwitch:
                        {
                            if (Session.CurrentKernelProject.NetworkSelectivityController != null)
                            {
                                List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                if (couples != null)
                                {                               
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    // For MV cell circuit breakers the component's own sizing is
                                    // locked only if the couple carries breaker or fuse settings.
                                    // Its MV relay curves are locked separately below.
                                    if (couple.DownStreamProtectionFunctionSettings != null)
                                        SetManualChoiceForComponents(theElectricalNetworkComponent, false);
                                    if (couple.UpStreamProtectionFunctionSettings != null)
                                        SetManualChoiceForComponents(theElectricalNetworkComponent, false);
                                    if (couple.DownStreamMVRelayProtectionFunctionSettings != null)
                                        LockCurveForCbMvRelay(true, couple.DownStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                    if (couple.UpStreamMVRelayProtectionFunctionSettings != null)
                                        LockCurveForCbMvRelay(true, couple.UpStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                }
                            }
                            break;
                        }
                      // Any other component type gets its component sizing choice locked, without
                      // curve settings.
                      default :
                        {
                            SetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            break;
                        }
                }}
                else
                {
                    // Shared components keep their sizing choice, so only their curve settings are
                    // locked here: RCD curves and breaker or fuse curves for RCD devices and
                    // fuses, and breaker and MV relay curves for MV cell circuit breakers. No
                    // manual choice is created on this path.
                    switch ( theElectricalNetworkComponent.ElectricalNetworkComponentType)
                    {
                    
                        case ElectricalNetworkComponentTypeEnumeration.RcdDevice:
                            {
                                var currentRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                                if ( currentRCDComponent!= null && currentRCDComponent.RcdSizingResult!=null && currentRCDComponent.RcdSizingResult.SolutionList.Count >0)
                                {
                                    if (currentRCDComponent.RcdSizingResult !=null &&  currentRCDComponent.RcdSizingResult.CurrentSolution!=null && currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve!=null && currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting!=null && currentRCDComponent.RcdSizingResult.SolutionList.Count >0)
                                {
                                    LockCurveForRCD( true,(RcdFunctionSetting) currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                                } }

                                //Selectivity
                                if ( Session.CurrentKernelProject.NetworkSelectivityController != null )
                            {
                              
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                    if (couples != null)
                                    {                                 
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if ( couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(true, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if(couple.UpStreamProtectionFunctionSettings!=null) 
                                        LockCurveForCbFuse(true,  couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    }
                                }
                            
                                break;
                            }
                        case ElectricalNetworkComponentTypeEnumeration.Fuse:
                            {
                                var fuseRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                                if (fuseRCDComponent != null && fuseRCDComponent.RcdSizingResult != null && fuseRCDComponent.RcdSizingResult.SolutionList.Count > 0)
                                {
                                    if (fuseRCDComponent.RcdSizingResult != null && fuseRCDComponent.RcdSizingResult.CurrentSolution != null && fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve != null && fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting != null && fuseRCDComponent.RcdSizingResult.SolutionList.Count > 0)
                                    {
                                        LockCurveForRCD(true, (RcdFunctionSetting)fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                                    }
                                }

                                //Selectivity
                                if ( Session.CurrentKernelProject.NetworkSelectivityController != null )
                            {
                              
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                        if (couples != null)
                                    {                                 
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if ( couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(true, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if(couple.UpStreamProtectionFunctionSettings!=null) 
                                        LockCurveForCbFuse(true,  couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    }
                                }
                            
                                break;
                            }
                        case ElectricalNetworkComponentTypeEnumeration.MVCellCircuitBreakerSwitch:
                            {
                                if (Session.CurrentKernelProject.NetworkSelectivityController != null)
                                {
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                    if (couples != null)
                                    {                                  
                                        JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                        if (couple.DownStreamProtectionFunctionSettings != null)
                                            LockCurveForCbFuse(true, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                        if (couple.UpStreamProtectionFunctionSettings != null)
                                            LockCurveForCbFuse(true, couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                        if (couple.DownStreamMVRelayProtectionFunctionSettings != null)
                                            LockCurveForCbMvRelay(true, couple.DownStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                        if (couple.UpStreamMVRelayProtectionFunctionSettings != null)
                                            LockCurveForCbMvRelay(true, couple.UpStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                    }
                                }
                                break;
                            }
                    }
                }
            }
        }

        private void HandleUnlockingForComponents()
        {
            //Get List of mutualised component to not apply global lock to them
            List<Guid> mutualisedComponentList = Session.KernelController.FindMutuaLisedElectricalComponents();
            // Same scope as locking: current network only, with shared components handled
            // separately.
            var componentList = ((ComponentsGroup)Session.KernelController.CurrentProject.CurrentElectricalNetwork).ElectricalComponents.Values;
            foreach (ElectricalNetworkComponent theElectricalNetworkComponent in componentList)
            {
                if ( !mutualisedComponentList.Contains(theElectricalNetworkComponent.ElectricalComponent.Id))
                {
               switch ( theElectricalNetworkComponent.ElectricalNetworkComponentType)
                {
                    case ElectricalNetworkComponentTypeEnumeration.ElectricalNode:
                        {
                            //nothing to lock
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.CommutationDevice:
                        {                            
                            ReSetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.Cable:
                    case ElectricalNetworkComponentTypeEnumeration.BusbarTrunking:
                    case ElectricalNetworkComponentTypeEnumeration.MVCable:
                    case ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer:
                    case ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer:
                        {
                            ( theElectricalNetworkComponent.ElectricalComponent.Sr as  JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty).IsLocked = false;
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.RcdDevice:                    
                        {
                            var currentRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                            if ( currentRCDComponent!= null && currentRCDComponent.RcdSizingResult!=null && currentRCDComponent.RcdSizingResult.SolutionList.Count >0)
                            {
                                // The RCD path clears both choices: false clears the component
                                // sizing choice, and true clears the choice held on the RCD sizing
                                // result.
                                ReSetManualChoiceForComponents(theElectricalNetworkComponent, false);
                                ReSetManualChoiceForComponents(theElectricalNetworkComponent, true);
                                if(currentRCDComponent.RcdSizingResult!=null && currentRCDComponent.RcdSizingResult.CurrentSolution!=null && currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve!=null && currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting!=null && currentRCDComponent.RcdSizingResult.SolutionList.Count >0)
                            {
                                   LockCurveForRCD( false,(RcdFunctionSetting) currentRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                            }                          
                            }
                            else
                            {
                                 ReSetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            }

                            //Selectivity
                            if ( Session.CurrentKernelProject.NetworkSelectivityController != null )
                            {
                                
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                    if (couples != null)
                                    {                                 
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if ( couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(false, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if(couple.UpStreamProtectionFunctionSettings!=null) 
                                        LockCurveForCbFuse(false,  couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    }
                            }

                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.Fuse:
                        {
                            // On unlock a fuse clears its sizing choice and, when RCD sizing has
                            // solutions, its RCD choice and RCD curve. Its selectivity curves are
                            // unlocked as well.
                            ReSetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            var fuseRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                            if (fuseRCDComponent != null && fuseRCDComponent.RcdSizingResult != null && fuseRCDComponent.RcdSizingResult.SolutionList.Count > 0)
                            {
                                ReSetManualChoiceForComponents(theElectricalNetworkComponent, true);
                                if (fuseRCDComponent.RcdSizingResult.CurrentSolution != null && fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve != null && fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting != null)
                                    LockCurveForRCD(false, (RcdFunctionSetting)fuseRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);
                            }

                            //Selectivity
                            if (Session.CurrentKernelProject.NetworkSelectivityController != null)
                            {
                                List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                if (couples != null)
                                {
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if (couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(false, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if (couple.UpStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(false, couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                }
                            }

                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.MVCellCircuitBreakerSwitch:
                        {
                            // The sizing choice is cleared whether or not selectivity couples
                            // exist, unlike the lock path, which depends on the couple's settings.
                            ReSetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            if ( Session.CurrentKernelProject.NetworkSelectivityController != null )
                            {
                                
                                    List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                        if (couples != null)
                                        {
                                            JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                            if (couple.DownStreamProtectionFunctionSettings != null)
                                            {
                                                LockCurveForCbFuse(false, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                            }
                                            if (couple.UpStreamProtectionFunctionSettings != null)
                                            {
                                                LockCurveForCbFuse(false, couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                            }
                                            if (couple.DownStreamMVRelayProtectionFunctionSettings != null)
                                                LockCurveForCbMvRelay(false, couple.DownStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                            if (couple.UpStreamMVRelayProtectionFunctionSettings != null)
                                                LockCurveForCbMvRelay(false, couple.UpStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                        }                            
                            }

                            break;
                        }
                    // Any other component type has only its component sizing choice cleared.
                    default:
                        {
                            ReSetManualChoiceForComponents(theElectricalNetworkComponent, false);
                            break;
                        }
                }
                }
                else
                {
                // Shared components keep their sizing choice on unlock as well. The curves locked
                // by the shared path are unlocked here: RCD curves and breaker or fuse curves for
                // RCD devices and fuses, and breaker and MV relay curves for MV cell circuit
                // breakers.
                switch (theElectricalNetworkComponent.ElectricalNetworkComponentType)
                {
                    case ElectricalNetworkComponentTypeEnumeration.RcdDevice:
                    case ElectricalNetworkComponentTypeEnumeration.Fuse:
                        {
                            var sharedRCDComponent = theElectricalNetworkComponent as IHasRcdResult;
                            if (sharedRCDComponent != null && sharedRCDComponent.RcdSizingResult != null && sharedRCDComponent.RcdSizingResult.SolutionList.Count > 0 && sharedRCDComponent.RcdSizingResult.CurrentSolution != null && sharedRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve != null && sharedRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting != null)
                                LockCurveForRCD(false, (RcdFunctionSetting)sharedRCDComponent.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting);

                            //Selectivity
                            if (Session.CurrentKernelProject.NetworkSelectivityController != null)
                            {
                                List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                if (couples != null)
                                {
                                    JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple couple = couples[0];
                                    if (couple.DownStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(false, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                    if (couple.UpStreamProtectionFunctionSettings != null)
                                        LockCurveForCbFuse(false, couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                }
                            }
                            break;
                        }
                    case ElectricalNetworkComponentTypeEnumeration.MVCellCircuitBreakerSwitch:
                        {
                            if (Session.CurrentKernelProject.NetworkSelectivityController != null)
                            {
                                List<JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity.ProtectionCouple> couples = Session.CurrentKernelProject.NetworkSelectivityController.GetProtectionCouple( Session.CurrentShematic.CurrentExploitationMode, theElectricalNetworkComponent.ElectricalComponent.Id );
                                if (couples != null)
                                {                                 
                                var couple = couples[0];
                                if (couple.DownStreamProtectionFunctionSettings != null)
                                    LockCurveForCbFuse(false, couple.DownStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                if (couple.UpStreamProtectionFunctionSettings != null)
                                    LockCurveForCbFuse(false, couple.UpStreamProtectionFunctionSettings as ProtectionFunctionSetting);
                                if (couple.DownStreamMVRelayProtectionFunctionSettings != null)
                                {
                                    LockCurveForCbMvRelay(false, couple.DownStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                                }
                                if (couple.UpStreamMVRelayProtectionFunctionSettings != null)
                                    LockCurveForCbMvRelay(false, couple.UpStreamMVRelayProtectionFunctionSettings as MVRelayProtectionFunctionSetting);
                            }
                            }
                            break;
                        }
                }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Apply global lock
        /// </summary>

        private void ApplyGlobalLock( ElectricalNetworkComponent theElectricalNetworkComponent, ComponentSizingResult sizingResult, bool forRcd)
        {
            // Without a current solution there is nothing to freeze, so the component is skipped.
            // Its sizing stays automatic after a global lock.
            if ( theElectricalNetworkComponent.SizingResult.CurrentSolution != null )
            {
                UseCaseCreateManualChoiceController createManualChoice = GetTheUseCaseCreateManualChoiceController(forRcd);
                // The manual choice is built from the current solution of the current sizing
                // result. Locking therefore pins whatever the last sizing picked rather than
                // asking the user.
                createManualChoice.LaunchUseCase( theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration.ByElectricalComponentTakenFromCurrentSizingResultCurrentSolution );
                ManualChoiceController manualChoiceController = createManualChoice.CreatedManualChoiceController;
                UseCaseSetManualChoiceController useCaseSetManualChoiceController = CreateTheSetKernelUseCase(forRcd);
                // True as the third argument applies the manual choice. RemoveGlobalLock passes
                // false with a null controller to undo it.
                useCaseSetManualChoiceController.LaunchUseCase( theElectricalNetworkComponent, manualChoiceController, true, false );

            }

        }

        /// <summary>
        /// Create the set manual choice use case from the kernel controller
        /// </summary>
        /// <param name="forRcd"></param>
        /// <returns></returns>
        private static UseCaseSetManualChoiceController CreateTheSetKernelUseCase(bool forRcd )
        {
            // forRcd selects the kernel use case that acts on the RCD sizing result instead of the
            // component sizing result. Create and set must use the same flag.
            return forRcd ? ( UseCaseSetManualChoiceController ) Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetRcdManualChoiceController) : ( UseCaseSetManualChoiceController ) Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController );
        }

        /// <summary>
        /// Select manual choice for components
        /// </summary>
        public void SetManualChoiceForComponents( ElectricalNetworkComponent theElectricalNetworkComponent, bool hasRcd )
        {           
            if ( theElectricalNetworkComponent != null)
            {
                // hasRcd true works on the RCD sizing result, which requires the component to
                // implement IHasRcdResult; otherwise nothing happens.
                if ( hasRcd )
                {
                    var theElectricalNetworkComponentWithRcd = theElectricalNetworkComponent as IHasRcdResult;
                    if ( theElectricalNetworkComponentWithRcd != null )
                    {
                        RcdSizingResult sizingResult = theElectricalNetworkComponentWithRcd.RcdSizingResult;                        
                        ApplyGlobalLock(theElectricalNetworkComponent, sizingResult, true);
                    }

                }
                else
                {
                    ComponentSizingResult sizingResult = theElectricalNetworkComponent.SizingResult;
                    // A fuse whose calculated solution is already locked is skipped, so its
                    // existing lock is not replaced by a new manual choice. Other component types
                    // are always relocked.
                    if (theElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Fuse)
                    {
                        // sizingResult is read without a null check, so a fuse reaching this point
                        // is expected to have a SizingResult.
                        if (!sizingResult.CalculatedSolutionLocked)
                        {
                            ApplyGlobalLock(theElectricalNetworkComponent, sizingResult, false);
                        } 
                    }
                    else
                    {
                        ApplyGlobalLock(theElectricalNetworkComponent, sizingResult, false);
                    }

                }
            }

        }

        public void ReSetManualChoiceForComponents(ElectricalNetworkComponent theElectricalNetworkComponent, bool hasRcd)
        {
            if (theElectricalNetworkComponent != null)
            {
                // Same split as SetManualChoiceForComponents: true targets the RCD sizing result,
                // false the component sizing result.
                if (hasRcd)
                {
                    var theElectricalNetworkComponentWithRcd = theElectricalNetworkComponent as IHasRcdResult;
                    if (theElectricalNetworkComponentWithRcd != null)
                    {
                        RcdSizingResult sizingResult = theElectricalNetworkComponentWithRcd.RcdSizingResult;
                        RemoveGlobalLock(theElectricalNetworkComponent, sizingResult, true);
                    }
                }
                else
                {
                    ComponentSizingResult sizingResult = theElectricalNetworkComponent.SizingResult;
                    RemoveGlobalLock(theElectricalNetworkComponent, sizingResult, false);
                }
            }
        }

        private UseCaseSetMotorStarterManualChoiceController CreateTheUseCaseSetMotorStarterManualChoiceController()
        {
            return ( UseCaseSetMotorStarterManualChoiceController ) Session.KernelController.GetUseCase( KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController );
        }

        private UseCaseCreateManualChoiceController GetTheUseCaseCreateManualChoiceController(bool forRcd )
        {
            // Must match the flag given to CreateTheSetKernelUseCase, so that the created
            // controller fits the use case that applies it.
            return forRcd ? ( UseCaseCreateManualChoiceController ) Session.KernelController.GetUseCase( KernelUseCaseTypeEnumeration.UseCaseRcdCreateManualChoiceController ) : ( UseCaseCreateManualChoiceController ) Session.KernelController.GetUseCase( KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController );
        }

        private UseCaseCreateMotorStarterManualChoiceController GetTheUseCaseCreateMotorStarterManualChoiceController()
        {
            return ( UseCaseCreateMotorStarterManualChoiceController ) Session.KernelController.GetUseCase( KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController );
        }

        public bool ApplyLock( bool isLockingNeeded )
        {
            // Wraps the flag in the parameter array read by UseCaseTreatment. Passing null for the
            // post-condition check skips it.
            return LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, new Object[] {isLockingNeeded});
        }

        private void RemoveGlobalLock( ElectricalNetworkComponent theElectricalNetworkComponent, ComponentSizingResult sizingResult, bool forRcd )
        {
            // Either argument being null makes unlocking a no-op instead of an error.
            if ( theElectricalNetworkComponent == null )
                return;
            if ( sizingResult == null )
                return;
            // Only a manual choice is cleared. Any other choice type is left unchanged, so
            // unlocking a component that was never locked does nothing.
            if ( sizingResult.IsManualChoice )
            {               
                    UseCaseSetManualChoiceController useCaseSetManualChoiceController = CreateTheSetKernelUseCase(forRcd);
                    // A null controller with false as the third argument asks the kernel use case
                    // to drop the manual choice. The locking path passes a real controller with
                    // true instead.
                    useCaseSetManualChoiceController.LaunchUseCase(theElectricalNetworkComponent, (ManualChoiceController)null, false, false);              
            }
        }

        private void LockCurveForCbFuse(bool value, ProtectionFunctionSetting setting)
        {
            // The use case is fetched from the kernel controller on every call, not cached.
            UseCaseChangePropertyCurveSettings useCaseSetLockedForCouple = (UseCaseChangePropertyCurveSettings)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCurveSettings);
            if (value)
            {
                // The change use case is launched only when the locked state actually differs, so
                // a curve already in the requested state is left untouched. The string argument
                // carries the same flag in text form.
                if (!setting.IsLocked.Value)
                    useCaseSetLockedForCouple.LaunchUseCase(setting, setting.IsLocked, true, "True", new object());
            }
            else
            {
                if (setting.IsLocked.Value)
                    useCaseSetLockedForCouple.LaunchUseCase(setting, setting.IsLocked, false, "False", new object());
            }
        }

        private void LockCurveForRCD(bool value, RcdFunctionSetting setting)
        {
            UseCaseChangePropertyRcdCurveSettings useCaseSetLockedForCouple = (UseCaseChangePropertyRcdCurveSettings)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyRcdCurveSettings);
            if (value)
            {
                // Same rule as for breaker and fuse curves: no change is launched when the RCD
                // curve is already in the requested state.
                if (!setting.IsLocked.Value)
                    useCaseSetLockedForCouple.LaunchUseCase(setting, setting.IsLocked, true, "True", new object());
            }
            else
            {
                if (setting.IsLocked.Value)
                    useCaseSetLockedForCouple.LaunchUseCase(setting, setting.IsLocked, false, "False", new object());
            }
        }

        private void LockCurveForCbMvRelay(bool value, MVRelayProtectionFunctionSetting setting)
        {
            UseCaseChangePropertyCurveSettings useCaseSetLockedForCouple = (UseCaseChangePropertyCurveSettings)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCurveSettings);
            if (value)
            {
                // MV relay settings go through the same curve settings use case as breaker and
                // fuse settings, and only when the state differs.
                if (!setting.IsLocked.Value)
                    useCaseSetLockedForCouple.LaunchUseCase(setting, setting.IsLocked, true, "True", new object());
            }
            else
            {
                if (setting.IsLocked.Value)
                    useCaseSetLockedForCouple.LaunchUseCase(setting, setting.IsLocked, false, "False", new object());
            }
        }
        #endregion
    }
}
