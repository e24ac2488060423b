using System;
using System.Collections;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// This static class is proposing tools to convert Ecodial XML objects into SRP objects.
    /// </summary>
    public static class EcodialXmlToSrpConverter
    {
        private const string UsedInCouplerBlock = "%UsedInCouplerBlock%";
        private const string UsedInMotorLoadBlock = "%UsedInMotorLoadBlock%";

        /// <summary>
        /// Retreives the FunctionalBlock type that can be built with the ecodialXmlComponents found in ecodialXmlCircuit
        /// </summary>
        /// <param name="ecodialXmlCircuit">The ecodial XmlCircuit to retreive the FunctionalBlockType from</param>
        /// <returns>the functional block type or UnknownType if not retreived</returns>
        public static NoProtecticonObject RetreiveFunctionalBlockTypeFromEcodialXmlCircuit(EcodialXmlCircuit ecodialXmlCircuit)
        {
            // IsNoProtectionApplicable is false by default and is only set to true for a few fixed
            // chain names below.
            NoProtecticonObject returnValue = new NoProtecticonObject();
            returnValue.IsNoProtectionApplicable = false;

            bool isCoupler = false;
            bool isMotorLoad = false;
            string fbTypeToString = "";

            foreach (EcodialXmlEquipment ecodialXmlEquipment in ecodialXmlCircuit.SortedEcodialXmlEquipments)
            {
                // A null part name from the default case adds nothing to the joined name, so an
                // unmapped equipment type drops out without a trace.
                string fbToString = RetreiveFBSubPartTypeFromEcodialXmlEquipment(ecodialXmlEquipment) ?? string.Empty;

                #region Manage exception given ECO-7009 comments

                // One unsupported equipment anywhere in the circuit makes the whole circuit
                // unknown at once, before any further parts are joined.
                if (fbToString == "UnsupportedEquipement")
                {
                    returnValue.FbType = FunctionalBlockTypeEnumeration.UnknownBlockType;
                    return returnValue;
                }

                // Check if coupler and motorload
                if (fbToString.EndsWith(UsedInCouplerBlock, System.StringComparison.Ordinal))
                {
                    isCoupler = true;
                    fbToString = fbToString.Substring(0, fbToString.Length-UsedInCouplerBlock.Length);
                }
                else if (fbToString.EndsWith(UsedInMotorLoadBlock, System.StringComparison.Ordinal))
                {
                    isMotorLoad = true;
                    fbToString = fbToString.Substring(0, fbToString.Length-UsedInMotorLoadBlock.Length);
                }

                // The block name is built by joining the part names in SortedEcodialXmlEquipments
                // order, so the order of that list decides which enum name comes out; a CB
                // followed by a Cable gives "CBCable".
                fbTypeToString += fbToString;


                #endregion
            }

            // With no usable parts, such as an empty circuit, the name stays empty and the result
            // falls through to UnknownType.
            if (!string.IsNullOrEmpty(fbTypeToString))
            {
                #region Apply post conversion data in finalFbTypeToString

                // Change all substring that could not be guessed before
                if (fbTypeToString.Contains("MTSourceCBMTSource"))
                {
                    // Folds a source, breaker and second source sequence into one "MTSource"
                    // before the suffix checks, so the source test below matches it.
                    fbTypeToString = fbTypeToString.Replace("MTSourceCBMTSource", "MTSource");
                }

                // The order of these tests sets the priority: a name holding a source part gets
                // the source suffix even when it also holds Busbar, Lighting or Capacitor.
                if (fbTypeToString.Contains("MTSource") || fbTypeToString.Contains("BTSource") || fbTypeToString.Contains("SynchronousGenerator"))
                {
                    // Add the word SourceBlockType as suffix as these 2 names are ambiguous
                    fbTypeToString += "SourceBlockType";
                }
                else if (fbTypeToString.Contains("Busbar") || fbTypeToString.Contains("DistributionBTS") || fbTypeToString.Contains("LightingBTS") || fbTypeToString.Contains("RisingBTS"))
                {
                    // Add the word DistributionBlockType as suffix as thise names are ambiguous
                    fbTypeToString += "DistributionBlockType";
                }
                else if (fbTypeToString.Contains("Lighting") || fbTypeToString.Contains("Socket") || fbTypeToString.Contains("Passive"))
                {
                    // Add the word LoadBlockType as suffix as this name is ambiguous
                    fbTypeToString += "LoadBlockType";
                }
                else if (fbTypeToString.Contains("Capacitor"))
                {
                    // A Cable Capacitor is compatible with normal cable and BTS cables
                    // An Bts Capacitor is only compatible with BTS cable, not to normal cable
                    if (fbTypeToString.Contains("Cable"))
                    {
                        // The name is replaced outright, so every part other than the cable and
                        // capacitor is dropped from the capacitor block name.
                        fbTypeToString = "CBCableCapacitorBlockType";
                    }
                    else if (fbTypeToString.Contains("Bts"))
                    {
                        fbTypeToString = "CBBtsCapacitorBlockType";
                    }
                }
                else if (fbTypeToString.Contains("UPS"))
                {
                    // UPS is not compatible with cables
                    fbTypeToString = "UpsBlockType";
                }
                else if (fbTypeToString.Contains("Mvlv") && !fbTypeToString.Contains("MVProtection"))
                {
                    fbTypeToString = @"MTSourceCB" + fbTypeToString + @"SourceBlockType";
                }
                else if (isCoupler)
                {
                    fbTypeToString += "CouplerBlockType";
                }
                else if (isMotorLoad)
                {
                    fbTypeToString += "LoadBlockType";
                }
                else
                {
                    // Append the propper suffix
                    fbTypeToString += "InterconnexionBlockType";
                }

                // These exact names are read before Enum.Parse, because they either have no enum
                // member of the same name or must map to a different block.
                if (fbTypeToString == "CBCableBtsLightingLoadBlockType")
                {
                    // Cable modifications for Lighting are authorized
                    returnValue.FbType = FunctionalBlockTypeEnumeration.LightingCableInterconnexionBlockType;
                    return returnValue;
                }
                else if (fbTypeToString == "CBCableCableLightingLoadBlockType")
                {
                    // Cable modifications for Lighting are authorized
                    returnValue.FbType = FunctionalBlockTypeEnumeration.LightingCableType;
                    return returnValue;
                }
              
                else if (fbTypeToString == "MotorStarterCableMotorInterconnexionBlockType")
                {
                    // Fix a bug for a combinaison not handled
                    returnValue.FbType = FunctionalBlockTypeEnumeration.MotorStarterCableType;
                    return returnValue;
                }
                else if (fbTypeToString == "CBPassiveLoadBlockType")
                {
                    // A passive load behind a breaker is imported as a motor starter cable block.
                    returnValue.FbType = FunctionalBlockTypeEnumeration.MotorStarterCableType;
                    return returnValue;
                }
                else if (fbTypeToString == "BTSourceCBMTSourceCBMvlvTransformerCableCBSourceBlockType")
                {
                    returnValue.FbType = FunctionalBlockTypeEnumeration.MvlvTransformerSwitchgearBlockType;
                    return returnValue;
                }
                else if (fbTypeToString == "CBCableBtsPassiveLoadBlockType")
                {
                    // For these chains the caller is told the block has no protection of its own;
                    // the flag is only set on these three returns.
                    returnValue.IsNoProtectionApplicable = true;
                    returnValue.FbType = FunctionalBlockTypeEnumeration.MotorStarterCableType;
                    return returnValue;
                }
                // cf ECO-7009
                // •	2 cables in series > convert into one cable (NO PROTECTION)
                else if (fbTypeToString == "CBCableCableInterconnexionBlockType")
                {
                    returnValue.IsNoProtectionApplicable = true;
                    returnValue.FbType = FunctionalBlockTypeEnumeration.CableCableInterconnexionBlockType;
                    return returnValue;
                }
                else if (fbTypeToString == "CableInterconnexionBlockType")
                {
                    returnValue.IsNoProtectionApplicable = true;
                    returnValue.FbType = FunctionalBlockTypeEnumeration.CableCableInterconnexionBlockType;
                    return returnValue;
                }
                #endregion
                else
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here, so the joined name must match an enum
                        // member exactly; any other name throws ArgumentException and the result
                        // becomes UnknownType.
                        FunctionalBlockTypeEnumeration fBTypeEnumeration = (FunctionalBlockTypeEnumeration)Enum.Parse(typeof(FunctionalBlockTypeEnumeration), fbTypeToString);
                        returnValue.FbType = fBTypeEnumeration;
                        return returnValue;
                    }
                    catch (ArgumentException)
                    {
                        // The enum value does not exist
                    }
                }
            }

            returnValue.FbType = FunctionalBlockTypeEnumeration.UnknownBlockType;
            return returnValue;
        }

        /// <summary>
        /// Retreives the ElectricalNetworkComponentType that can be built with the given ecodialXmlEquipment.
        /// </summary>
        /// <param name="ecodialXmlEquipment">The ecodial XmlEquipment to retreive the ElectricalNetworkComponentType from</param>
        /// <returns>the ElectricalNetworkComponentType or UnknownType if not retreived</returns>
        public static ElectricalNetworkComponentTypeEnumeration RetreiveElectricalNetworkComponentTypeFromEcodialXmlEquipment(EcodialXmlEquipment ecodialXmlEquipment)
        {
            // Types not listed here, and the unsupported ones such as VARIAT or COUPL, map to
            // UnknownType rather than throwing.
            switch(ecodialXmlEquipment.EcodialXmlEquipmentType)
            {
                case EcodialXmlEquipmentTypes.BUSBAR:
                    return ElectricalNetworkComponentTypeEnumeration.BlockBusbar;
                case EcodialXmlEquipmentTypes.CABLE:
                    return ElectricalNetworkComponentTypeEnumeration.BlockCable;
                case EcodialXmlEquipmentTypes.CB:
                    return ElectricalNetworkComponentTypeEnumeration.BlockCircuitBreaker;
                case EcodialXmlEquipmentTypes.CEP:
                    return ElectricalNetworkComponentTypeEnumeration.BlockCepBlock;
                case EcodialXmlEquipmentTypes.CONDENS:
                    return ElectricalNetworkComponentTypeEnumeration.BlockPerfectCompensation;
                case EcodialXmlEquipmentTypes.CONDIS:
                    return ElectricalNetworkComponentTypeEnumeration.Undefined;
                case EcodialXmlEquipmentTypes.CONTACT:
                    return ElectricalNetworkComponentTypeEnumeration.Undefined;
                case EcodialXmlEquipmentTypes.COUPL:
                    return ElectricalNetworkComponentTypeEnumeration.Undefined;
                case EcodialXmlEquipmentTypes.FUSE:
                    return ElectricalNetworkComponentTypeEnumeration.BlockFuse;
                case EcodialXmlEquipmentTypes.GENERA:
                    return ElectricalNetworkComponentTypeEnumeration.BlockASMGenerator;
                case EcodialXmlEquipmentTypes.INTER:
                    return ElectricalNetworkComponentTypeEnumeration.BlockSwitch;
                case EcodialXmlEquipmentTypes.SW:
                    return ElectricalNetworkComponentTypeEnumeration.BlockSwitch;
                case EcodialXmlEquipmentTypes.LIGHT:
                    return ElectricalNetworkComponentTypeEnumeration.BlockLoadNode;
                case EcodialXmlEquipmentTypes.LOAD:
                    return ElectricalNetworkComponentTypeEnumeration.BlockLoadNode;
                case EcodialXmlEquipmentTypes.MOTOR:
                    return ElectricalNetworkComponentTypeEnumeration.BlockStaticLoad;
                case EcodialXmlEquipmentTypes.PRISEDECOURANT:
                    return ElectricalNetworkComponentTypeEnumeration.BlockLoadNode;
                case EcodialXmlEquipmentTypes.TRANSFO:
                    return ElectricalNetworkComponentTypeEnumeration.BlockSRFMvlv;
                case EcodialXmlEquipmentTypes.TRBTBT:
                    return ElectricalNetworkComponentTypeEnumeration.BlockLVLVTransformer;
                case EcodialXmlEquipmentTypes.VARIAT:
                    return ElectricalNetworkComponentTypeEnumeration.Undefined;
                case EcodialXmlEquipmentTypes.WQCQ:
                    return ElectricalNetworkComponentTypeEnumeration.BlockGridLV;
                default:
                    return ElectricalNetworkComponentTypeEnumeration.Undefined;
            }
        }

        /// <summary>
        /// Retreives the EcodialXmlComponentType string that can be converted in SrpFBSubPartType
        /// </summary>
        /// <remarks>
        /// Why returning a string instead of an enum ? 
        /// The reason is that some XML objects can be used in different SRP Blocks
        /// For example : a motor can be used in a starter block or a load block
        /// So the enum is not enough to manage this case.
        /// 
        /// Then the pre and post conversion step will complete the missing data, and then make the work of the SRPBlockFactory.
        /// </remarks>
        /// <param name="ecodialXmlEquipment">The ecodial XmlEquipment to retreive the FBSubPartType from</param>
        /// <returns>the FBSubPartType or UnknownEquipement if not retreived</returns>
        public static string RetreiveFBSubPartTypeFromEcodialXmlEquipment(EcodialXmlEquipment ecodialXmlEquipment)
        {
            // The returned strings are joined into the block type name by
            // RetreiveFunctionalBlockTypeFromEcodialXmlCircuit, so renaming any of them changes
            // which enum member the joined name matches.
            switch (ecodialXmlEquipment.EcodialXmlEquipmentType)
            {
                #region Equipment with straight cast in the enum

                case EcodialXmlEquipmentTypes.UPS:
                    return "UPS";
                case EcodialXmlEquipmentTypes.BUSBAR:
                case EcodialXmlEquipmentTypes.DERIVATION:
                    return "Busbar";
                case EcodialXmlEquipmentTypes.CABLE:
                    return "Cable";
                case EcodialXmlEquipmentTypes.CB:
                    return "CB";
                case EcodialXmlEquipmentTypes.COUPL:
                    // The coupler marker becomes the "CouplerBlockType" suffix only if no earlier
                    // name test in the block type method matches first.
                    return "CB" + UsedInCouplerBlock; // in post conversion, the word 'Coupler' will be appended
                case EcodialXmlEquipmentTypes.CEP:
                    // Any failure while reading CP_APPLICATION falls back to a plain busway.
                    try
                    {
                        EcodialXmlElectricalProperty cepApplication = ecodialXmlEquipment.GetPropertyFromCode("CP_APPLICATION");
                        if (cepApplication == null)
                        {
                            return "Bts";
                        }
                        // An application code not listed here falls through to a plain "Bts".
                        switch (cepApplication.Value)
                        {
                            case "ECL":
                                return "LightingBTS";
                            case "DET":
                                return "RisingBTS";
                            case "LI":
                                return "Bts";
                            case "DPD":
                                return "DistributionBTS";
                            case "DFD":
                                return "DistributionBTS";
                        }
                        return "Bts";
                    }
                    catch (Exception)
                    {
                        return "Bts";
                    }
                case EcodialXmlEquipmentTypes.CEPJDB:
                    {
                        // Unlike the CEP case, this lookup has no try block, so an exception from
                        // GetPropertyFromCode leaves the method.
                        EcodialXmlElectricalProperty cepJdbApplication = ecodialXmlEquipment.GetPropertyFromCode("CP_APPLICATION");
                        if (cepJdbApplication == null)
                        {
                            return "DistributionBTS";
                        }
                        switch (cepJdbApplication.Value)
                        {
                            case "ECL":
                                return "LightingBTS";
                            case "DET":
                                return "RisingBTS";
                        }
                        return "DistributionBTS";
                    }
                case EcodialXmlEquipmentTypes.FUSE:
                    return "Fuse";
                case EcodialXmlEquipmentTypes.GENERA:
                    return "SynchronousGenerator";
                case EcodialXmlEquipmentTypes.INTER:
                    return "Switch";
                case EcodialXmlEquipmentTypes.SW:
                    return "Switch";
                case EcodialXmlEquipmentTypes.LIGHT:
                    return "Lighting";
                case EcodialXmlEquipmentTypes.LOAD:
                    try
                    {
                        // When the project comes from the Ecodial source application, every load
                        // is passive whatever its RC_TYPE_CHARGE says.
                        if (EcodialXmlProject.SourceApplication == SourceApplicationEnum.Ecodial)
                        {
                            return "Passive";
                        }
                        // A missing RC_TYPE_CHARGE property throws on .Value and is caught below
                        // as "Passive"; a property whose value is null is handled by the check
                        // that follows.
                        string loadType = ecodialXmlEquipment.GetPropertyFromCode("RC_TYPE_CHARGE").Value;
                        if (loadType == null)
                        {
                            return "Passive";
                        }
                        // Enum.Parse throws for a value with no matching member, and that too ends
                        // as "Passive" through the catch below.
                        LVLoadTypeEnumeration lvLoadType = (LVLoadTypeEnumeration)Enum.Parse(typeof(LVLoadTypeEnumeration), loadType);
                        switch (lvLoadType)
                        {
                            case LVLoadTypeEnumeration.Lighting:
                                return "Lighting";
                            case LVLoadTypeEnumeration.PowerSockets:
                                return "Socket";
                            case LVLoadTypeEnumeration.Motion:
                                return "Passive" + UsedInMotorLoadBlock;
                            default:
                                return "Passive";
                        }
                    }
                    catch (Exception)
                    {
                        return "Passive";
                    }
                case EcodialXmlEquipmentTypes.NOD:
                    return "Passive";
                case EcodialXmlEquipmentTypes.CONDIS:
                    // Changes the equipment type on the object itself, so later lookups by type
                    // treat this equipment as a circuit breaker, not only the string returned
                    // here.
                    ecodialXmlEquipment.ChangeEcodialXmlEquipmentType(EcodialXmlEquipmentTypes.CB);
                    return "CB";
                case EcodialXmlEquipmentTypes.MOTOR:
                    return "Motor" + UsedInMotorLoadBlock; // in the post conversion, the 'Load' word will appended
                case EcodialXmlEquipmentTypes.PRISEDECOURANT:
                    return "Socket";
                case EcodialXmlEquipmentTypes.TRANSFO:
                    return "MvlvTransformer";
                case EcodialXmlEquipmentTypes.TRBTBT:
                    return "LvlvTransformer";
                case EcodialXmlEquipmentTypes.WQCQ:
                    return "BTSource";
                case EcodialXmlEquipmentTypes.WQCQMT:
                    return "MTSource";
                case EcodialXmlEquipmentTypes.PFC:
                    return "Capacitor";
                case EcodialXmlEquipmentTypes.CONDENS:
                    return "Capacitor";

                // Other cases
                case EcodialXmlEquipmentTypes.VARIAT:
                case EcodialXmlEquipmentTypes.CONTACT:
                    return "UnsupportedEquipement";

                #endregion

                case EcodialXmlEquipmentTypes.MVPROT:
                    return "MVProtection";
                case EcodialXmlEquipmentTypes.MVCABLE:
                    return "MVCable";
                // A null return is joined as nothing by the block type method, so the equipment is
                // left out of the name instead of failing the circuit.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Retreives the ElectricalPropertyKey that can be built with the given ecodialXmlElectricalCode and ecodialXmlEquipmentType.
        /// </summary>
        /// <param name="ecodialXmlEquipmentType">Type of the equipment to be converted</param>
        /// <param name="code">Electrical property code to be converted</param>
        /// <returns>the ElectricalPropertyKey or ComponentTypes.CMP if not retreived</returns>
        /// <remarks>Just pass the xmlElectricalCode</remarks>
        public static KeyType RetreiveElectricalPropertyKeyFromEcodialXmlElectricalCode(string code, EcodialXmlEquipmentTypes ecodialXmlEquipmentType)
        {
            // A code that is known but has no key keeps the EC component type and a null Key,
            // which callers see as not mapped.
            KeyType returnValue = new KeyType();
            returnValue.ComponentTypes = ComponentTypes.EC;

            switch (code)
            {
                #region Connexion equipments

                case "HT_PCC":
                    returnValue.Key = "EC.HVNF.ATT.Sk3max";
                    break;

                #endregion
                #region Transfo equipments

                case "TR_RX":
                    returnValue.Key = "EC.CMP.ATT.R1DividedByX1";
                    break;
                case "TR_XZ":
                    returnValue.Key = "EC.HVNF.ATT.X1DividedByZ1";
                    break;
                case "HT_TF":
                    break;
                case "REGN":
                    returnValue.Key = "EC.CMP.ATT.SystemEarthingArrangement";
                    break;
                case "TR_UN":
                    // TR_UN only gets a key on generators and transformers; on any other equipment
                    // the key stays null.
                    if(ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.GENERA || ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.TRANSFO)
                    {
                        returnValue.Key = "EC.CMP.ATT.Vr";
                    }
                    break;

                case "TR_TYPE":
                    returnValue.Key = "EC.TR2.ATT.Insulation";
                    break;
                
                case "SC_NBSOURCES":
                    break;
                case "TR_P":
                    break;
                case "TR_E":
                    break;
                case "TR_PCU":
                    break;
                case "TR_COUPLAGE":
                    break;
                #endregion
                #region Cable equipments

                case "CB_LONG":
                    returnValue.Key = "EC.DC.ATT.Length";
                    break;
                case "CB_TYPE":
                    returnValue.Key = "EC.CBL.ATT.LiveConductorType";
                    break;
                case "CB_METALPH":
                    returnValue.Key = "EC.DC.ATT.PhaseConductorCore";
                    break;
                case "CB_METALNE":
                    break;
                case "CB_METALPE":
                    returnValue.Key = "EC.DC.ATT.PEConductorCore";
                    break;
                case "CB_TYPEPE":
                    returnValue.Key = "EC.CBL.ATT.PEConductorType";
                    break;
                case "CB_ISOLANT":
                    returnValue.Key = "EC.CBL.ATT.Insulation";
                    break;
                case "CB_TAMB":
                    // Only on cables is the ambient temperature stored under CMOI; on other
                    // equipment CB_TAMB keeps EC with no key.
                    if (ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE) 
                    {
                        returnValue.ComponentTypes = ComponentTypes.CMOI;
                        returnValue.Key = "EC.CMP.ATT.AmbientTemperatureAir";
                    }
                    break;
                case "CB_AMES":
                    returnValue.Key = "EC.CMP.ATT.THDi3";
                    break;
                case "CB_SPHU":
                case "CB_SNEU":
                case "CB_SPEU":
                case "CB_NPHU":
                case "CB_NNEU":
                case "CB_NPEU":
                case "CB_NOM":
                case "CB_POSE":
                case "CB_POSEUNI":
                case "CB_NLIJOINT":
                case "CB_NCOUCHE":
                case "CB_KUTIL":
                case "CB_DELTAU":
                case "CB_DELTAUCUM":
                case "CB_IZU":
                    break;
                #endregion
                #region Switchgear equipments 

                case "PR_DR":
                    returnValue.Key = "EC.SWG.ATT.HasRCD";
                    break;
                case "DJ_TELECOMMANDE":
                    returnValue.Key = "EC.IBF.ATT.MotorMechanismRequired";
                    break;
                case "DJ_DDRINTEGRE":
                    returnValue.Key = "EC.SWG.ATT.EarthLeakageImplementation";
                    break;
                case "DJ_DDRCLASSE":
                    returnValue.Key = "EC.SWG.ATT.EarthLeakageClass";
                    break;
                case "SW_OUVERTURE":
                    returnValue.Key = "EC.SWG.ATT.IsRemoteControl";
                    break;
                case "DJ_TYPE":
                case "REFERENCE":
                case "DJ_REFDECLEN":
                case "PR_POL":
                case "DJ_DDRDESIGNATION":
                case "DJ_DDRSENSIBILITE":
                case "DJ_DDRCRANTEMPO":
                case "DJ_IRTH":
                case "DJ_IRM":
                case "DJ_INST":
                case "PR_CALNOMINAL":
                case "PR_CALIBRE":
                case "PR_REGLAGEIM":
                case "PR_REGLAGEIR":
                case "PR_REGLAGEI0":
                case "DJ_FILIATION":
                case "DJ_SELECTIVITE":
                case "DJ_CRAN_TEMPO":

                    break;
                #endregion
                #region Fuse equipments

                case "FU_GAMME":
                    break;
                case "FU_TYPEAPP":
                    break;
                case "FU_NORME":
                    returnValue.Key = "EC.FCU.ATT.FuseTechnology";
                    break;
                case "FU_POL":
                    break;
                case "FU_REF":
                    break;
                case "FU_CALAPP":
                    break;
                case "FU_TYPE":
                    returnValue.Key = "EC.FCU.ATT.TypeOf";
                    break;
                case "FU_CALFU":
                    break;
                case "FU_TAILLE":
                    break;
                case "FU_CALCONT":
                    break;
                #endregion
                #region Busbar equipments

                case "BB_IP":
                    // BB_IP changes only the component type to ENC and sets no key.
                    returnValue.ComponentTypes = ComponentTypes.ENC;
                    break;
                case "BB_LONG":
                    break;
                case "BB_TYPE":
                    break;
                case "BB_METAL":
                    break;
                case "BB_IN":
                    break;
                case "BB_NBAR":
                    break;
                case "BB_EPAISSEUR":
                    break;
                case "BB_LARGEUR":
                    break;
                case "BB_TEMPMAX":
                    break;
                #endregion
                #region CEP terminal equipments

                case "CP_IP":
                    break;
                case "IBKS":
                    break;
                case "CP_IK":
                    break;
                case "CP_FIXATION":
                    break;
                case "CP_POSE":
                    break;
                case "CP_CHARGE":
                    break;
                case "CP_TAMB":
                    // Setting EC here repeats the default, since the component type is already EC.
                    if (ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP || ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEPJDB)
                    {
                        returnValue.ComponentTypes = ComponentTypes.EC;
                        returnValue.Key = "EC.BTS.ATT.AmbientTemperatureAir";
                    }
                    break;
                case "CP_CALCUL_PDC":
                    break;
                case "CP_APPLICATION":
                    break;
                case "CP_KUTIL":
                    break;
                #endregion
                #region MVLVTransformer equipments

                case "BT_S":
                    break;
                case "BT_UN":
                    returnValue.Key = "EC.TR2.ATT.VrOutputNoLoad";
                    break;
                case "BT_UCC":
                    break;
                case "BT_COUPLAGE":
                    break;
                case "BT_POL":
                    break;
                case "BT_ICCMAX":
                    break;
                case "BT_TEMP":
                    returnValue.Key = "EC.CMP.ATT.AmbientTemperatureAir";
                    break;
                case "BT_PERTESCU":
                    break;
                case "BT_IENCL":
                    break;
                #endregion
                #region Source equipments

                case "TR_FREQUENCE":
                    if(ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.WQCQ || ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.TRANSFO)
                    {
                        returnValue.Key = "EC.NET.ATT.Frequency";
                    }
                    break;
                case "TR_IB":
                    break;
                case "TR_ICCMAX":
                    break;
                case "TR_ICCMIN":
                    break;
                case "SC_POL":
                    break;
                case "SC_DELTAU":
                    break;
                case "SC_FOURNISBT":
                    break;
                case "W_COSCC":
                    break;
                #endregion
                #region Generator equipments

                case "TR_XO":
                    returnValue.Key = "EC.SYN.ATT.X0Percent";
                    break;
                case "GE_XS":
                    returnValue.Key = "EC.SYN.ATT.XsubdPercent";
                    break;
                case "GE_P":
                    break;
                #endregion
                #region Capacitor equipments

                case "CD_PUI":
                    break;
                case "CD_TYPE":
                    break;
                case "CD_COSPHIINIT":
                    break;
                case "CD_HARMONIQUE":
                    break;
                case "CD_GRADINAGE":
                    break;
                #endregion
                #region TrBtBt equipments

                #endregion
                #region Motor equipments

                case "RC_PUIS_MECA":
                    returnValue.Key = "EC.ASM.ATT.Pmr";
                    break;
                case "RC_RENDEMENT":
                    break;
                case "EC_IDIN":
                    break;
                #endregion
                #region Starter equipments

                case "RC_TYPE_DEMARRAGE":
                    returnValue.Key = "EC.ASM.ATT.StartupTypeOf";
                    break;
                #endregion
                #region Load equipments

                case "RC_PUI":
                    break;
                #endregion
                #region Load and Starter equipments

                case "RC_TYPE_COORD":
                    break;
                case "RC_CLASSE_DEMARRAGE":
                    break;
                case "RC_DESIGNATION":
                    break;
                #endregion
                #region Load and Starter and Source equipments

                case "RC_IB":
                    returnValue.Key = "EC.CMP.ATT.Ir";
                    break;
                case "RC_COS":
                    returnValue.Key = "EC.CMP.ATT.CosPhiRated";
                    break;
                case "RC_POL":
                    returnValue.Key = "EC.CMP.ATT.Polarity";
                    break;
                case "RC_NBCIRCUITS":
                    returnValue.Key = "EC.CMP.ATT.ComponentCount";
                    break;
                #endregion
                #region Lighting equipments
                case "EC_TYPE":
                    returnValue.Key = "EC.Light.ATT.TypeOf";
                    break;
                case "EC_PUNIT":
                    returnValue.Key = "EC.Light.ATT.PnLamp";
                    break;
                case "EC_NBUNIT":
                    returnValue.Key = "EC.Light.ATT.NLamps";
                    break;
                case "EC_NOMBRE":
                    returnValue.Key = "EC.Light.ATT.NLights";
                    break;
                case "EC_PUISS_BALLAST":
                    returnValue.Key = "EC.Light.ATT.PnBallast";
                    break;
                #endregion
                #region Unknown equipments
                case "RC_MOBILE":
                    break;
                case "RC_TYPE_CHARGE":
                    break;
                case "RC_ENV":
                    break;
                case "PDC_TYPE_CHARGE":
                    break;
                case "PDC_ENV":
                    break;
                case "EC_ENV":
                    break;
                #endregion
                // Returns the same default result as the cases that only break, so an unknown code
                // and a known unmapped code look alike to the caller.
                default:
                    //Do not process this key Ecodial3.4 => Spec File
                    return returnValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Retreives the ElectricalPropertyKey that can be built with the given ecodialXmlElectricalCode and ecodialXmlEquipmentType.
        /// </summary>
        /// <param name="ecodialXmlEquipmentType">Type of the equipment to be converted</param>
        /// <param name="code">Electrical property code to be converted</param>
        /// <returns>the ElectricalPropertyKey or ComponentTypes.CMP if not retreived</returns>
        /// <remarks>Just pass the xmlElectricalCode</remarks>
        public static KeyType RetreiveElectricalPropertyKeyFromEcodialXmlElectricalCodeForIDSpecPlus(string code, EcodialXmlEquipmentTypes ecodialXmlEquipmentType)
        {
            KeyType returnValue = new KeyType();
            returnValue.ComponentTypes = ComponentTypes.EC;

            switch (code)
            {
                #region Connexion equipments

                case "TR_ICCMAX":
                    // The short-circuit current codes only get a key on WQCQMT sources.
                    if (ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.WQCQMT)
                    {
                        returnValue.Key = "EC.HVNF.ATT.Ik3max";
                    }
                    break;
                case "TR_ICCMIN":
                    if (ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.WQCQMT)
                    {
                        returnValue.Key = "EC.HVNF.ATT.Ik3min";
                    }
                    break;
                case "TR_UN":
                    if(ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.GENERA
                        || ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.TRANSFO
                        || ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.WQCQMT)
                    {
                        //For the Wqcqmt equipment, the RXZ info has been imported to the incomer and it is not required by SRP
                        returnValue.Key = "EC.CMP.ATT.Vr";
                    }
                    break;
                case "SC_NBSOURCES":
                    returnValue.Key = "EC.CMP.ATT.ComponentCount";
                    break;
                case "REGN":
                    returnValue.Key = "EC.CMP.ATT.SystemEarthingArrangement";
                    break;
                    
                case "TR_TYPE":
                    returnValue.Key = "EC.TR2.ATT.Insulation";
                    break;
                case "TR_LOSSESTYPE":
                    returnValue.Key = "EC.TR2.ATT.LossesType";
                    break;
                case "TR_P":
                    // TR_P sets the rated power only on a transformer, while GE_P and RC_PUI set
                    // the same key on any equipment type.
                    if (ecodialXmlEquipmentType == EcodialXmlEquipmentTypes.TRANSFO)
                    {
                        returnValue.Key = "EC.CMP.ATT.Sr";
                    }
                    break;

                #endregion
                #region Switchgear equipments

                case "DJ_TYPE":
                    break;
                case "SW_TYPE":
                    break;
                #endregion
                #region Busbar Switchboard equipments

                case "SB_TYPE":
                    break;
                case "SB_IP":
                    break;
                case "SB_MAINBUSBAR":
                    break;
                #endregion
                #region Busbar equipments

                case "BB_KS":
                    returnValue.Key = "EC.DC.ATT.Ks";
                    break;
                #endregion
                #region Generator equipments

                case "GE_P":
                    returnValue.Key = "EC.CMP.ATT.Sr";
                    break;
                #endregion
                #region Cable equipments

                case "CB_LONG":
                    returnValue.Key = "EC.DC.ATT.Length";
                    break;
                case "CB_TYPE":
                    returnValue.Key = "EC.CBL.ATT.LiveConductorType";
                    break;
                case "CB_METALPH":
                    returnValue.Key = "EC.DC.ATT.PhaseConductorCore";
                    break;
                case "CB_METALPE":
                    returnValue.Key = "EC.DC.ATT.PEConductorCore";
                    break;
                case "CB_TYPEPE":
                    returnValue.Key = "EC.CBL.ATT.PEConductorType";
                    break;
                #endregion

                #region CEP terminal equipments

                case "CP_METALPH":
                    returnValue.Key = "EC.DC.ATT.PhaseConductorCore";
                    break;
                case "CP_METALPE":
                    returnValue.Key = "EC.DC.ATT.PEConductorCore";
                    break;

                #endregion
                #region Load and Starter equipments

                case "RC_PUI":
                    returnValue.Key = "EC.CMP.ATT.Sr";
                    break;
                case "RC_COS":
                    returnValue.Key = "EC.CMP.ATT.CosPhiRated";
                    break;
                case "RC_POL":
                    returnValue.Key = "EC.CMP.ATT.Polarity";
                    break;
                case "RC_NBCIRCUITS":
                    returnValue.Key = "EC.CMP.ATT.ComponentCount";
                    break;
                case "RC_KU":
                    returnValue.Key = "EC.ALO.ATT.Ku";
                    break;
                #endregion
                default:
                    //Do not process this key Ecodial3.4 => Spec File
                    break;

            }

            return returnValue;
        }

        /// <summary>
        /// A dictionary used by the post conversion handlers if they need to convert a string value into a value recognized by SrpDB
        /// </summary>
        public static Dictionary<string, object> ConversionDictionary
        {
            get
            {
                // The dictionary is built once when the class is first used; every caller shares
                // the same instance, and this getter hands out that instance.
                return conversionDictionary;
            }
        }

        /// <summary>
        /// Initialize a conversion dictionary
        /// </summary>
        /// <returns>the conversion dictionary</returns>
        private static Dictionary<string, object> buildConversionDictionary()
        {
            // Add throws on a duplicate key, so a repeated source code breaks the type initializer
            // and every use of the class after it.
            Dictionary<string, object> conversionDictionary = new Dictionary<string, object>();

            conversionDictionary.Add("tns", "TNS");
            conversionDictionary.Add("tnc", "TNC");
            conversionDictionary.Add("it", "IT");
            conversionDictionary.Add("tt", "TT");

            conversionDictionary.Add("immerge", "MineralOil");
            conversionDictionary.Add("sec", "CastResin");

            conversionDictionary.Add("multi", "Multi_core");
            conversionDictionary.Add("uni", "Single_core");
            conversionDictionary.Add("con", "Insulated");

            conversionDictionary.Add("CU", "Copper");
            conversionDictionary.Add("ALU", "Aluminium");

            conversionDictionary.Add("pe sep", "SeparatedPE");
            conversionDictionary.Add("pe inc", "IncludedPE");
            conversionDictionary.Add("pe nu", "NakedPE");
            // Some keys map to themselves so that a ContainsKey lookup finds them and their value
            // passes through unchanged.
            conversionDictionary.Add("Halogenfree70", "Halogenfree70");//Also needed by the MVCable/LVCable split
            conversionDictionary.Add("Halogenfree90", "Halogenfree90");//Also needed by the MVCable/LVCable split
            conversionDictionary.Add("pr", "PR");
            conversionDictionary.Add("pvc", "Pvc");
            conversionDictionary.Add("Rubber70", "Rubber70");//Also needed by the MVCable/LVCable split
            conversionDictionary.Add("Rubber85", "Rubber85");//Also needed by the MVCable/LVCable split

            // These two values are booleans, not strings; a caller that casts every value to
            // string throws on them.
            conversionDictionary.Add("true", true);
            conversionDictionary.Add("false", false);

            // Polarity conversion
            conversionDictionary.Add("tetra", "ThreePhasesNeutral");
            conversionDictionary.Add("tri", "ThreePhases");
            conversionDictionary.Add("bi", "TwoPhases");
            conversionDictionary.Add("mono", "OnePhaseNeutral");

            conversionDictionary.Add("bs", "BS");
            conversionDictionary.Add("din", "DIN");
            conversionDictionary.Add("nfc", "NFC");
            // Keys are compared case-sensitively, so "diazed" and "Diazed" are separate entries
            // with different results.
            conversionDictionary.Add("diazed", "DIN");

            conversionDictionary.Add("gG", "gG");
            conversionDictionary.Add("aM", "aM");
            conversionDictionary.Add("gM", "gM");

            conversionDictionary.Add("Diazed", "diazed");

            conversionDictionary.Add("direct", "DirectOnLine");
            conversionDictionary.Add("triangle", "StarDeltaAuto");

            conversionDictionary.Add("variateur", "VariableSpeedDrive");
            conversionDictionary.Add("electronique", "SoftStarter");

            return conversionDictionary;
        }
        /// <summary>
        /// Convertion handler for the LV-HVNetwork to MVSwitchgear Connexion 
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier</param>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult TransfoToMvSwitchgearConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            MVSwitchgear mvSwitchgear = hasElectricalProperty as MVSwitchgear;

            if (mvSwitchgear == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a MVSwitchgear");
            }
            // HT_TF property managed in PostConversion
            EcodialXmlElectricalProperty ecodialXmlElectricalPropertyHT_TF = ecodialXmlEquipment.GetPropertyFromCode("HT_TF");

            // mv in service duration converter
            switch (ecodialXmlElectricalPropertyHT_TF.Value.ToUpperInvariant())
            {
                case "200":
                case "500":
                    mvSwitchgear.ProtectionMVTypeOf.WriteValue("CircuitBreaker");
                    // The two numeric codes are read as milliseconds and stored in seconds; "500"
                    // becomes 0.5.
                    mvSwitchgear.ProtectionMVTime.WriteValue(double.Parse(ecodialXmlElectricalPropertyHT_TF.Value, CultureInfo.InvariantCulture) * 0.001);
                    break;
                case "FUSE":
                    mvSwitchgear.ProtectionMVTypeOf.WriteValue("FuseCombinationUnit");
                    // A fuse always gets a fixed 0.2 s protection time, whatever else the input
                    // holds.
                    mvSwitchgear.ProtectionMVTime.WriteValue(0.2d);
                    break;
                default:
                    // Any other value fails with Error status and no message, and nothing is
                    // written to the switchgear.
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Error, null);
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the CB MS and DJ to Switchgear to MotorMechanismRequired
        /// </summary>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult CbDjTelecommandeToMotorMechanismRequired(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Switchgear switchgear = hasElectricalProperty as Switchgear;

            if (switchgear == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Switchgear");
            }
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("DJ_TELECOMMANDE");
            switch (ecodialXmlElectricalProperty.Value.ToUpperInvariant())
            {
                case "TRUE":
                    switchgear.MotorMechanismRequired.WriteValue(true);
                    break;
                case "FALSE":
                    switchgear.MotorMechanismRequired.WriteValue(false);
                    break;
                default:
                    // A value other than true or false throws instead of returning a warning, so
                    // the caller has to handle the exception.
                    throw new ArgumentException("The value is not a boolean");
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the CB MS and DJ to Switchgear to IsRemoteControl
        /// </summary>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult CbDjTelecommandeToIsRemoteControl(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Switchgear switchgear = hasElectricalProperty as Switchgear;

            if (switchgear == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Switchgear");
            }
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("SW_OUVERTURE");
            switch (ecodialXmlElectricalProperty.Value.ToUpperInvariant())
            {
                case "MN":
                case "MX":
                    // Both codes mean remote operation and are written as "Yes".
                    switchgear.IsRemoteControl.WriteValue("Yes");
                    break;
                case "SANS":
                    switchgear.IsRemoteControl.WriteValue("No");
                    break;
                default:
                    // Any other opening code throws, unlike the handlers that return a warning
                    // result.
                    throw new ArgumentException("The value is not a yes or no");
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the Transformer Losses Type
        /// </summary>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult TRLossesTypeConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            PowerTransformer powerTransformer = hasElectricalProperty as PowerTransformer;

            if (powerTransformer == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a PowerTransformer");
            }
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("TR_LOSSESTYPE");
            switch (ecodialXmlElectricalProperty.Value.ToUpperInvariant())
            {
                case "REDUIT":
                    // A value the transformer does not list is skipped without a warning, and the
                    // handler still returns success.
                    if (powerTransformer.LossesType.ValueList.ContainsKey("Reduced"))
                    {
                        powerTransformer.LossesType.WriteValue("Reduced");
                    }
                    break;
                case "STANDARD":
                    if (powerTransformer.LossesType.ValueList.ContainsKey("Normal"))
                    {
                        powerTransformer.LossesType.WriteValue("Normal");
                    }
                    break;
                default:
                    // Only codes other than the two known ones produce a warning; the value is
                    // shown in upper case.
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value.ToUpperInvariant()), new StringParameter(powerTransformer.LossesType.ShortLabel)));
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the CEP Ip 
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier</param>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult CEPIpPropertyConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Bts bts = hasElectricalProperty as Bts;
            if (bts == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Bts");
            }
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("CP_IP");
            try
            {
                // A non-numeric or empty CP_IP throws and lands in the catch below as a warning; a
                // number the Bts does not list is dropped without a warning.
                int ip = int.Parse(ecodialXmlElectricalProperty.Value, CultureInfo.InvariantCulture);
                // int.ToString uses the current culture, which makes no difference for plain
                // positive numbers; 54 becomes "IP54".
                string ip_space = "IP" + ip.ToString();

                if (bts.RequestedIp.ValueList.ContainsKey(ip_space))
                {
                    bts.RequestedIp.WriteValue(ip_space);
                }
            }
            catch (Exception)
            {
                return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(""), new StringParameter("CEP"))); ;
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Maps the CEP impact resistance code to the Bts RequestedIk value; values the Bts does
        /// not list are dropped without a warning.
        /// </summary>
        public static EcodialXmlPropertyConverterResult CEPIkPropertyConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Bts bts = hasElectricalProperty as Bts;
            if (bts == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Bts");
            }
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("CP_IK");
            // Case- and accent-sensitive comparison: the accented codes must match exactly, and
            // "Standard" would fall to the default branch.
            switch (ecodialXmlElectricalProperty.Value)
            {
                case "standard":
                    if (bts.RequestedIk.ValueList.ContainsKey("Standard"))
                    {
                        bts.RequestedIk.WriteValue("Standard");
                    }
                    break;
                case "amélioré":
                    if (bts.RequestedIk.ValueList.ContainsKey("Enhanced"))
                    {
                        bts.RequestedIk.WriteValue("Enhanced");
                    }
                    break;
                case "renforcé":
                    if (bts.RequestedIk.ValueList.ContainsKey("Reinforced"))
                    {
                        bts.RequestedIk.WriteValue("Reinforced");
                    }
                    break;
                default:
                    // Values holding "TBD" are quietly skipped and counted as success; any other
                    // unknown value yields a warning.
                    if (!ecodialXmlElectricalProperty.Value.ToUpperInvariant().Contains("TBD"))
                    {
                        return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(bts.RequestedIk.ShortLabel)));
                    }
                    break;
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }
        /// <summary>
        /// Convertion handler for the Transfomer Type
        /// </summary>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult TRTypeConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            PowerTransformer powerTransformer = hasElectricalProperty as PowerTransformer;

            if (powerTransformer == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a PowerTransformer");
            }
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("TR_TYPE");
            // The comparison is exact, including the accent on "immergé"; the unaccented "immerge"
            // in the conversion dictionary does not apply here.
            switch (ecodialXmlElectricalProperty.Value)
            {
                case "immergé":
                    if (powerTransformer.Insulation.ValueList.ContainsKey("MineralOil"))
                    {
                        powerTransformer.Insulation.WriteValue("MineralOil");
                    }
                    break;
                case "sec":
                    if (powerTransformer.Insulation.ValueList.ContainsKey("CastResin"))
                    {
                        powerTransformer.Insulation.WriteValue("CastResin");
                    }
                    break;
                default:
                    if (!ecodialXmlElectricalProperty.Value.ToUpperInvariant().Contains("TBD"))
                    {
                        return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(powerTransformer.Insulation.ShortLabel)));
                    }

                    break;
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the DetectingDevice Implementation
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier</param>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult CbDjRcdImplementation(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Switchgear switchgear = hasElectricalProperty as Switchgear;

            if (switchgear == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Switchgear");
            }
            EcodialXmlElectricalProperty hasRcd = ecodialXmlEquipment.GetPropertyFromCode("PR_DR");
            // When the device has no RCD, the implementation is left untouched and success is
            // returned; a missing PR_DR property counts as having one.
            if (hasRcd != null && hasRcd.Value.ToUpperInvariant() == "FALSE")
                return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);

            //Use DJ_DDRINTEGRE
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("DJ_DDRINTEGRE");
            string earthLeakageImplementation = "";
            switch (ecodialXmlElectricalProperty.Value)
            {
                case "integre":
                case "integre decl":
                    earthLeakageImplementation = "Integrated";
                    break;
                case "separe":
                    earthLeakageImplementation = "Separated";
                    break;
                default:
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(switchgear.EarthLeakageImplementation.ShortLabel)));
            }

            // The mapped value is checked against the switchgear's allowed list, so a switchgear
            // that has no such option produces a warning rather than a write.
            if (switchgear.EarthLeakageImplementation.GetValueList().Contains(earthLeakageImplementation))
            {
                switchgear.EarthLeakageImplementation.WriteValue(earthLeakageImplementation);
            }
            else
            {
                return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(earthLeakageImplementation), new StringParameter(switchgear.EarthLeakageImplementation.ShortLabel)));
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the DetectingDevice Class
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier</param>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult CbDjRcdClass(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Switchgear switchgear = hasElectricalProperty as Switchgear;

            if (switchgear == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Switchgear");
            }
            EcodialXmlElectricalProperty hasRcd = ecodialXmlEquipment.GetPropertyFromCode("PR_DR");
            if (hasRcd != null && hasRcd.Value.ToUpperInvariant() == "FALSE")
                return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
            
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("DJ_DDRCLASSE");
            string earthLeakageClass = "";
            // ToUpper makes the class code case-insensitive; "Asi" and "ASI" both give "A_si".
            switch (ecodialXmlElectricalProperty.Value.ToUpper(CultureInfo.InvariantCulture))
            {
                case "A":
                    earthLeakageClass = "A";
                    break;
                case "AC":
                    earthLeakageClass = "AC";
                    break;
                case "ASI":
                    earthLeakageClass = "A_si";
                    break;
                case "ASIE":
                    earthLeakageClass = "A_siE";
                    break;
                case "B":
                    earthLeakageClass = "B";
                    break;
                default:
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(switchgear.EarthLeakageClass.ShortLabel)));
            }

            if (switchgear.EarthLeakageClass.GetValueList().Contains(earthLeakageClass))
            {
                switchgear.EarthLeakageClass.WriteValue(earthLeakageClass);
            }
            else
            {
                return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(earthLeakageClass), new StringParameter(switchgear.EarthLeakageClass.ShortLabel)));
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for Busbar Ip 
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier</param>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult BbIpToBusbarIp(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            NetBusbar netBusbar = hasElectricalProperty as NetBusbar;
            if (netBusbar == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a NetBusbar");
            }
            // The IP is written to the switchboard that holds the busbar, not to the busbar
            // itself; when the default box is not an NetLVSwitchboard, reading IP below throws.
            NetLVSwitchboard netLVSwitchboard = netBusbar.DefaultBoxComponent as NetLVSwitchboard;

            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("BB_IP");
            string ip = "";
            switch (ecodialXmlElectricalProperty.Value)
            {
                case "ip30":
                    ip = "IP30";
                    break;
                case "ip31":
                    ip = "IP31";
                    break;
                // Both vendor-specific codes map onto the plain IP ratings.
                case "ip31okken":
                    ip = "IP31";
                    break;
                case "ip42okken":
                    ip = "IP42";
                    break;
                default:
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(netLVSwitchboard.IP.ShortLabel)));
            }

            if (netLVSwitchboard.IP.GetValueList().Contains(ip))
            {
                netLVSwitchboard.IP.WriteValue(ip);
            }
            else
            {
                return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ip), new StringParameter(netLVSwitchboard.IP.ShortLabel)));
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convert the ecodial lighting type to the light type in SRP DB
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier</param>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult LightingType(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            Lighting lighting = hasElectricalProperty as Lighting;

            if (lighting == null)
            {
                throw new ArgumentException("The hasElectricalProperty argument is not a Lighting");
            }

            string typeOfLamp = "";
            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipment.GetPropertyFromCode("EC_TYPE");
            switch (ecodialXmlElectricalProperty.Value)
            {
                // Lamp codes are exact and lower case; both "sbp" and "sbpe" give the same lamp
                // type.
                case "tf":
                    typeOfLamp = "FluorescentWithFerromagneticBallast";
                    break;
                case "bf":
                    typeOfLamp = "HighPressureMercuryVapour";
                    break;
                case "sbp":
                    typeOfLamp = "StandardLowPressureSodiumVapour";
                    break;
                case "shp":
                    typeOfLamp = "HighPressureSodiumVapour";
                    break;
                case "hal":
                    typeOfLamp = "HalogenIncandescent";
                    break;
                case "iod":
                    typeOfLamp = "MetalIodide";
                    break;
                case "inc":
                    typeOfLamp = "StandardIncandescent";
                    break;
                case "fluocomp":
                    typeOfLamp = "ElectronicFluocompact";
                    break;
                case "tfhf":
                    typeOfLamp = "FluorescentWithElectronicBallast";
                    break;
                case "sbpe":
                    typeOfLamp = "StandardLowPressureSodiumVapour";
                    break;
                default:
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(lighting.TypeOfLamp.ShortLabel)));
            }

            if (lighting.TypeOfLamp.GetValueList().Contains(typeOfLamp))
            {
                lighting.TypeOfLamp.WriteValue(typeOfLamp);
            }
            else
            {
                // Unlike the other handlers, a mapped lamp type the lighting block does not offer
                // is reported as Error status, while its message type is still Warning.
                return new EcodialXmlPropertyConverterResult(ImportStatus.Error, new LocalizedMessage("EcodialXmlImport.Error.PropertyValueNotApplicable", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(typeOfLamp), new StringParameter(lighting.TypeOfLamp.ShortLabel)));
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Convertion handler for the LVLV Transformer Autotransformer
        /// </summary>
        /// <param name="hasElectricalProperty">the block to fill</param>
        /// <param name="ecodialXmlEquipment">the ecodial XmlEquipment containg the data to convert</param>
        /// <returns>an EcodialXmlPropertyConverterResult</returns>
        public static EcodialXmlPropertyConverterResult TransformateurBTBTConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment)
        {
            LVLVPowerTransformer lvlvPowerTransformer = hasElectricalProperty as LVLVPowerTransformer;
            // Any block that is not an LVLVPowerTransformer is passed over without writing
            // anything and still reports success, unlike the other handlers, which throw.
            if (lvlvPowerTransformer != null)
            {
                // Type
                string coupling = ecodialXmlEquipment.GetPropertyFromCode("BT_COUPLAGE").Value.ToUpperInvariant();
                // An autotransformer skips the primary polarity, earthing and polarity writes;
                // only the type and the voltage are set for it.
                if (coupling == "AUTOTRANSFORMATEUR")
                {
                    lvlvPowerTransformer.Type.WriteValue("AutoTransformer");
                }
                else
                {
                    lvlvPowerTransformer.Type.WriteValue("TwoWindings");
                    // 1wire
                    string primaryPolarity = ecodialXmlEquipment.GetPropertyFromCode("BT_POL").Value;
                    // A value missing from the dictionary is written as it stands, so an unknown
                    // polarity code reaches WriteValue unchanged.
                    if (ConversionDictionary.ContainsKey(primaryPolarity))
                    {
                        // The cast to string holds because every polarity entry in the dictionary
                        // maps to a string; "true" and "false" map to booleans and would fail this
                        // cast.
                        primaryPolarity = (string)ConversionDictionary[primaryPolarity];
                    }
                    lvlvPowerTransformer.PrimaryPolarity.WriteValue(primaryPolarity);
                    // 2wire_earth
                    string earthingArrangement = ecodialXmlEquipment.GetPropertyFromCode("REGN").Value;
                    // "amont" and empty values are not written, so the transformer keeps its
                    // current earthing value in those cases.
                    if (!string.IsNullOrEmpty(earthingArrangement) && earthingArrangement != "amont")
                    {
                        if (ConversionDictionary.ContainsKey(earthingArrangement))
                        {
                            earthingArrangement = (string)ConversionDictionary[earthingArrangement];
                        }
                        lvlvPowerTransformer.SystemEarthingArrangement.WriteValue(earthingArrangement);
                    }
                    // 2wire_polarity
                    string polarity = ecodialXmlEquipment.GetPropertyFromCode("RC_POL").Value;
                    if (!string.IsNullOrEmpty(polarity) && polarity != "amont")
                    {
                        if (ConversionDictionary.ContainsKey(polarity))
                        {
                            polarity = (string)ConversionDictionary[polarity];
                        }
                        lvlvPowerTransformer.Polarity.WriteValue(polarity);
                    }
                }

                // Vremove
                string noLoadVoltageText = ecodialXmlEquipment.GetPropertyFromCode("BT_UN").Value;
                // int.Parse throws on a decimal or empty BT_UN, and the exception leaves this
                // handler; nothing here turns it into a warning.
                int noLoadVoltage = int.Parse(noLoadVoltageText, CultureInfo.InvariantCulture);
                IDictionary noLoadVoltages = lvlvPowerTransformer.VrOutputNoLoad.GetValueList();
                IDictionary ratedVoltages = lvlvPowerTransformer.Vr.GetValueList();
                // When the lists differ in length or are empty, no voltage is written and the
                // handler still reports success.
                if (noLoadVoltages.Count == ratedVoltages.Count && noLoadVoltages.Count > 0)
                {
                    IDictionaryEnumerator noLoadVoltageEnumerator = noLoadVoltages.GetEnumerator();
                    IDictionaryEnumerator ratedVoltageEnumerator = ratedVoltages.GetEnumerator();
                    // Walks both value lists in step, pairing the Nth no-load output voltage with
                    // the Nth rated voltage; this relies on the two lists having the same count
                    // and matching order, which is why the count check above guards the loop.
                    while (noLoadVoltageEnumerator.MoveNext() && ratedVoltageEnumerator.MoveNext())
                    {
                        // The first no-load key above the imported voltage ends the search with an
                        // error, so the loop assumes the keys come in ascending order; with keys
                        // 400 and 415, an imported 410 stops at 415 and is never matched.
                        if ((int)noLoadVoltageEnumerator.Key > noLoadVoltage)
                        {
                            return new EcodialXmlPropertyConverterResult(ImportStatus.Error, new LocalizedMessage("EcodialXmlImport.Error.LVLVTransformer.NotAvailableVrOutputNoLoad", MessageType.Warning, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(noLoadVoltageText), new StringParameter(ecodialXmlEquipment.CircuitName)));
                        }
                        if ((int)noLoadVoltageEnumerator.Key == noLoadVoltage)
                        {
                            // Writes the rated voltage found at the same position as the matching
                            // no-load voltage, not the imported number itself; with keys 400 and
                            // 415 paired with 380 and 400, an imported 415 writes 400.
                            lvlvPowerTransformer.Vr.WriteValue(ratedVoltageEnumerator.Key);
                            break;
                        }
                    }
                }
            }

            return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        private static Dictionary<string, object> conversionDictionary = buildConversionDictionary();
    }
}
