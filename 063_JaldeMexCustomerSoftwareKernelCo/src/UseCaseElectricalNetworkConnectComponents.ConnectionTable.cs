using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        /// <summary>
        /// The table below names each nature of block as another version did. The block types that
        /// KernelController.CreateFunctionnalBlock builds carry their nature in their names: the first
        /// fragment here found in a type's name gives the table's name of that nature, and a type with
        /// none keeps its own name. A substation is a source, a busway distribution a busbar, an
        /// interconnection feeds a busbar as an LV/LV transformer does, a motor, a capacitor or a surge
        /// arrester is a load, and a UPS is fed by an interconnection and feeds one as a busbar is and does.
        /// </summary>
        private static readonly KeyValuePair<string, FunctionalBlockTypeEnumeration>[] _tableNatureByTypeName =
        {
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Generator", FunctionalBlockTypeEnumeration.FX3Generator),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("SourceBlockType", FunctionalBlockTypeEnumeration.FX3Source),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("SubstationBlockType", FunctionalBlockTypeEnumeration.FX3Source),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Busbar", FunctionalBlockTypeEnumeration.FX3BusBar),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("BTSDistribution", FunctionalBlockTypeEnumeration.FX3BusBar),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("UpsBlock", FunctionalBlockTypeEnumeration.FX3BusBar),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Lvlv", FunctionalBlockTypeEnumeration.FX3TransformerAC),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("LvTransformer", FunctionalBlockTypeEnumeration.FX3TransformerAC),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Interconne", FunctionalBlockTypeEnumeration.FX3TransformerAC),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Coupler", FunctionalBlockTypeEnumeration.FX3BusCoupling),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Motor", FunctionalBlockTypeEnumeration.FX3Load),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Capacitor", FunctionalBlockTypeEnumeration.FX3Load),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("SurgeArrester", FunctionalBlockTypeEnumeration.FX3Load),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("PassiveLoad", FunctionalBlockTypeEnumeration.FX3GenericLoad),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Load_Generic", FunctionalBlockTypeEnumeration.FX3GenericLoad),
            new KeyValuePair<string, FunctionalBlockTypeEnumeration>("Load", FunctionalBlockTypeEnumeration.FX3Load),
        };

        private static FunctionalBlockTypeEnumeration TableNature(FunctionalBlockTypeEnumeration blockType)
        {
            foreach (KeyValuePair<string, FunctionalBlockTypeEnumeration> nature in _tableNatureByTypeName)
            {
                if (blockType.ToString().Contains(nature.Key))
                {
                    return nature.Value;
                }
            }
            return blockType;
        }

        /// <summary>
        /// Table of which functional block types may be connected: each key is a block type, and
        /// its array lists the block types that key may be wired to.
        /// </summary>
        private static Dictionary<FunctionalBlockTypeEnumeration, FunctionalBlockTypeEnumeration[]> _authorizedFunctionalBlockConnectionDictionary =
            new Dictionary<FunctionalBlockTypeEnumeration, FunctionalBlockTypeEnumeration[]>()
            {
                { FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
                    new FunctionalBlockTypeEnumeration[]
                    {  FunctionalBlockTypeEnumeration.FXCircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FXCircuitBreakerEnclosureEx3,
FunctionalBlockTypeEnumeration.FV2ACB,
FunctionalBlockTypeEnumeration.FV2DwgSymbol,
FunctionalBlockTypeEnumeration.FX3ACB,
FunctionalBlockTypeEnumeration.FX3MagnelisContactor,
FunctionalBlockTypeEnumeration.FX3ELV,
FunctionalBlockTypeEnumeration.FX3ELVDC,
FunctionalBlockTypeEnumeration.FX3BusCoupling,
FunctionalBlockTypeEnumeration.FX3RemovableBusway,
FunctionalBlockTypeEnumeration.FX3DB,
FunctionalBlockTypeEnumeration.FX3TransformerAC,
FunctionalBlockTypeEnumeration.FX3TransformerDC,
FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuse,
FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuseDC,
FunctionalBlockTypeEnumeration.FX3Source,
FunctionalBlockTypeEnumeration.FX3SourceDC,
FunctionalBlockTypeEnumeration.FX3Load,
FunctionalBlockTypeEnumeration.FX3LoadDc,
FunctionalBlockTypeEnumeration.FX3GenericLoad,
FunctionalBlockTypeEnumeration.FX3GenericLoadDC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_MCCB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_MCCB,
FunctionalBlockTypeEnumeration.FX3CableReceiving,
FunctionalBlockTypeEnumeration.FX3CableReceivingAdvanced,
FunctionalBlockTypeEnumeration.FX3CableReceivingDC,
FunctionalBlockTypeEnumeration.FX3CableReceivingAdvancedDC,
FunctionalBlockTypeEnumeration.FX3FEP,
FunctionalBlockTypeEnumeration.FX3FPB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AC,
FunctionalBlockTypeEnumeration.FX3TFPanel_DC,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AC,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_DC,
FunctionalBlockTypeEnumeration.FX3FVDCB,
FunctionalBlockTypeEnumeration.FX3FVDCB_Ex3,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced_Ex3,
FunctionalBlockTypeEnumeration.FX3BarBusAC,
FunctionalBlockTypeEnumeration.FX3BarBusDC,
FunctionalBlockTypeEnumeration.FX3CableBusAC,
FunctionalBlockTypeEnumeration.FX3SupplyCable,
FunctionalBlockTypeEnumeration.FX3SupplyCableDC,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_MCCB,
FunctionalBlockTypeEnumeration.FX3BarBusTransfoAC,
FunctionalBlockTypeEnumeration.FX3BarBusTransfoDC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfoAC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfoDC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_MCCB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_MCCB,
FunctionalBlockTypeEnumeration.Interconnect,
FunctionalBlockTypeEnumeration.Interconnect2 } },

{ FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FXCircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FXCircuitBreakerEnclosureEx3,
FunctionalBlockTypeEnumeration.FV2ACB,
FunctionalBlockTypeEnumeration.FV2DwgSymbol,
FunctionalBlockTypeEnumeration.FX3ACB,
FunctionalBlockTypeEnumeration.FX3MagnelisContactor,
FunctionalBlockTypeEnumeration.FX3ELV,
FunctionalBlockTypeEnumeration.FX3ELVDC,
FunctionalBlockTypeEnumeration.FX3BusCoupling,
FunctionalBlockTypeEnumeration.FX3RemovableBusway,
FunctionalBlockTypeEnumeration.FX3DB,
FunctionalBlockTypeEnumeration.FX3TransformerAC,
FunctionalBlockTypeEnumeration.FX3TransformerDC,
FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuse,
FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuseDC,
FunctionalBlockTypeEnumeration.FX3Source,
FunctionalBlockTypeEnumeration.FX3SourceDC,
FunctionalBlockTypeEnumeration.FX3Load,
FunctionalBlockTypeEnumeration.FX3LoadDc,
FunctionalBlockTypeEnumeration.FX3GenericLoad,
FunctionalBlockTypeEnumeration.FX3GenericLoadDC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_MCCB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_MCCB,
FunctionalBlockTypeEnumeration.FX3CableReceiving,
FunctionalBlockTypeEnumeration.FX3CableReceivingAdvanced,
FunctionalBlockTypeEnumeration.FX3FVDCB_AdvancedCustomer,
FunctionalBlockTypeEnumeration.FX3FVDCBCustomer,
FunctionalBlockTypeEnumeration.FX3FEP,
FunctionalBlockTypeEnumeration.FX3FPB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AC,
FunctionalBlockTypeEnumeration.FX3TFPanel_DC,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AC,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_DC,
FunctionalBlockTypeEnumeration.FX3FVDCB,
FunctionalBlockTypeEnumeration.FX3FVDCB_Ex3,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced_Ex3,
FunctionalBlockTypeEnumeration.FX3BarBusAC,
FunctionalBlockTypeEnumeration.FX3BarBusDC,
FunctionalBlockTypeEnumeration.FX3CableBusAC,
FunctionalBlockTypeEnumeration.FX3SupplyCable,
FunctionalBlockTypeEnumeration.FX3SupplyCableDC,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_MCCB,
FunctionalBlockTypeEnumeration.FX3BarBusTransfoAC,
FunctionalBlockTypeEnumeration.FX3BarBusTransfoDC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfoAC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfoDC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_MCCB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_MCCB,
FunctionalBlockTypeEnumeration.FX3CableReceivingDC,
FunctionalBlockTypeEnumeration.FX3CableReceivingAdvancedDC,
FunctionalBlockTypeEnumeration.FX3FVDCB_AdvancedCustomer_Ex3,
FunctionalBlockTypeEnumeration.FX3FVDCBCustomer_Ex3,
FunctionalBlockTypeEnumeration.Interconnect,
FunctionalBlockTypeEnumeration.Interconnect2 } },

