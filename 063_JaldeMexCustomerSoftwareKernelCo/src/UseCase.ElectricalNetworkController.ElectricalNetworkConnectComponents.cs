using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;



using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        #region Attributes

        /// <summary>
        /// This is set by CheckPreconditions and read by the treatment step, so the two must run in
        /// that order on the same instance.
        /// </summary>
        private ConnectionInformation _connectionInformation = null;
        /// <summary>
        /// These stay null until FindConnectionTerminals runs. The loop and coupling checks assume
        /// they are set.
        /// </summary>
        private Terminal _upstreamTerminal = null; 
        private Terminal _downstreamTerminal = null;
        bool analyzeMutualisation = false;
        private const int MaxNumberOfSourceInMutualSource = 4;


        #endregion

        #region Constructors

        #region Constructor

        public UseCaseElectricalNetworkConnectComponents(KernelController theParentController):
               base(theParentController)
        {
        }

        #endregion
#endregion


        #region Methods

        #region Implementation of redefined services from the parent class

        #region CheckPreconditions

        /// <summary>
        /// Seven elements are from block, from terminal type, from guid, to block, to terminal
        /// type, to guid and the reconnection flag. Six elements are the same without the flag,
        /// which is then taken as false. Four elements have no guids.
        /// </summary>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            #region Launch Parameters is fromFunctionalBlockToConnect, fromTerminalType, fromTerminalGuid, ToFunctionalBlockToConnect, ToTerminalType, ToTerminalGuid, isReconnection
            if (launchParameters.Length == 7)
            { // Launch Parameters is fromFunctionalBlockToConnect, fromTerminalType, fromTerminalGuid, ToFunctionalBlockToConnect, ToTerminalType, ToTerminalGuid, isReconnection

                return CheckPreconditions((FunctionalBlock)launchParameters[0], (TerminalType)launchParameters[1], (Guid)launchParameters[2],
                                          (FunctionalBlock)launchParameters[3], (TerminalType)launchParameters[4], (Guid)launchParameters[5], (Boolean)launchParameters[6]);
            }
            #endregion

            #region Launch Parameters is fromFunctionalBlockToConnect, fromTerminalType, fromTerminalGuid, ToFunctionalBlockToConnect, ToTerminalType, ToTerminalGuid
            // Without the flag the call is treated as a new connection, so the reconnection type
            // restriction does not apply.
            if (launchParameters.Length == 6)
            { // Launch Parameters is fromFunctionalBlockToConnect, fromTerminalType, fromTerminalGuid, ToFunctionalBlockToConnect, ToTerminalType, ToTerminalGuid
                return CheckPreconditions((FunctionalBlock)launchParameters[0], (TerminalType)launchParameters[1], (Guid)launchParameters[2],
                          (FunctionalBlock)launchParameters[3], (TerminalType)launchParameters[4], (Guid)launchParameters[5], false);
            }
            #endregion

            #region Launch Parameters is fromFunctionalBlockToConnect, fromTerminalType, ToFunctionalBlockToConnect, ToTerminalType
            // The four-element form passes no guids, which maps to Guid.Empty for both terminals.
            if (launchParameters.Length == 4)
            { // Launch Parameters is fromFunctionalBlockToConnect, fromTerminalType, ToFunctionalBlockToConnect, ToTerminalType
              return CheckPreconditions((FunctionalBlock)launchParameters[0], (TerminalType)launchParameters[1], (FunctionalBlock)launchParameters[2], (TerminalType)launchParameters[3]);
            }
            #endregion
            // Any count other than seven, six or four is cast as the four-parameter form. Fewer
            // than four elements throws IndexOutOfRangeException, and a wrong element type throws
            // InvalidCastException.
            return CheckPreconditions((FunctionalBlock)launchParameters[0], (TerminalType)launchParameters[1], (FunctionalBlock)launchParameters[2], (TerminalType)launchParameters[3]);

        }

        public bool CheckPreconditions(FunctionalBlock fromFunctionalBlockToConnect, TerminalType fromTerminalType, FunctionalBlock toFunctionalBlockToConnect, TerminalType toTerminalType)
        {
            // Guid.Empty means no particular terminal is requested, so FindConnectionTerminals
            // picks or creates one. Reconnection is false in this form.
            return CheckPreconditions(fromFunctionalBlockToConnect, fromTerminalType, System.Guid.Empty, toFunctionalBlockToConnect, toTerminalType, System.Guid.Empty, false);
        }

        /// <summary>
        /// This returns false after sending one user message when a rule fails. It throws
        /// ArgumentNullException for a null block. On success it leaves _connectionInformation and
        /// both terminals set for the treatment step.
        /// </summary>
        public bool CheckPreconditions(FunctionalBlock fromFunctionalBlockToConnect, TerminalType fromTerminalType, Guid fromTerminalGuid, FunctionalBlock toFunctionalBlockToConnect, TerminalType toTerminalType, Guid toTerminalGuid, bool isReconnection)
        {
            #region Check Argument
            if (fromFunctionalBlockToConnect == null)
            {
                // A null block is rejected before any terminal is created, so there is nothing to
                // clean up on this path.
                throw new ArgumentNullException("fromFunctionalBlockToConnect");
            }

            if (toFunctionalBlockToConnect == null)
            {
                throw new ArgumentNullException("toFunctionalBlockToConnect");
            }
            #endregion Check Argument

            // Each later check runs only while this flag is still true. The first failing rule
            // sends the only message, and the later rules are not evaluated.
            Boolean theOkFlag = true;
            try
            {
                #region Check FunctionalBlock is can be reconnecting block.
                // A reconnection is accepted only when the target block is one of the listed
                // types. When isReconnection is false this test never rejects, whatever the type.
                if (isReconnection && (toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.EqElectricalNetwork 
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.IndependentReceptacleObject
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.PublicDistribution
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.IndependantRemoteIndicator
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.DirectLoad

                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.TGBT
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.InternalReceptacleObject
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.Way
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.RemoteIndicator
                     && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.Load

                       && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.DirectLoadSS
                       && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.InternalReceptacleObjectSS
                       && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.LoadSS
                       && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.SaveSourceBlock
                      && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.MotorSS
                      && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.RemoteControlledObjectSS
                      && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.RemoteIndicatorSS
                      && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.DownstreamSystems
                      )
                    )
                {
                    theOkFlag = false;
                }
            
                if (!theOkFlag) //Error management
                {
                    // This message is sent once, before any terminal search, so nothing has to be
                    // removed yet for this rejection.
                    SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.ReconnectionNotAllowed", MessageBehavior.Message, null);
                }
                #endregion

                #region build theConnectionInformation
                if (theOkFlag)
                {
                
                    // The upstream and downstream blocks in the result come from this call, and
                    // they can differ from the from/to order the caller gave. All later checks use
                    // _connectionInformation rather than the parameters.
                    _connectionInformation = BuildConnectionInformation(fromFunctionalBlockToConnect, fromTerminalType, toFunctionalBlockToConnect, toTerminalType);

                    theOkFlag = _connectionInformation.OkFlag;
                    if (!theOkFlag) //Error management
                    {
                        SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.IncompatiblePoints", MessageBehavior.Message, null);
                    }
                }
                #endregion

                #region Check Output to Input Rule
                if (theOkFlag)
                {
                    // The matrix is consulted only for output-to-input and
                    // output-to-direct-UPS-input connections, and output-to-coupler uses its own
                    // matrix. Other categories pass this step unchecked.
                    if (_connectionInformation.theConnectionCategory == ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToInput
                        || _connectionInformation.theConnectionCategory == ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToDirectUpsInput)
                    {
                       
                        
                        // The reconnection flag is forwarded, so the matrix can judge a
                        // reconnection differently from a first connection.
                        theOkFlag = CheckOutputInputConnectionCreation(_connectionInformation.UpstreamFunctionalBlock, _connectionInformation.DownstreamFunctionalBlock, isReconnection);
                        if (!theOkFlag)
                        {
                            SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.MatrixDontAllowConnection", MessageBehavior.Message, null);
                        }
                    }
                    else if (_connectionInformation.theConnectionCategory == ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToCoupler)
                    {
                        theOkFlag = CheckOutputCouplerConnectionCreation(_connectionInformation.UpstreamFunctionalBlock, _connectionInformation.DownstreamFunctionalBlock, isReconnection);
                        if (!theOkFlag)
                        {
                            SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.MatrixDontAllowConnection", MessageBehavior.Message, null);
                        }
                    }
                }
                #endregion
                #region Check Busbar Connexion Rules
                // A busbar on the downstream side gets the general busbar rules as well as the
                // coupling, capacitor and surge-arrester rules. A block that is not a
                // DistributionBlock holding a NetBusbar skips all of them.
                if (theOkFlag && _connectionInformation.DownstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)
                {
                
                    DistributionBlock aProtectionDevicesTheDownstreamFunctionalBlock  = _connectionInformation.DownstreamFunctionalBlock as DistributionBlock;
                
                    if (aProtectionDevicesTheDownstreamFunctionalBlock != null)
                    {
                        
                        NetBusbar aBusbar = aProtectionDevicesTheDownstreamFunctionalBlock.DistributionItem as NetBusbar;
                        if (aBusbar != null)
                        {
                            // Busbar rules are chained in a fixed order: general, coupling,
                            // capacitor, then surge arrester. Only the first failing rule takes
                            // effect.
                            theOkFlag = CheckBusbarConnexionRules(aBusbar);

                            if (theOkFlag)
                            {
                                theOkFlag = CheckBusbarCouplingConnexionRules(aBusbar);
                            }

                            if (theOkFlag)
                            {
                                theOkFlag = CheckBusbarCapacitorConnexionRules(aBusbar);
                            }

                            if (theOkFlag)
                            {
                                theOkFlag = CheckBusbarSurgeArresterConnexionRules(aBusbar);
                            }
                        }
                    }
                }
                // A busbar on the upstream side gets only the coupling, capacitor and
                // surge-arrester rules. CheckBusbarConnexionRules is not applied here. The inner
                // flag tests repeat the outer one but keep the same stop-at-first-failure order.
                if (theOkFlag && _connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)
                {
                
                    DistributionBlock aProtectionDevicesTheDownstreamFunctionalBlock  = _connectionInformation.UpstreamFunctionalBlock as DistributionBlock;
                
                    if (aProtectionDevicesTheDownstreamFunctionalBlock != null)
                    {
                        
                        NetBusbar aBusbar = aProtectionDevicesTheDownstreamFunctionalBlock.DistributionItem as NetBusbar;
                        if (aBusbar != null)
                        {

                            if (theOkFlag)
                            {
                                theOkFlag = CheckBusbarCouplingConnexionRules(aBusbar);
                            }

                            if (theOkFlag)
                            {
                                theOkFlag = CheckBusbarCapacitorConnexionRules(aBusbar);
                            }

                            if (theOkFlag)
                            {
                                theOkFlag = CheckBusbarSurgeArresterConnexionRules(aBusbar);
                            }
                        }
                    }
                }
                #endregion

                #region Check Bts Surge Arrester Connexion Rules
                // This applies only to an upstream transformer, EV transformer or autotransformer.
                // A NetBtsDistribution item uses the BTS surge-arrester rules. Any other item,
                // including null, uses the lighting surge-arrester rule. A block that is not a
                // DistributionBlock skips both.
                if (theOkFlag && (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Transformer || _connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.EVTransformer || _connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Autotransformer))
                {
                    DistributionBlock aProtectionDevicesTheDownstreamFunctionalBlock = _connectionInformation.UpstreamFunctionalBlock as DistributionBlock;

                    if (aProtectionDevicesTheDownstreamFunctionalBlock != null)
                    {
                        NetBtsDistribution aBts = aProtectionDevicesTheDownstreamFunctionalBlock.DistributionItem as NetBtsDistribution;
                        if (aBts != null)
                        {
                            if (theOkFlag)
                            {
                                // This is evaluated only for a BTS distribution item. The lighting
                                // rule in the else branch takes no argument.
                                theOkFlag = CheckBtsSurgeArresterConnexionRules(aBts);
                            }
                        }
                        else
                        {
                            if (theOkFlag)
                            {
                                theOkFlag = CheckBtsLightingSurgeArresterConnexionRules();
                            }
                        }
                    }
                }
                #endregion

                #region Find Terminals (Free or existing Terminal)
                // This runs even when an earlier check has already failed. It fills
                // _upstreamTerminal and _downstreamTerminal, which the loop and coupling checks
                // below dereference. Any free terminals it creates are removed again at the end
                // when the flag is false.
                FindConnectionTerminals(fromTerminalGuid, toTerminalGuid);
                #endregion

                #region Check Loop
                // The loop test works on the owner components of the two resolved terminals, not
                // on the functional blocks themselves.
                if (theOkFlag && ParentController.CurrentProject.CurrentElectricalNetwork.DoesTheConnexionIntroduceALoop(_upstreamTerminal.OwnerComponent, _downstreamTerminal.OwnerComponent))
                {
                    theOkFlag = false;
                
                    if (!theOkFlag)
                    {
                        // When either block is an InterconnectionBlock, a loop is reported with
                        // the reconnection message instead of the loop-creation message.
                        if (fromFunctionalBlockToConnect is InterconnectionBlock
                            || toFunctionalBlockToConnect is InterconnectionBlock
                            )
                        {
                            SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.ReconnectionNotAllowed", MessageBehavior.Message, null);
                        }
                        else
                        {
                            SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.CreationOfALoop", MessageBehavior.Message, null);
                        }
                    }
                }
                #endregion
                #region Check coupling limit overriding
                // This runs only after the loop test, so the coupling limits are evaluated on a
                // connection already known not to close a loop.
                if (theOkFlag && ElectricalNetwork.DoesConnectionOverrideCouplingLimits(_upstreamTerminal, _downstreamTerminal))
                {
                    theOkFlag = false;
                    
                    if (!theOkFlag)
                    {
                        SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.OverrideCouplingLimits", MessageBehavior.Message, null);
                    }
                }
                #endregion
                #region Check SEA
                if (theOkFlag)
                {
                    // A network-setting mismatch is reported with the name of the from block as
                    // the message argument.
                    theOkFlag = CheckNotDifferentSEA();
                    if (!theOkFlag)
                    {
                        SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.SeaMismatch", MessageBehavior.Message, fromFunctionalBlockToConnect.Name);
                    }
                }

                #region Voltage VariantEnvelope

                // When the destination block is UPStream, the voltage comparison is skipped and
                // the connection is accepted on the earlier rules alone.
                if (theOkFlag && toFunctionalBlockToConnect.BlockType != FunctionalBlockTypeEnumeration.UPStream)
                {
                    // This runs last, after the topology checks, so a voltage mismatch is reported
                    // only for a connection that is otherwise valid.
                    theOkFlag = CheckNotDifferentVoltage();
                    if (!theOkFlag)
                    {
                        SendUseCaseMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.VoltageMismatch", MessageBehavior.Message, null);
                    }
                }
                #endregion

                #endregion
            }
            #region catch Exception
            catch (Exception)
            {
                // A failing check must not leave free terminals attached to the blocks. They are
                // removed before the bare throw, which rethrows with the original stack trace.
                RemoveFreeConnectionTerminals();
                
                throw;
            }
            #endregion catch Exception

            #region Remove FreeConnectionTerminal if not ok 
            // This is the normal failure path. Terminals found or created for a rejected
            // connection are discarded, so a refused connect leaves the blocks as they were.
            if (!theOkFlag)
            {
                RemoveFreeConnectionTerminals();
                
            }
            #endregion
            return theOkFlag;
        }
         /// <summary>
         /// A six- or seven-element call passes terminal guids, and the reconnection flag is not
         /// used here. Every other count is read as the four-parameter form and runs with
         /// Guid.Empty for both terminals.
         /// </summary>
         protected override bool UseCaseTreatment(params object[] launchParameters)
         {

             #region Launch Parameters are fromFunctionalBlockToConnect, fromTerminalType, fromTerminalGuid, ToFunctionalBlockToConnect, ToTerminalType, ToTerminalGuid
             if (launchParameters.Length == 6 || launchParameters.Length == 7)
             {//fromFunctionalBlockToConnect, fromTerminalType, fromTerminalGuid, ToFunctionalBlockToConnect, ToTerminalType, ToTerminalGuid
                 return UseCaseTreatment((FunctionalBlock)launchParameters[0], (TerminalType)launchParameters[1], (Guid)launchParameters[2],
                                         (FunctionalBlock)launchParameters[3], (TerminalType)launchParameters[4], (Guid)launchParameters[5]);
             }
             #endregion

             #region Launch Parameters are fromFunctionalBlockToConnect, fromTerminalType, ToFunctionalBlockToConnect, ToTerminalType
             //Launch Parameters are fromFunctionalBlockToConnect, fromTerminalType, ToFunctionalBlockToConnect, ToTerminalType

             return UseCaseTreatment((FunctionalBlock)launchParameters[0], (TerminalType)launchParameters[1], Guid.Empty,
                                      (FunctionalBlock)launchParameters[2], (TerminalType)launchParameters[3], Guid.Empty);
             #endregion
         }

        #endregion

        #endregion
        #endregion
    }
}
