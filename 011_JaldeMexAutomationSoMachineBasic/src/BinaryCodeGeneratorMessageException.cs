using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonWrapper
{
	/// <summary>
	/// Managed class for errors messages description
	/// </summary>
	public class BinaryCodeGeneratorMessageException
	{
		/// <summary>
		/// Text database error for eBinaryCodeGenerator.h
		/// </summary>
		private static readonly Dictionary<int, string> DicoErrorCodeGenMessageException = new Dictionary<int, string>
																							   {
             { 1, "SqAppManager is NULL" },
             { 2, "CConfigHardGlobal_Twido is NULL" },
             { 3, "Section or line has been set lower than one" },
             { 4, "LineEdition is NULL" },
             { 5, "The maximum number of section has been reached, you cannot have more that 128 sections" },
             { 6, "pLineArray is NULL" },
             { 7, "pPLC is NULL" },
             { 8, "pCompilation is NULL" },
             { 9, "You cannot create a new application because one already exist. Close the current application before create a new one" },
             { 10, "The new application has failed to construct" },
             { 11, "pConstantConfiguration is NULL" },
             { 12, "pCounterConfiguration is NULL" },   
             { 13, "pTimerConfiguration is NULL" },     
             { 14, "psqApplication is NULL" },                                
             { 15, "pBehaviorConfiguration is NULL" },
             { 16, "Fatal Error" },
             { 17, "pModemConfig is Nullable" },
             { 18, "pRegisterConfiguration is NULL" },
             { 19, "pBinaryCodeGenStatus is NULL" },
             { 20, "pDrumConfiguration is NULL" },
             { 21, "pPlsPwmConfiguration is NULL" },															
             {22, "Argument out of range"},
             {23, "pScanList is null"},
             {24, "m_pScanner is null"},
             {25, "pResourceMgr is null"},
             {26, "MetaData size error, difference between argument size and size of byte array"}, 
             {27, "pBaseDigitalInputsConfiguration is null"},
             {28, "pProtectionConfiguration is null"},
             {29, "pFastCounterConfiguration is null"},
             {30, "pHighSpeedCounterConfiguration is null"},
             {31, "pScheduleBlockConfiguration is null"},
             {32, "pReadWriteObjectScanList is null"},
             {33, "pAppStruct is null"},
             {34, "pAppTable is null"},
             {35, "pSerialLineConfiguration is null"},
             {36, "pObjectList is null"},
             {37, "pBaseDigitalOutputsConfiguration is null"},
             {38, "pEthernetConfiguration is null"},
             {39, "pPidConfiguration is null"},
             {40, "pGlobalFlagsConfiguration is NULL"},
             {41, "pObjectMemoryAllocConfiguration is NULL" },
             {42, "pCartridgeConfiguration is null" },
             {43, "pSimulatorExchange is null" },
             {44,"pMemAllocator is null"} ,
             {45,"PTO configuration pointer is null"},
             {46,"Communication object configuration pointer is null"},
             {49,"pBlackListReferencesFunctionalities is null"},
             {50,"pCEthernetIpConfiguration is null"},
             {51,"pCModbusMappingConfiguration is null"},
             {52,"pMotionTaskTable is null"},
             {53,"pMotionTaskPto is null"},
             {54,"Pointer of configuration structure is null"}
																							   };

        /// <summary>
        /// Return the message corresponding to the error code 
        /// </summary>
        /// <param name="code">error code</param>
        /// <returns>message corresponding to the error code</returns>
		public static string GetErrorMsg(int code)
		{

			// Codes 47 and 48 and anything outside 1 to 54, including 0 and negatives, are absent
			// and fall through to the fallback text. The table is static and read-only after type
			// initialisation, so lookups take no lock.
			if (DicoErrorCodeGenMessageException.ContainsKey(code))
			{
				// Keys are unique, since a duplicate key in the initialiser would throw when the
				// type is initialised and make every lookup fail.
				return DicoErrorCodeGenMessageException[code];
			}
			// Unmapped codes never throw here; callers always get a non-null string, and the code
			// itself stays on the exception for diagnosis.
			return "Unknown error";
		}
	}
}