{ FunctionalBlockTypeEnumeration.FX3MCCBDisconnection ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3CableBusAdvancedAC,
FunctionalBlockTypeEnumeration.FX3BarBusAdvancedAC,
FunctionalBlockTypeEnumeration.Interconnect,
FunctionalBlockTypeEnumeration.Interconnect2} },

{ FunctionalBlockTypeEnumeration.FX3BusBar,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FXCircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FV2ACB,
FunctionalBlockTypeEnumeration.FV2DwgSymbol,
FunctionalBlockTypeEnumeration.FX3ACB,
FunctionalBlockTypeEnumeration.FX3MagnelisContactor,
FunctionalBlockTypeEnumeration.FX3ELV,
FunctionalBlockTypeEnumeration.FX3ELVDC,
FunctionalBlockTypeEnumeration.FX3BusCoupling,
FunctionalBlockTypeEnumeration.FX3RemovableBusway,
FunctionalBlockTypeEnumeration.FX3DB,
FunctionalBlockTypeEnumeration.FX3TransformerAC,
FunctionalBlockTypeEnumeration.FX3TransformerDC,
FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuse,
FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuseDC,
FunctionalBlockTypeEnumeration.FX3Source,
FunctionalBlockTypeEnumeration.FX3SourceDC,
FunctionalBlockTypeEnumeration.FX3Load,
FunctionalBlockTypeEnumeration.FX3LoadDc,
FunctionalBlockTypeEnumeration.FX3GenericLoad,
FunctionalBlockTypeEnumeration.FX3GenericLoadDC,
FunctionalBlockTypeEnumeration.FXCircuitBreakerEnclosureEx3,
FunctionalBlockTypeEnumeration.FX3RealComponentAC,
FunctionalBlockTypeEnumeration.FX3RealComponentDC,
FunctionalBlockTypeEnumeration.FX3DB,
FunctionalBlockTypeEnumeration.FX3CableBusTransfo2TappingsDC,
FunctionalBlockTypeEnumeration.FX3BarBusTransfo2TappingsDC,
FunctionalBlockTypeEnumeration.FX3BarBusTransfo2TappingsAC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfo2TappingsAC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_MCCB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_MCCB,
FunctionalBlockTypeEnumeration.FX3VTBoardTG24,
FunctionalBlockTypeEnumeration.FX3VTBoardTP48,
FunctionalBlockTypeEnumeration.FX3CableReceiving,
FunctionalBlockTypeEnumeration.FX3CableReceivingAdvanced,
FunctionalBlockTypeEnumeration.FX3CableReceivingDC,
FunctionalBlockTypeEnumeration.FX3CableReceivingAdvancedDC,
FunctionalBlockTypeEnumeration.FX3FVDCB_AdvancedCustomer,
FunctionalBlockTypeEnumeration.FX3FVDCBCustomer,
FunctionalBlockTypeEnumeration.FX3FVDCB_AdvancedCustomer_Ex3,
FunctionalBlockTypeEnumeration.FX3FVDCBCustomer_Ex3,
FunctionalBlockTypeEnumeration.FX3FEP,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AC,
FunctionalBlockTypeEnumeration.FX3TFPanel_DC,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AC,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_DC,
FunctionalBlockTypeEnumeration.FX3FVDCB,
FunctionalBlockTypeEnumeration.FX3FVDCB_Ex3,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced_Ex3,
FunctionalBlockTypeEnumeration.FX3BarBusAC,
FunctionalBlockTypeEnumeration.FX3BarBusDC,
FunctionalBlockTypeEnumeration.FX3CableBusAC,
FunctionalBlockTypeEnumeration.FX3SupplyCable,
FunctionalBlockTypeEnumeration.FX3SupplyCableDC,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_ACB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_MCCB,
FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_MCCB,
FunctionalBlockTypeEnumeration.FX3BarBusTransfoAC,
FunctionalBlockTypeEnumeration.FX3BarBusTransfoDC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfoAC,
FunctionalBlockTypeEnumeration.FX3CableBusTransfoDC,
FunctionalBlockTypeEnumeration.FX3FPB,
FunctionalBlockTypeEnumeration.CableBusDC,
FunctionalBlockTypeEnumeration.FX3CableBusAC,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_MCCB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_ACB,
FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_MCCB,
FunctionalBlockTypeEnumeration.Interconnect,
FunctionalBlockTypeEnumeration.Interconnect2} },

{ FunctionalBlockTypeEnumeration.FX3RealComponentAC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3RealComponentDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3ELV ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3BusCoupling ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3ELVDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3RemovableBusway ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection,
FunctionalBlockTypeEnumeration.BusIsolationTransformer} },

{ FunctionalBlockTypeEnumeration.FX3DB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3TransformerAC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TransformerDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Motor ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Inverter ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuse ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CurrentLimitingFuseDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Source ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3SourceDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Load ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3LoadDc ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3GenericLoad ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3GenericLoadDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Rectifier ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Generator ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3GenericSourceDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3GenericSource ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableRacksAndGuides ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3LugConnector ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.CableBusDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_DC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FVDCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3FVDCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3BarBusAC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3BarBusDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3CableBusAC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosure,
FunctionalBlockTypeEnumeration.FX3CircuitBreakerEnclosureNoSer,
FunctionalBlockTypeEnumeration.FX3BusBar,
FunctionalBlockTypeEnumeration.FX3MCCBDisconnection} },

{ FunctionalBlockTypeEnumeration.FX3SupplyCable ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3SupplyCableDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableTrenchExtLeft ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableTrenchExtRight ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3BarBusTransfoAC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3BarBusTransfoDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableBusTransfoAC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableBusTransfoDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableTrench ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FPP ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3RESDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3RES ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3VTBoard ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3SocketCanalisation ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.BusIsolationTransformer ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3TransformerAC,
FunctionalBlockTypeEnumeration.FX3TransformerDC,
FunctionalBlockTypeEnumeration.FX3ELV,
FunctionalBlockTypeEnumeration.FX3ELVDC,
FunctionalBlockTypeEnumeration.FX3FVDCB,
FunctionalBlockTypeEnumeration.FX3FVDCB_Ex3,
FunctionalBlockTypeEnumeration.FX3RealComponentDC,
FunctionalBlockTypeEnumeration.FX3RealComponentAC,
FunctionalBlockTypeEnumeration.FX3DB,
FunctionalBlockTypeEnumeration.FX3RemovableBusway,
FunctionalBlockTypeEnumeration.FX3BusCoupling,
FunctionalBlockTypeEnumeration.FX3SupplyCable,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced,
FunctionalBlockTypeEnumeration.FX3SupplyCableDC,
FunctionalBlockTypeEnumeration.FX3FVDCB_Advanced_Ex3} },

{ FunctionalBlockTypeEnumeration.FX3CableReceiving ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.BusIsolationTransformer,
FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableReceivingDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.BusIsolationTransformer,
FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableReceivingAdvanced ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.BusIsolationTransformer,
FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableReceivingAdvancedDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.BusIsolationTransformer,
FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FVDCB_AdvancedCustomer ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FVDCB_AdvancedCustomer_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FVDCBCustomer ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3FVDCBCustomer_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedAC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedDC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedAC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedDC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedAC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedDC_ACB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedAC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedDC_MCCB ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_AC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_DC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_AC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_DC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_AC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_DC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_AC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_DC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_AC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_DC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_AC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_DC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_AC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_DC_ACB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_AC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_DC_MCCB,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedAC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedDC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedAC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBT_AdvancedDC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedAC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedDC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedAC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelEBTCustomer_AdvancedDC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_AC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_DC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_AC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced_DC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_AC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_DC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_AC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced_DC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_AC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_DC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_AC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBT_Advanced_DC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_AC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_DC_ACB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_AC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxEBTCustomer_Advanced_DC_MCCB_Ex3,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_Advanced ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_AC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_DC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBoxCustomer_Advanced ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3DwgSymbol ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FV2Transformer ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3Redresseur ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3BarBusAdvancedDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3CableBusAdvancedDC ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedAC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanel_AdvancedDC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_ACB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedAC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AdvancedDC_MCCB_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanel_AC_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanel_DC_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_AC_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3TFPanelCustomer_DC_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_AC_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} },

{ FunctionalBlockTypeEnumeration.FX3MCCBBox_DC_Ex3 ,
new FunctionalBlockTypeEnumeration[]
                { FunctionalBlockTypeEnumeration.FX3BusBar} }
            };
    }
}
