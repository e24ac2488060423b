-- Runtime catalogue of the InternationalIec regulation area, which the areas beneath it (EuropeCenelec, …) open
-- too: its plainest working form, the tables and columns that the kernel's queries name, with a few rows each. Ratings are plausible, not any maker's.
-- Read by the Access stand-in (stubs/Microsoft.Jet.OLEDB), which the build copies here as kernelRuntime.mdb.
-- Types: INT is Int32, DOUBLE is Double, BIT is Boolean (True is -1), TEXT is text.

CREATE TABLE NormalizedTripUnitRating(NormalizedRating DOUBLE);
INSERT INTO NormalizedTripUnitRating VALUES(16),(20),(25),(32),(40),(50),(63),(80),(100),(125),(160),(200),(250),(320),(400),(500),(630);

CREATE TABLE CBBreakerRange(CBBreakerRangeId INT, Range TEXT, SettingMin DOUBLE, RatingMax DOUBLE, Old BIT, MarketingOrder INT, MLVSIncomer BIT, MLVSFeeder BIT, DSIncomer BIT, DSFeeder BIT, BTSFeeder BIT, ApplicationFlags INT);
INSERT INTO CBBreakerRange VALUES(1,'MiniB',6,63,0,1,0,-1,0,-1,0,101),(2,'CaseB',40,630,0,2,-1,-1,-1,-1,-1,103);

CREATE TABLE CBTripUnitFamily(CBTripUnitFamilyId INT, Designation TEXT, Old BIT, SettingMin DOUBLE, RatingMax DOUBLE, ApplicationFlags INT);
INSERT INTO CBTripUnitFamily VALUES(1,'Curve C',0,6,63,101),(2,'Electronic',0,40,630,103);

CREATE TABLE CBBreaker(CBBreakerId INT, CBBreakerRangeId INT, Designation TEXT, Rating DOUBLE, SettingMin DOUBLE, VoltageMin INT, VoltageMax INT, InterruptedPoles INT, Industrial BIT, HouseHoldOrAnalog BIT, WithDrawable BIT, MotorMechanism BIT, NoVigiAllowed BIT, CurveType TEXT, CaseSize TEXT, BreakingCapacityOrder INT, OnlyBCH BIT, Installation TEXT, BreakingCapacityLevel TEXT);
CREATE TABLE CBTripUnit(CBTripUnitId INT, CBTripUnitFamilyId INT, Designation TEXT, Rating DOUBLE, SettingMin DOUBLE, DetectedPoles INT, ApplicationFlags INT, MesureFlags INT, NeutralTypeFlags INT, GroundFault BIT, NoThermalProtection BIT, Options TEXT, OptionOrder INT, FeederMarketingOrder INT, IncomerMarketingOrder INT, DDRFeederMarketingOrder INT, DDRIncomerMarketingOrder INT, [Group] TEXT);
CREATE TABLE CircuitBreaker(CBLinkId INT, CBBreakerId INT, CBTripUnitId INT);
CREATE TABLE CBBreakingCapacityIcu(CBBreakerId INT, VoltageMin INT, VoltageMax INT, Icu INT, Ics INT);
CREATE TABLE CBBreakingCapacityIcn(CBBreakerId INT, VoltageMin INT, VoltageMax INT, Icn INT);
CREATE TABLE CBBreakingCapacityUni(CBBreakerId INT, VoltageMin INT, VoltageMax INT, OnePoleBreakingCapacity INT);
INSERT INTO CBBreaker VALUES(1,1,'MiniB16',16,16,220,690,3,-1,0,0,0,0,'C','C63',1,0,'DIN','N'),(2,1,'MiniB32',32,32,220,690,3,-1,0,0,0,0,'C','C63',1,0,'DIN','N'),(3,1,'MiniB63',63,63,220,690,3,-1,0,0,0,0,'C','C63',1,0,'DIN','N'),(4,2,'CaseB100',100,40,220,690,3,-1,0,0,0,0,'E','C250',2,0,'FIX DEB','H'),(5,2,'CaseB250',250,100,220,690,3,-1,0,0,0,0,'E','C250',2,0,'FIX DEB','H'),(6,2,'CaseB400',400,160,220,690,3,-1,0,0,0,0,'E','C630',2,0,'FIX DEB','H'),(7,2,'CaseB630',630,252,220,690,3,-1,0,0,0,0,'E','C630',2,0,'FIX DEB','H'),(8,1,'MiniB20',20,20,220,690,3,-1,0,0,0,0,'C','C63',1,0,'DIN','N');
INSERT INTO CBTripUnit VALUES(1,1,'C16',16,16,3,97,0,0,0,0,'',0,1,1,0,0,'Thermal'),(2,1,'C32',32,32,3,97,0,0,0,0,'',0,2,2,0,0,'Thermal'),(3,1,'C63',63,63,3,97,0,0,0,0,'',0,3,3,0,0,'Thermal'),(4,2,'E100',100,40,3,103,0,0,0,0,'',0,4,4,0,0,'Electronic'),(5,2,'E250',250,100,3,103,0,0,0,0,'',0,5,5,0,0,'Electronic'),(6,2,'E400',400,160,3,99,0,0,0,0,'',0,6,6,0,0,'Electronic'),(7,2,'E630',630,252,3,99,0,0,0,0,'',0,7,7,0,0,'Electronic'),(8,1,'MA32',32,32,3,4,0,0,0,-1,'',0,8,8,0,0,'Magnetic'),(9,1,'MA63',63,63,3,4,0,0,0,-1,'',0,9,9,0,0,'Magnetic'),(10,1,'C20',20,20,3,97,0,0,0,0,'',0,10,10,0,0,'Thermal');
INSERT INTO CircuitBreaker VALUES(1,1,1),(2,2,2),(3,3,3),(4,4,4),(5,5,5),(6,6,6),(7,7,7),(8,2,8),(9,3,9),(10,8,10);
INSERT INTO CBBreakingCapacityIcu VALUES(1,380,415,15000,11000),(2,380,415,15000,11000),(3,380,415,15000,11000),(4,380,415,36000,27000),(5,380,415,36000,27000),(6,380,415,50000,37000),(7,380,415,50000,37000),(8,380,415,15000,11000);
INSERT INTO CBBreakingCapacityIcn VALUES(1,220,415,10000),(2,220,415,10000),(3,220,415,10000),(4,220,415,36000),(5,220,415,36000),(6,220,415,50000),(7,220,415,50000),(8,220,415,10000);
INSERT INTO CBBreakingCapacityUni VALUES(1,220,415,10000),(2,220,415,10000),(3,220,415,10000),(4,220,415,18000),(5,220,415,18000),(6,220,415,25000),(7,220,415,25000),(8,220,415,10000);

CREATE TABLE DeviceSetting(CBBreakerId INT, CBTripUnitId INT, SettingType TEXT, SettingValueType TEXT, Value1 DOUBLE, Value2 DOUBLE, Value3 DOUBLE, Value4 DOUBLE, Value5 DOUBLE, Value6 DOUBLE, Value7 DOUBLE, Value8 DOUBLE, Value9 DOUBLE, Value10 DOUBLE, Value11 DOUBLE, Value12 DOUBLE, Value13 DOUBLE, Value14 DOUBLE, Value15 DOUBLE, Value16 DOUBLE, Value17 DOUBLE, Value18 DOUBLE, Value19 DOUBLE, Value20 DOUBLE, Value21 DOUBLE, Value22 DOUBLE, Value23 DOUBLE, Value24 DOUBLE, Value25 DOUBLE, Value26 DOUBLE, Value27 DOUBLE, Value28 DOUBLE, Value29 DOUBLE, Value30 DOUBLE);
INSERT INTO DeviceSetting(CBBreakerId, CBTripUnitId, SettingType, SettingValueType, Value1, Value2, Value3, Value4, Value5, Value6, Value7) VALUES(4,4,'Ir-rel','List',0.4,0.5,0.63,0.8,0.9,0.95,1),(5,5,'Ir-rel','List',0.4,0.5,0.63,0.8,0.9,0.95,1),(6,6,'Ir-rel','List',0.4,0.5,0.63,0.8,0.9,0.95,1),(7,7,'Ir-rel','List',0.4,0.5,0.63,0.8,0.9,0.95,1);

CREATE TABLE Cable(CableId INT, CableType TEXT, InsulationType TEXT, ConductorType_Phase TEXT, Size_Phase DOUBLE, ConductorType_Neutral TEXT, Size_Neutral DOUBLE, ConductorType_Earth TEXT, Size_Earth DOUBLE, PhasesNumber INT, HasNeutral BIT, HasPE BIT, HasPEN BIT, HasReducedNeutral BIT, IsMultiConductor BIT, IsolatedConductorSupported BIT);
INSERT INTO Cable VALUES(1,'1P+N+PE','PR','Copper',1.5,'Copper',1.5,'Copper',1.5,3,-1,-1,0,0,-1,-1),
(2,'1P+N+PE','PR','Copper',2.5,'Copper',2.5,'Copper',2.5,3,-1,-1,0,0,-1,-1),
(3,'1P+N+PE','PR','Copper',4,'Copper',4,'Copper',4,3,-1,-1,0,0,-1,-1),
(4,'1P+N+PE','PR','Copper',6,'Copper',6,'Copper',6,3,-1,-1,0,0,-1,-1),
(5,'1P+N+PE','PR','Copper',10,'Copper',10,'Copper',10,3,-1,-1,0,0,-1,-1),
(6,'1P+N+PE','PR','Copper',16,'Copper',16,'Copper',16,3,-1,-1,0,0,-1,-1),
(7,'1P+N+PE','PR','Copper',25,'Copper',25,'Copper',16,3,-1,-1,0,0,-1,-1),
(8,'1P+N+PE','PR','Copper',35,'Copper',35,'Copper',16,3,-1,-1,0,0,-1,-1),
(9,'1P+N+PE','PR','Copper',50,'Copper',50,'Copper',25,3,-1,-1,0,0,-1,-1),
(10,'1P+N+PE','PR','Copper',70,'Copper',70,'Copper',35,3,-1,-1,0,0,-1,-1),
(11,'1P+N+PE','PR','Copper',95,'Copper',95,'Copper',50,3,-1,-1,0,0,-1,-1),
(12,'1P+N+PE','PR','Copper',120,'Copper',120,'Copper',70,3,-1,-1,0,0,-1,-1),
(13,'1P+N+PE','PR','Copper',150,'Copper',150,'Copper',95,3,-1,-1,0,0,-1,-1),
(14,'1P+N+PE','PR','Copper',185,'Copper',185,'Copper',95,3,-1,-1,0,0,-1,-1),
(15,'1P+N+PE','PR','Copper',240,'Copper',240,'Copper',120,3,-1,-1,0,0,-1,-1),
(16,'1P+N+PE','Pvc','Copper',1.5,'Copper',1.5,'Copper',1.5,3,-1,-1,0,0,-1,-1),
(17,'1P+N+PE','Pvc','Copper',2.5,'Copper',2.5,'Copper',2.5,3,-1,-1,0,0,-1,-1),
(18,'1P+N+PE','Pvc','Copper',4,'Copper',4,'Copper',4,3,-1,-1,0,0,-1,-1),
(19,'1P+N+PE','Pvc','Copper',6,'Copper',6,'Copper',6,3,-1,-1,0,0,-1,-1),
(20,'1P+N+PE','Pvc','Copper',10,'Copper',10,'Copper',10,3,-1,-1,0,0,-1,-1),
(21,'1P+N+PE','Pvc','Copper',16,'Copper',16,'Copper',16,3,-1,-1,0,0,-1,-1),
(22,'1P+N+PE','Pvc','Copper',25,'Copper',25,'Copper',16,3,-1,-1,0,0,-1,-1),
(23,'1P+N+PE','Pvc','Copper',35,'Copper',35,'Copper',16,3,-1,-1,0,0,-1,-1);

CREATE TABLE TransformerHVLV(TransformerId INT, Range TEXT, Sr INT, Pkrt DOUBLE, Usc DOUBLE, Qrt0 DOUBLE, Frequency INT, Insulation TEXT, LossesType TEXT, PrimaryConnection TEXT, SecondaryConnection TEXT, HVLVOutputVoltageListId INT, HVLVInputVoltageListId INT);
CREATE TABLE TransformerHVLVOutputVoltageList(HVLVOutputVoltageListId INT, OutputVoltage INT, OutputTransformerNoLoadVoltage INT);
CREATE TABLE TransformerHVLVInputVoltageList(HVLVInputVoltageListId INT, InputVoltage INT, InputInsulationVoltage INT);
INSERT INTO TransformerHVLV VALUES(1,'OilT',250,3250,4,650,50,'MineralOil','Normal','D','yn',1,1),(2,'OilT',400,4600,4,930,50,'MineralOil','Normal','D','yn',1,1),(3,'OilT',630,6500,4,1200,50,'MineralOil','Normal','D','yn',1,1),(4,'OilT',800,8400,6,1500,50,'MineralOil','Normal','D','yn',1,1),(5,'OilT',1000,10500,6,1800,50,'MineralOil','Normal','D','yn',1,1);
INSERT INTO TransformerHVLVOutputVoltageList VALUES(1,400,410);
INSERT INTO TransformerHVLVInputVoltageList VALUES(1,20000,24000);

CREATE TABLE MotorPower(MotorPower DOUBLE, CosPhi DOUBLE, Efficency DOUBLE, IEC_400V DOUBLE);
INSERT INTO MotorPower VALUES(750,0.75,0.78,1.9),(1500,0.79,0.82,3.5),(4000,0.82,0.86,8.4),(7500,0.84,0.88,15),(11000,0.85,0.9,21),(22000,0.86,0.92,41),(55000,0.87,0.94,100),(90000,0.87,0.945,160),(110000,0.88,0.95,195);

CREATE TABLE Generator(GeneratorId INT, Range TEXT, Sn INT);
INSERT INTO Generator VALUES(1,'GenA',100),(2,'GenA',250),(3,'GenA',500);

CREATE TABLE Rcd(RCDId INT, Designation TEXT, CircuitBreakerIntegrated BIT, gst_entr TEXT);
CREATE TABLE RcdToBreaker(RCDId INT, CBBreakerId INT, CBTripUnitId INT);
INSERT INTO Rcd VALUES(1,'AddOnRcd63',-1,'GEAddOnRcd63'),(2,'RelayRcd',0,'GERelayRcd');
INSERT INTO RcdToBreaker VALUES(1,1,1),(1,2,2),(1,3,3),(1,8,10);

CREATE TABLE SwitchBoardRange(SBRangeId INT, Range TEXT, Icw INT, MultiplePowerSupplyAllowed BIT, PFCModuleAllowed BIT, LVLVTransformerAllowed BIT, MainSwitchBoard BIT, BTSConnectionAllowed BIT);
CREATE TABLE SwitchBoardIpIk(SBRangeId INT, IP TEXT, IK TEXT, StandardIP BIT);
CREATE TABLE SwitchBoardBusbarRating(SBRangeId INT, BusbarDescription TEXT, BusbarRating INT, IbWithStandardIp INT, IbWithGreaterIp INT);
CREATE TABLE SwitchBoardToCBBreakerRange(SBRangeId INT, CBBreakerRangeId INT, CBCaseSize TEXT, MaxCircuitBreaker INT);
CREATE TABLE BtsToCBBreakerRange(BtsRangeId INT, CBBreakerRangeId INT, CBCaseSize TEXT, MaxCircuitBreaker INT);
INSERT INTO SwitchBoardRange VALUES(1,'PanelA',25,-1,-1,-1,-1,-1);
INSERT INTO SwitchBoardIpIk VALUES(1,'IP31','IK08',-1),(1,'IP55','IK10',0);
INSERT INTO SwitchBoardBusbarRating VALUES(1,'Bar 630',630,630,550),(1,'Bar 1600',1600,1600,1400);
INSERT INTO SwitchBoardToCBBreakerRange VALUES(1,1,'C63',24),(1,2,'C250',8),(1,2,'C630',2);
INSERT INTO BtsToCBBreakerRange VALUES(1,1,'C63',6),(1,2,'C250',2);

-- Selectivity between two breakers: designations as |-separated lists, Limit in A, -1 for total selectivity;
-- UpSettingMin/Max (here and in DiscriminationCBFuse) the upstream breakers' setting range, that of their ratings.
CREATE TABLE DiscriminationCBCB4(UpBreakers TEXT, UpTripUnits TEXT, DownBreakers TEXT, DownTripUnits TEXT, VoltageMin INT, VoltageMax INT, UpRatingMin DOUBLE, UpRatingMax DOUBLE, DownRatingMin DOUBLE, DownRatingMax DOUBLE, UpInstantaneousEnable TEXT, [Limit] INT, UpSettingMin DOUBLE, UpSettingMax DOUBLE);
CREATE TABLE EnhancedDiscriminationCBCB(UpBreakers TEXT, UpTripUnits TEXT, DownBreakers TEXT, DownTripUnits TEXT, VoltageMin INT, VoltageMax INT, DownRatingMin DOUBLE, DownRatingMax DOUBLE, [Limit] INT);
INSERT INTO DiscriminationCBCB4 VALUES('CaseB400|CaseB630','E400|E630','MiniB16|MiniB32|MiniB63','C16|C32|C63',220,415,160,630,10,63,'',-1,160,630),
('CaseB400|CaseB630','E400|E630','CaseB100|CaseB250','E100|E250',220,415,320,630,40,250,'',6000,320,630),
('CaseB250','E250','MiniB16|MiniB32|MiniB63','C16|C32|C63',220,415,100,250,10,63,'',3000,100,250);

CREATE TABLE TransformerLVLV(TransformerId INT, Range TEXT, Sr INT, Pkrt DOUBLE, Ukrt DOUBLE, Insulation TEXT, LossesType TEXT, PrimaryConnection TEXT, SecondaryConnection TEXT, Is50Hz BIT, Is60Hz BIT, [3Phases] BIT, IsAutoTransformer BIT, LVLVOutputVoltageListId INT, LVLVInputVoltageListId INT);
CREATE TABLE TransformerLVLVOutputVoltageList(LVLVOutputVoltageListId INT, OutputVoltage INT, OutputTransformerNoLoadVoltage INT);
CREATE TABLE TransformerLVLVInputVoltageList(LVLVInputVoltageListId INT, InputVoltage INT, InputInsulationVoltage INT);
CREATE TABLE TransformerLVLVToCircuitBreaker(TransformerLVLVId INT, CBBreakerId INT, CBTripUnitId INT, VoltageMin INT, VoltageMax INT);
INSERT INTO TransformerLVLV VALUES(1,'DryL',10,250,4,'Dry','Normal','D','yn',-1,-1,-1,0,1,1),(2,'DryL',25,520,4.5,'Dry','Normal','D','yn',-1,-1,-1,0,1,1);
INSERT INTO TransformerLVLVOutputVoltageList VALUES(1,230,235);
INSERT INTO TransformerLVLVInputVoltageList VALUES(1,400,1000);
INSERT INTO TransformerLVLVToCircuitBreaker VALUES(1,1,1,380,415),(2,2,2,380,415);

-- Tripping curves of the trip units, stored as points (Curve.StorageType 'Point'): one fragment a setting entry of
-- SettingType ("Ir-rel": long time, "Im-rel": short time, currents in multiples of the rating), each point an X and a Y
-- setting whose ValueMin is on the low (fastest) curve and ValueMax on the high one; times in s.
CREATE TABLE Curve(CurveId INT, CurveType TEXT, VoltageMin INT, VoltageMax INT, StorageType TEXT, SettingType TEXT);
CREATE TABLE CurveToCircuitBreaker(CurveId INT, CBTripUnitId INT, CBBreakerId INT, StartClass TEXT);
CREATE TABLE CurveFragment(FragmentId INT, FragmentIndex INT, FragmentType TEXT, FragmentCode TEXT, FragmentModuleType TEXT, FragmentModuleCode TEXT, Disablable BIT);
CREATE TABLE CurveSetting(SettingId INT, CurveId INT, FragmentId INT, DataType TEXT, DataCode TEXT, CBBreakerIdList TEXT);
CREATE TABLE CurveSettingValue(SettingId INT, PlugTypes TEXT, Value DOUBLE, ValueMin DOUBLE, ValueMax DOUBLE, Step DOUBLE, Label TEXT);
INSERT INTO Curve VALUES(1,'Tripping',220,690,'Point','Ir-rel;Im-rel'),(2,'Tripping',220,690,'Point','Ir-rel;Im-rel');
INSERT INTO CurveToCircuitBreaker VALUES(1,1,-1,NULL),(1,2,-1,NULL),(1,3,-1,NULL),(1,8,-1,'Type_10'),(1,9,-1,'Type_10'),(2,4,-1,NULL),(2,5,-1,NULL),(2,6,-1,NULL),(2,7,-1,NULL),(1,10,-1,NULL);
INSERT INTO CurveFragment VALUES(1,0,'Long','','','',0),(2,1,'Short','','','',0),(3,0,'Long','','','',0),(4,1,'Short','','','',0);
INSERT INTO CurveSetting VALUES(1,1,1,'X0','',''),(2,1,1,'Y0','',''),(3,1,1,'X1','',''),(4,1,1,'Y1','',''),(5,1,1,'X2','',''),(6,1,1,'Y2','',''),
(7,1,2,'X0','',''),(8,1,2,'Y0','',''),(9,1,2,'X1','',''),(10,1,2,'Y1','',''),
(11,2,3,'X0','',''),(12,2,3,'Y0','',''),(13,2,3,'X1','',''),(14,2,3,'Y1','',''),(15,2,3,'X2','',''),(16,2,3,'Y2','',''),
(17,2,4,'X0','',''),(18,2,4,'Y0','',''),(19,2,4,'X1','',''),(20,2,4,'Y1','','');
INSERT INTO CurveSettingValue(SettingId, ValueMin, ValueMax) VALUES(1,1.13,1.45),(2,3600,7200),(3,3,3),(4,5,30),(5,5,10),(6,1,4),(7,5,10),(8,1,4),(9,5,10),(10,0.01,0.02),
(11,1.05,1.2),(12,2000,4000),(13,6,6),(14,5,10),(15,10,10),(16,2,4),(17,10,10),(18,0.05,0.1),(19,10,12),(20,0.01,0.02);

-- Capacitor banks (Qr in var, its steps in kvar): a battery is offered when a range row of its Range and Frequency exists.
CREATE TABLE CapacitorBattery(CapacitorBatteryId INT, Range TEXT, Frequency INT, VoltageMin INT, VoltageMax INT, BatteryType TEXT, Accord INT, Qr DOUBLE, QrDecomposed TEXT, Step INT, CompensationType TEXT, SeparatedEnclosure BIT, CommRefWithoutCB TEXT, CommRefWithCB TEXT);
CREATE TABLE CapacitorRange(Range TEXT, Frequency INT, MarketingOrder INT);
INSERT INTO CapacitorBattery VALUES(1,'CapA',50,380,415,'STD',0,25000,'25',1,'F',0,'CapA25F',NULL),(2,'CapA',50,380,415,'STD',0,50000,'25+25',2,'F',0,'CapA50F',NULL),(3,'CapA',50,380,415,'H',0,100000,'25+25+50',3,'A',-1,NULL,'CapA100ACB');
INSERT INTO CapacitorRange VALUES('CapA',50,1);

-- Motor protection parts: thermal relays, contactors (Category is a ContactorCategory name), soft starters.
CREATE TABLE ThRel(ThrelId INT, Designation TEXT, RatedCurrent DOUBLE, gst_entr TEXT);
INSERT INTO ThRel VALUES(1,'ThR4',4,'GEThR4'),(2,'ThR10',10,'GEThR10'),(3,'ThR25',25,'GEThR25'),(4,'ThR50',50,'GEThR50'),(5,'ThR80',80,'GEThR80'),(6,'ThR180',180,'GEThR180');
CREATE TABLE Contactor(ContactorId INT, Designation TEXT, Category TEXT, Rating DOUBLE, VoltageMin INT, VoltageMax INT, InterruptedPoles INT, gst_entr TEXT);
INSERT INTO Contactor VALUES(1,'Ctr9','AC3',9,220,690,3,'GECtr9'),(2,'Ctr25','AC3',25,220,690,3,'GECtr25'),(3,'Ctr50','AC3',50,220,690,3,'GECtr50'),(4,'Ctr80','AC3',80,220,690,3,'GECtr80'),(5,'Ctr185','AC3',185,220,690,3,'GECtr185'),(6,'Ctr40M','AC1',40,220,415,2,'GECtr40M');
CREATE TABLE SoftStarter(SoftStarterId INT, Designation TEXT);
INSERT INTO SoftStarter VALUES(1,'SoSt22'),(2,'SoSt55'),(3,'SoSt110');

-- MV protections of the HV/LV transformers: fuses (network and assigned voltage in V, transformer power in VA) and relays with their rating settings.
CREATE TABLE MVFuse(MVFuseId INT, FuseType TEXT, Range TEXT, RatedVoltage DOUBLE, AssignedVoltage DOUBLE, TransformerPower DOUBLE, Rating DOUBLE, RatingMin DOUBLE, RatingMax DOUBLE, TypEqt TEXT);
INSERT INTO MVFuse VALUES(1,'Din','MVFuseA',20000,24000,250000,16,10,25,'SM6'),(2,'Din','MVFuseA',20000,24000,400000,25,16,40,'SM6'),(3,'Din','MVFuseA',20000,24000,630000,40,25,63,'SM6'),(4,'Din','MVFuseA',20000,24000,800000,40,31.5,63,'SM6'),(5,'Din','MVFuseA',20000,24000,1000000,50,40,63,'SM6');
CREATE TABLE VIPMVRelay(RelayDesignation TEXT, RelayMinRating DOUBLE, RelayMaxRating DOUBLE);
INSERT INTO VIPMVRelay VALUES('RelayA',5,200);
CREATE TABLE VIPMVRelayRatings(RelayDesignation TEXT, Rating DOUBLE);
INSERT INTO VIPMVRelayRatings VALUES('RelayA',5),('RelayA',10),('RelayA',20),('RelayA',50),('RelayA',100),('RelayA',200);

-- MV cables (feeders of the HV/LV transformers): RatedVoltage in kV, Icc in kA, sections in mm².
CREATE TABLE MVCable(MVCableId INT, Designation TEXT, LiveConductorType TEXT, ConductorCore TEXT, RatedVoltage DOUBLE, CrossSectionArea DOUBLE, ConductorNumber INT, RatedCurrent DOUBLE, Icc DOUBLE);
INSERT INTO MVCable VALUES(1,'MVC50Al','Single_core','Aluminium',24000,50,3,150,4.7),(2,'MVC95Al','Single_core','Aluminium',24000,95,3,215,8.9),(3,'MVC150Al','Single_core','Aluminium',24000,150,3,280,14),(4,'MVC95Cu','Multi_core','Copper',24000,95,1,255,13.5);

-- Surge arresters (SPD): Imax in kA, voltages in V, Polarity as "3P+N", "1P+N"…; each offered with the breaker
-- (SPDToCBLink, CBLinkId of CircuitBreaker) or the fuse (SPDToFuse) that disconnects it, for an Isc in kA.
CREATE TABLE SPDRange(SPDRangeId INT, Range TEXT, HasIntegratedDisconnector BIT, MarketingOrder INT);
INSERT INTO SPDRange VALUES(1,'SurgeA',0,1),(2,'SurgeB',-1,2);
CREATE TABLE SPD(SPDId INT, SPDRangeId INT, Designation TEXT, ReferenceNumber TEXT, Class TEXT, RiskType TEXT, Imax DOUBLE, MinOperatingVoltage DOUBLE, MaxOperatingVoltage DOUBLE, Polarity TEXT, IsApplicableForIT BIT, AdditionalInstructions TEXT, MarketingOrder INT);
INSERT INTO SPD VALUES(1,1,'SurgeA20 3P+N','SA20-4','Type2','Low',20,220,415,'3P+N',0,NULL,1),(2,1,'SurgeA40 3P+N','SA40-4','Type2','Medium',40,220,415,'3P+N',0,NULL,2),(3,1,'SurgeA20 1P+N','SA20-2','Type2','Low',20,220,240,'1P+N',0,NULL,3),(4,2,'SurgeB65 3P+N','SB65-4','Type2','High',65,220,415,'3P+N',0,NULL,4);
CREATE TABLE SPDToCBLink(ID INT, SpdId INT, CBLinkId INT, CBRating DOUBLE, minIsc DOUBLE, maxIsc DOUBLE);
INSERT INTO SPDToCBLink VALUES(1,1,1,16,0,6),(2,1,2,32,6,10),(3,2,3,63,0,10),(4,3,1,16,0,6),(5,4,4,100,10,36);
CREATE TABLE SPDToFuse(ID INT, SpdId INT, SpdRangeId INT, FuseId INT, FuseRating DOUBLE, minIsc DOUBLE, maxIsc DOUBLE);
INSERT INTO SPDToFuse VALUES(1,1,1,2,32,0,50),(2,2,1,4,100,0,50);

-- Fuses: FuseType and FuseTechnology are FuseTypeOf / FuseTechnologyTypeOf names, ratings in A, PDC (breaking
-- capacity) in A. ApplicationFlags are IProtectApplication's fuse application bits: a gG fuse protects general
-- circuits (ProtectGeneralApplication, 0x40000000), transformers (ProtectTransformersGeneralApplication, 0x20000000)
-- and motors (ProtectMotorApplication, 0x8000000), an aM fuse motors only; a carrier range takes the applications of
-- its fuses. Fuse carriers (switch-disconnector-fuses) take the fuses of a technology, type and size within a rating
-- span; nbPoles as "3P3F".
CREATE TABLE Fuse(FuseId INT, FuseType TEXT, FuseTechnology TEXT, FuseSize TEXT, Rating DOUBLE);
INSERT INTO Fuse VALUES(1,'gG','DIN','NH00',16),(2,'gG','DIN','NH00',32),(3,'gG','DIN','NH00',63),(4,'gG','DIN','NH00',100),(5,'gG','DIN','NH1',160),(6,'gG','DIN','NH2',250),(7,'gG','DIN','NH3',400),(8,'gG','DIN','NH3',630),(9,'aM','DIN','NH00',32),(10,'aM','DIN','NH00',63),(11,'aM','DIN','NH1',160),(12,'aM','DIN','NH2',250),(13,'gG','DIN','NH4',800),(14,'gG','DIN','NH4',1000),(15,'gG','DIN','NH4',1250);
CREATE TABLE FuseSize(FuseSize TEXT, FuseTechnology TEXT, MarketingOrder INT);
INSERT INTO FuseSize VALUES('NH00','DIN',1),('NH1','DIN',2),('NH2','DIN',3),('NH3','DIN',4),('NH4','DIN',5);
CREATE TABLE FuseRangeRating(FuseType TEXT, FuseTechnology TEXT, FuseSize TEXT, RatingMin DOUBLE, RatingMax DOUBLE);
INSERT INTO FuseRangeRating VALUES('gG','DIN','NH00',16,100),('gG','DIN','NH1',125,160),('gG','DIN','NH2',200,250),('gG','DIN','NH3',315,630),('aM','DIN','NH00',16,63),('aM','DIN','NH1',125,160),('aM','DIN','NH2',200,250),('gG','DIN','NH4',800,1250);
CREATE TABLE FuseTypeBreakingCapacity(FuseType TEXT, FuseTechnology TEXT, VoltageMin INT, VoltageMax INT, PDC INT, ApplicationFlags INT);
INSERT INTO FuseTypeBreakingCapacity VALUES('gG','DIN',220,500,120000,1744830464),('aM','DIN',220,500,100000,134217728);
CREATE TABLE FuseCarrierRange(FuseCarrierRange TEXT, Designation TEXT, MarketingOrder INT, IsInter BIT, IsSect BIT, IsMobil BIT, ApplicationFlags INT);
INSERT INTO FuseCarrierRange VALUES('FuseSwA','FuseSwitch A',1,-1,-1,0,1744830464);
CREATE TABLE FuseCarrier(FuseCarrierId INT, FuseCarrierRange TEXT, Designation TEXT, FuseTechnology TEXT, nbPoles TEXT, IntegratedRCD BIT, SeparatedRCD BIT, CaseSize TEXT, IsMobil BIT, gst_entr TEXT);
INSERT INTO FuseCarrier VALUES(1,'FuseSwA','FSA100','DIN','3P3F',0,-1,'F00',0,'GEFSA100'),(2,'FuseSwA','FSA250','DIN','3P3F',0,-1,'F2',0,'GEFSA250'),(3,'FuseSwA','FSA630','DIN','3P3F',0,-1,'F3',0,'GEFSA630'),(9,'FuseSwA','FSA1250','DIN','3P3F',0,-1,'F4',0,'GEFSA1250');
CREATE TABLE FuseCarrierToFuse(FuseCarrierId INT, FuseType TEXT, FuseTechnology TEXT, FuseSize TEXT, VoltageMin INT, VoltageMax INT, RatingMin DOUBLE, RatingMax DOUBLE);
INSERT INTO FuseCarrierToFuse VALUES(1,'gG','DIN','NH00',220,500,16,100),(1,'aM','DIN','NH00',220,500,16,63),(2,'gG','DIN','NH1',220,500,125,160),(2,'gG','DIN','NH2',220,500,200,250),(2,'aM','DIN','NH1',220,500,125,160),(2,'aM','DIN','NH2',220,500,200,250),(3,'gG','DIN','NH3',220,500,315,630),(9,'gG','DIN','NH4',220,500,800,1250);
CREATE TABLE FuseCarrierIcm(Designation TEXT, Icm DOUBLE, VoltageMin INT, VoltageMax INT);
INSERT INTO FuseCarrierIcm VALUES('FSA100',50000,220,500),('FSA250',50000,220,500),('FSA630',80000,220,500),('FSA1250',100000,220,500);
CREATE TABLE BtsToFuse(BtsRange TEXT, BtsRatingMin DOUBLE, BtsRatingMax DOUBLE, FuseTechnology TEXT, FuseSize TEXT, FuseType TEXT, FuseRatingMax DOUBLE);
INSERT INTO BtsToFuse VALUES('BarA',100,250,'DIN','NH00','gG',100),('BarA',100,250,'DIN','NH1','gG',160);

-- Busbar trunking (BTS): ranges and ratings (A, peak current in A), impedances per metre (Ω/m), I²t (A²s) as
-- currency numbers, short-circuit withstand (A) behind each upstream breaker.
CREATE TABLE BtsRange(BtsRangeId INT, Range TEXT, Ip TEXT, Ik TEXT, ConductorType TEXT, VoltageMin INT, VoltageMax INT, Old BIT, MarketingOrder INT, HoldsLighting BIT, FixingDistanceLessThan3 BIT, FixingDistanceMoreThan3 BIT, CentralPowerSupplyAutorized BIT, HorizontalTransportAllowed BIT, VerticalTransportAllowed BIT, HorizontalDistributionAllowed BIT, VerticalDistributionAllowed BIT, LightingAllowed BIT, MaxTapOffRatingFixedCircuitBreaker INT, MaxTapOffRatingWithdrawableCircuitBreaker INT, MaxTapOffRatingFixedFuseNF INT, MaxTapOffRatingWithdrawableFuseNF INT, MaxTapOffRatingFixedFuseDIN INT, MaxTapOffRatingWithdrawableFuseDIN INT, MaxTapOffRatingFixedFuseBS INT, MaxTapOffRatingWithdrawableFuseBS INT);
INSERT INTO BtsRange VALUES(1,'BarA','IP55','IK08','Copper',220,690,0,1,0,-1,-1,-1,-1,-1,-1,-1,-1,63,63,63,63,100,100,63,63);
CREATE TABLE Bts(BtsId INT, BtsRangeId INT, Designation TEXT, DesignationOrder INT, RatingDim35 INT, MaxPeakCurrent INT, RatingThdi30 INT, RatingThdi15 INT, RatingTHDI00 INT, PETypeOf TEXT, OnePhaseAllowed BIT, ThreePhasesAllowed BIT, HalfNeutral BIT, HasNeutral BIT,
 rb0PhN DOUBLE, rb0Ph DOUBLE, rb0PhPh DOUBLE, rb0PhPEN DOUBLE, rb1PhN DOUBLE, rb1PhPh DOUBLE, rb1Ph DOUBLE, rb1PhPE DOUBLE, rb1PhPEN DOUBLE, rb2PhN DOUBLE, rb2PhPh DOUBLE, rb2PhPE DOUBLE, rb2PhPEN DOUBLE, xbPhN DOUBLE, xbPhPh DOUBLE, xbPh DOUBLE, xbPhPE DOUBLE, xbPhPEN DOUBLE, i2tPh CURRENCY, i2tNe CURRENCY, i2tPe CURRENCY, i2tPen CURRENCY, k1_ta10 DOUBLE, k1_ta15 DOUBLE, k1_ta20 DOUBLE, k1_ta25 DOUBLE, k1_ta30 DOUBLE, k1_ta35 DOUBLE, k1_ta40 DOUBLE, k1_ta45 DOUBLE, k1_ta50 DOUBLE, k1_ta55 DOUBLE, k1_ta60 DOUBLE);
INSERT INTO Bts VALUES(1,1,'BarA160',1,160,20000,140,150,160,'PE',0,-1,0,-1,0.00062,0.0005,0.00098,0.0011,0.00078,0.00124,0.00062,0.0014,0.0014,0.00093,0.0015,0.0017,0.0017,0.00024,0.00022,0.00011,0.0003,0.0003,150000000,150000000,150000000,150000000,1.17,1.14,1.1,1.07,1.04,1,0.96,0.93,0.89,0.84,0.8),
(2,1,'BarA250',2,250,30000,220,235,250,'PE',0,-1,0,-1,0.0004,0.00032,0.00064,0.0007,0.0005,0.0008,0.0004,0.0009,0.0009,0.0006,0.00096,0.0011,0.0011,0.0002,0.00018,0.00009,0.00025,0.00025,300000000,300000000,300000000,300000000,1.17,1.14,1.1,1.07,1.04,1,0.96,0.93,0.89,0.84,0.8);
CREATE TABLE BtsToBreaker(BtsId INT, CBBreakerId INT, VoltageMin INT, VoltageMax INT, ShortCircuitWithstand INT);
INSERT INTO BtsToBreaker VALUES(1,4,380,415,25000),(2,4,380,415,30000),(2,5,380,415,30000);

-- Switches (switch-disconnectors): ratings in A, Icm and Icw (0.5, 1, 3 s) in A; coordination with the breaker
-- upstream (SwitchToCBBreaker, CB2SwitchIcmMax by breaker designation) and the making-capacity factor by the
-- breaking capacity (A) of a miniature breaker upstream.
CREATE TABLE SwitchRange(SwitchRangeId INT, Range TEXT, RatingMin DOUBLE, RatingMax DOUBLE, MarketingOrder INT, Old BIT, MLVS BIT, DSIncomer BIT, DSFeeder BIT, Coupler BIT);
INSERT INTO SwitchRange VALUES(1,'SwMod',20,125,1,0,0,-1,-1,0),(2,'SwCase',100,630,2,0,-1,-1,-1,-1);
CREATE TABLE Switch(SwitchId INT, SwitchRangeId INT, Designation TEXT, Rating INT, VoltageMin INT, VoltageMax INT, InterruptedPoles INT, Icm DOUBLE, Icw05 DOUBLE, Icw1 DOUBLE, Icw3 DOUBLE, Withdrawable BIT, BreakVisible BIT, RemoteOpening BIT, MotorMechanism BIT, IntegratedRCD BIT, SeparatedRCD BIT, StandaloneRCD BIT, AddonRCD BIT, AC21 BIT, AC22 BIT, AC23 BIT, CaseSize TEXT, gst_entr TEXT);
INSERT INTO Switch VALUES(1,1,'SwMod40',40,220,415,3,2000,1000,700,400,0,0,0,0,0,-1,0,-1,-1,-1,0,'M40','GESwMod40'),(2,1,'SwMod63',63,220,415,3,3000,1500,1000,600,0,0,0,0,0,-1,0,-1,-1,-1,0,'M63','GESwMod63'),(3,1,'SwMod125',125,220,415,3,4000,2500,1700,1000,0,0,0,0,0,-1,0,-1,-1,-1,0,'M125','GESwMod125'),
(4,2,'SwCase250',250,220,690,3,15000,8500,6000,3500,0,-1,0,0,0,-1,0,0,-1,-1,-1,'S250','GESwCase250'),(5,2,'SwCase630',630,220,690,3,30000,15000,11000,6300,0,-1,0,0,0,-1,0,0,-1,-1,-1,'S630','GESwCase630');
CREATE TABLE SwitchBoardToSwitchRange(SBRangeId INT, SwitchRangeId INT, SwitchCaseSize TEXT, MaxSwitch INT);
INSERT INTO SwitchBoardToSwitchRange VALUES(1,1,'M125',24),(1,2,'S630',4);
CREATE TABLE SwitchToCBBreaker(SwitchId INT, VoltageMin INT, VoltageMax INT, CoordinatedIccMax DOUBLE, CBBReakerDesignation TEXT, CBBReakerRating DOUBLE, CBBReakerInterruptedPoles INT);
INSERT INTO SwitchToCBBreaker VALUES(1,380,415,10000,'MiniB32',32,3),(2,380,415,10000,'MiniB63',63,3),(4,380,415,36000,'CaseB250',250,3),(5,380,415,50000,'CaseB630',630,3);
CREATE TABLE CB2SwitchIcmMax(SwitchId INT, UpCBDesignation TEXT, IcmMax DOUBLE);
INSERT INTO CB2SwitchIcmMax VALUES(1,'MiniB63',6000),(2,'MiniB63',10000),(3,'MiniB63',10000);
CREATE TABLE Switch_MCBC_Ratio(Max_SC_BreakingCapacity DOUBLE, ICM_Factor SINGLE);
INSERT INTO Switch_MCBC_Ratio VALUES(6000,1.5),(10000,1.7),(25000,2),(50000,2.1);

-- Residual-current devices: the columns the RCD offer reads (Class/SubClass give an RcdClass name, Technology an
-- RcdImplementation name, sensitivities in A, ratings in A), their settings, and the preferred technology of a device.
ALTER TABLE Rcd ADD COLUMN Poles INT;
ALTER TABLE Rcd ADD COLUMN Class TEXT COLLATE NOCASE;
ALTER TABLE Rcd ADD COLUMN SubClass TEXT COLLATE NOCASE;
ALTER TABLE Rcd ADD COLUMN SwitchIntegrated BIT;
ALTER TABLE Rcd ADD COLUMN VoltageMin INT;
ALTER TABLE Rcd ADD COLUMN VoltageMax INT;
ALTER TABLE Rcd ADD COLUMN Modular BIT;
ALTER TABLE Rcd ADD COLUMN Monitoring BIT;
ALTER TABLE Rcd ADD COLUMN ProtectionRatingMin DOUBLE;
ALTER TABLE Rcd ADD COLUMN ProtectionRatingMax DOUBLE;
ALTER TABLE Rcd ADD COLUMN Technology TEXT COLLATE NOCASE;
ALTER TABLE Rcd ADD COLUMN IsRCBO BIT;
ALTER TABLE Rcd ADD COLUMN SensitivityMin DOUBLE;
ALTER TABLE Rcd ADD COLUMN SensitivityMax DOUBLE;
UPDATE Rcd SET Poles = 4, Class = 'RCD_A', SubClass = NULL, SwitchIntegrated = -1, VoltageMin = 220, VoltageMax = 415, Modular = -1, Monitoring = 0, ProtectionRatingMin = 1, ProtectionRatingMax = 63, Technology = 'AddOn', IsRCBO = 0, SensitivityMin = 0.03, SensitivityMax = 0.3 WHERE RCDId = 1;
UPDATE Rcd SET Poles = 4, Class = 'RCD_A', SubClass = NULL, SwitchIntegrated = 0, VoltageMin = 220, VoltageMax = 690, Modular = 0, Monitoring = -1, ProtectionRatingMin = 1, ProtectionRatingMax = 630, Technology = 'Separated', IsRCBO = 0, SensitivityMin = 0.03, SensitivityMax = 30 WHERE RCDId = 2;
CREATE TABLE RCDSensitivity(RCDId INT, Sensitivity DOUBLE);
INSERT INTO RCDSensitivity VALUES(1,0.03),(1,0.1),(1,0.3),(2,0.03),(2,0.3),(2,1),(2,3),(2,10),(2,30);
CREATE TABLE RCDTempo(RCDId INT, BreakTime DOUBLE, TempoLabel TEXT, TempoTime DOUBLE);
INSERT INTO RCDTempo VALUES(1,0.04,'0',0),(2,0.04,'0',0),(2,0.15,'0.06',0.06),(2,0.5,'0.3',0.3),(2,1,'1',1);
CREATE TABLE RcdSolutionPreference(DeviceName TEXT, DeviceRange TEXT, DeviceType TEXT, DefaultTechnology TEXT, OtherTechnologies TEXT);
INSERT INTO RcdSolutionPreference VALUES('MiniB63','MiniB','CB','AddOn','Separated'),('CaseB630','CaseB','CB','Separated',NULL),('SwMod63','SwMod','SW','AddOn','Separated');
CREATE TABLE RcdToSwitch(RCDId INT, SwitchId INT);
INSERT INTO RcdToSwitch VALUES(1,1),(1,2),(1,3);

-- Motor starters: the starter of a motor power (W) and start-up (ApplicationType Dol, Sda, Soft, Var), protected by
-- a breaker (ProtectionType Lvcb, MotorStarterLinks.CBLinkId) or fuses (Lvfu, MotorStarterLinks.FuseType), with its
-- contactor, thermal relay, soft starter or variable speed drive; the starting current ratios of each motor power.
ALTER TABLE MotorPower ADD COLUMN ILRByIrDol DOUBLE;
ALTER TABLE MotorPower ADD COLUMN ILRByIrSda DOUBLE;
ALTER TABLE MotorPower ADD COLUMN ILRByIrSoft DOUBLE;
UPDATE MotorPower SET ILRByIrDol = 7.2, ILRByIrSda = 2.4, ILRByIrSoft = 3.5;
CREATE TABLE MotorStarter(MotorStarterId INT, MotorPower DOUBLE, ApplicationType TEXT, ProtectionType TEXT, NbPoles INT, VoltageMin INT, VoltageMax INT, HasUpOverloadProtection BIT, IntegratedOverloadProtection BIT, StartingClass TEXT, HasCommandContactor BIT, IntegratedContactorPossible BIT, SeparatedContactorPossible BIT, CoordinationType TEXT, IsReversing BIT, IrMin DOUBLE, IrMax DOUBLE);
INSERT INTO MotorStarter VALUES(1,4000,'Dol','Lvcb',3,380,415,-1,0,'Type_10',-1,0,-1,'Type2',0,6,10),(2,11000,'Dol','Lvcb',3,380,415,-1,0,'Type_10',-1,0,-1,'Type2',0,17,25),(3,22000,'Dol','Lvfu',3,380,415,-1,0,'Type_10',-1,0,-1,'Type2',0,37,50),
(4,55000,'Soft','Lvcb',3,380,415,-1,-1,'Type_10',-1,0,-1,'Type1',0,80,125),(5,22000,'Var','Lvcb',3,380,415,0,0,NULL,0,0,-1,'Type1',0,37,50),(6,90000,'Dol','Lvfu',3,380,415,-1,0,'Type_10',-1,0,-1,'Type2',0,140,180),
(7,90000,'Sda','Lvfu',3,380,415,-1,0,'Type_10',-1,0,-1,'Type2',0,140,180),(8,90000,'Soft','Lvfu',3,380,415,-1,-1,'Type_10',-1,0,-1,'Type1',0,140,180),(9,11000,'Dol','Lvfu',3,380,415,-1,0,'Type_10',-1,0,-1,'Type2',0,17,25);
CREATE TABLE MotorStarterLinks(MotorStarterId INT, VariableSpeedDriveId INT, PermissibleTransientOvertorque TEXT, IP TEXT, CsaMaxDown TEXT, Loses DOUBLE, ThrelId INT, CurrentTransfo TEXT, SoftStarterId INT, SoftStarterFuse TEXT, ContactorId INT, ContactorQty INT, CBLinkId INT, FuseType TEXT, ProtectionRating DOUBLE, VsdAppType TEXT, AltVsdAppType TEXT);
INSERT INTO MotorStarterLinks VALUES(1,NULL,NULL,NULL,NULL,NULL,2,NULL,NULL,NULL,1,1,8,NULL,32,NULL,NULL),(2,NULL,NULL,NULL,NULL,NULL,3,NULL,NULL,NULL,2,1,9,NULL,63,NULL,NULL),(3,NULL,NULL,NULL,NULL,NULL,4,NULL,NULL,NULL,3,1,NULL,'aM',63,NULL,NULL),
(4,NULL,NULL,NULL,NULL,NULL,NULL,NULL,3,NULL,5,1,5,NULL,250,NULL,NULL),(5,1,'Standard','IP20','50',700,NULL,NULL,NULL,NULL,NULL,0,4,NULL,100,'Normal','Quadratic'),(6,NULL,NULL,NULL,NULL,NULL,6,NULL,NULL,NULL,5,1,NULL,'aM',250,NULL,NULL),
(7,NULL,NULL,NULL,NULL,NULL,6,NULL,NULL,NULL,5,3,NULL,'aM',250,NULL,NULL),(8,NULL,NULL,NULL,NULL,NULL,NULL,NULL,3,NULL,5,1,NULL,'aM',250,NULL,NULL),(9,NULL,NULL,NULL,NULL,NULL,3,NULL,NULL,NULL,2,1,NULL,'aM',32,NULL,NULL);
CREATE TABLE VariableSpeedDrive(VariableSpeedDriveId INT, Designation TEXT, Poles INT, IscMax DOUBLE, IscMax_WithInductor DOUBLE);
INSERT INTO VariableSpeedDrive VALUES(1,'Vsd22',3,22000,50000);
CREATE TABLE VariableSpeedDrivePermissibleOvertorque(VariableSpeedDriveId INT, MotorPower DOUBLE, PermissibleTransientOvertorque TEXT, TransientOvertorque DOUBLE, InMax DOUBLE, ITransientMax DOUBLE);
INSERT INTO VariableSpeedDrivePermissibleOvertorque VALUES(1,22000,'Standard',1.5,43,65);
CREATE TABLE VariableSpeedDriveAppType(AppType TEXT, VoltageMin INT, VoltageMax INT, MotorPowerMin DOUBLE, MotorPowerMax DOUBLE, ProposedVSD TEXT, AlternateVSD TEXT, DutyCycle TEXT, ProposedIP TEXT);
INSERT INTO VariableSpeedDriveAppType VALUES('Normal',380,415,750,110000,'Vsd22',NULL,'Standard','IP20'),('Quadratic',380,415,750,110000,'Vsd22',NULL,'Standard','IP20');

-- Modular contactors behind the miniature breakers, and the lamps (power in W) a contactor switches.
CREATE TABLE ModularContactorRange(ModConRangeId INT, ModConRangeName TEXT, IsOld BIT, MarketingOrder INT);
INSERT INTO ModularContactorRange VALUES(1,'ModCon',0,1);
CREATE TABLE ModularContactor(ModConId INT, ModConRangeId INT, ModConName TEXT, Lamp_Power DOUBLE, Min_Lamp_Count INT, Max_Lamp_Count INT, gst_entr TEXT);
INSERT INTO ModularContactor VALUES(1,1,'ModCon25',58,1,22,'GEModCon25'),(2,1,'ModCon40',58,1,35,'GEModCon40'),(3,1,'ModCon63',NULL,NULL,NULL,'GEModCon63');
CREATE TABLE CB2ModContactorsLink(ModConID INT, CBBreakerId INT, CBTripunitId INT, CB_InterruptedPoles INT, CB_DetectedPoles INT, CB_Rating DOUBLE, MC_InterruptedPoles INT, MC_DetectedPoles INT, MC_Rating DOUBLE);
INSERT INTO CB2ModContactorsLink VALUES(1,1,1,3,3,16,3,3,25),(2,2,2,3,3,32,3,3,40),(3,3,3,3,3,63,3,3,63);

-- Smart (communicating) breaker options and fire-prevention combinations: read by 073's queries, which no job calls
-- yet; the tables hold the columns those queries name and a key.
CREATE TABLE CBLink(CBLinkID INT, CBBreakerDesignation TEXT, CBTripUnitDesignation TEXT, GST_ENTR TEXT, GST_ENTR_UNIBI TEXT, GST_ENTR_MOT TEXT, GST_ENTR_BCH TEXT);
INSERT INTO CBLink VALUES(1,'MiniB16','C16','GEMiniB16C16','GEMiniB16C162P','',''),(2,'MiniB32','C32','GEMiniB32C32','GEMiniB32C322P','',''),(3,'MiniB63','C63','GEMiniB63C63','GEMiniB63C632P','',''),(4,'CaseB100','E100','GECaseB100E100','','',''),(5,'CaseB250','E250','GECaseB250E250','','',''),(6,'CaseB400','E400','GECaseB400E400','','',''),(7,'CaseB630','E630','GECaseB630E630','','',''),(8,'MiniB32','MA32','GEMiniB32MA32','','',''),(9,'MiniB63','MA63','GEMiniB63MA63','','',''),(10,'MiniB20','C20','GEMiniB20C20','GEMiniB20C202P','','');
CREATE TABLE SmartCircuitBreakerRangeModuleRule(CBBreakerRangeID INT, SmartificationCategoryID INT, SmartModuleId INT);
INSERT INTO SmartCircuitBreakerRangeModuleRule VALUES(2,1,1);
CREATE TABLE SmartModules(SmartModuleId INT, SmartificationCategoryID INT, Designation TEXT);
INSERT INTO SmartModules VALUES(1,1,'CommModule');
CREATE TABLE SmartTripUnitUpgradeRule(CBLinkID INT, UpgradeCBLinkID INT);
INSERT INTO SmartTripUnitUpgradeRule VALUES(4,5);
CREATE TABLE SmartGatewayChoice(GatewayId INT, Designation TEXT, MaxDevices INT);
INSERT INTO SmartGatewayChoice VALUES(1,'GatewayA',8);
CREATE TABLE FirePrevention4CB(CBLinkID INT, Designation TEXT);
INSERT INTO FirePrevention4CB VALUES(1,'ArcDetect16'),(2,'ArcDetect32');
CREATE TABLE FirePreventionGateWay(GatewayId INT, Designation TEXT, MaxDevices INT);
INSERT INTO FirePreventionGateWay VALUES(1,'GatewayA',8);

-- Cascading: the enhanced breaking capacity (A) of a downstream breaker behind an upstream breaker (one or two
-- levels) or fuse type, designations as CBBreaker's, ratings in A; a null rating bound is open.
CREATE TABLE CascadingCBCB(UpCBBreaker TEXT, UPCBTripUnitRatingMin DOUBLE, UPCBTripUnitRatingMax DOUBLE, DownCBBreaker TEXT, DownCBTripUnitRatingMin DOUBLE, DownCBTripUnitRatingMax DOUBLE, VoltageMin INT, VoltageMax INT, EnhancedBrkCap INT, CBwithRCD BIT, IsHeader BIT);
INSERT INTO CascadingCBCB VALUES('CaseB250',100,250,'MiniB16',NULL,NULL,380,415,25000,0,0),('CaseB250',100,250,'MiniB32',NULL,NULL,380,415,25000,0,0),('CaseB250',100,250,'MiniB63',NULL,NULL,380,415,20000,0,0),
('CaseB630',250,630,'MiniB63',NULL,NULL,380,415,25000,0,0),('CaseB630',250,630,'CaseB100',NULL,NULL,380,415,50000,0,0),('CaseB630',250,630,'CaseB250',NULL,NULL,380,415,50000,0,0);
CREATE TABLE CascadingCBCB2levels(UpCBBreakerL2 TEXT, UPCBTripUnitRatingMinL2 DOUBLE, UPCBTripUnitRatingMaxL2 DOUBLE, UpCBBreakerL1 TEXT, UPCBTripUnitRatingMinL1 DOUBLE, UPCBTripUnitRatingMaxL1 DOUBLE, DownCBBreaker TEXT, DownCBTripUnitRatingMin DOUBLE, DownCBTripUnitRatingMax DOUBLE, VoltageMin INT, VoltageMax INT, EnhancedBrkCap INT);
INSERT INTO CascadingCBCB2levels VALUES('CaseB630',250,630,'CaseB250',100,250,'MiniB32',NULL,NULL,380,415,36000);
CREATE TABLE CascadingFuseCB(UpFuse TEXT, UPFuseRatingMin DOUBLE, UPFuseRatingMax DOUBLE, DownCBBreaker TEXT, DownCBTripUnitRatingMin DOUBLE, DownCBTripUnitRatingMax DOUBLE, VoltageMin INT, VoltageMax INT, EnhancedBrkCap INT);
INSERT INTO CascadingFuseCB VALUES('gG',63,160,'MiniB16',NULL,NULL,380,415,50000),('gG',63,160,'MiniB32',NULL,NULL,380,415,50000),('gG',100,250,'MiniB63',NULL,NULL,380,415,36000);

-- UPS: power Sr in kVA, short-circuit currents Ik1..Ik3 in A, losses in W, overload limit (multiple of In) for a time
-- in s; the breakers allowed upstream (input) and downstream (output) by CBLinkId, input trip unit ratings in A.
CREATE TABLE UpsOutputVoltageList(UpsOutputVoltageListId INT, OutputVoltage INT);
INSERT INTO UpsOutputVoltageList VALUES(1,400);
CREATE TABLE UpsRange(UpsRangeId INT, Range TEXT, UpsOutputVoltageListId INT);
INSERT INTO UpsRange VALUES(1,'UpsA',1);
CREATE TABLE Ups(UpsId INT, UpsRangeId INT, Designation TEXT, Type TEXT, Sr INT, CosPhi DOUBLE, AmbientTemperature DOUBLE, BatteryBackupTime TEXT, Is50Hz BIT, Is60Hz BIT, HasInternalTransformer BIT, Ik1 DOUBLE, Ik2 DOUBLE, Ik3 DOUBLE, IsR2Common BIT, OverloadLimit DOUBLE, OverloadLimitTime INT, Losses DOUBLE, MaxParallelNb INT, IsMutualizedByDefault BIT, MarketingOrder INT);
INSERT INTO Ups VALUES(1,1,'UpsA20','Online',20,0.9,40,'10',-1,-1,0,150,100,90,-1,1.25,600,1200,4,0,1),(2,1,'UpsA60','Online',60,0.9,40,'10',-1,-1,0,450,300,270,-1,1.25,600,3300,4,0,2);
CREATE TABLE UpsToCircuitBreaker(UpsId INT, InputCBLinkID INT, InputTripUnitRating DOUBLE, OutputCBLinkID INT, OutputTripUnitRating DOUBLE);
INSERT INTO UpsToCircuitBreaker VALUES(1,2,32,2,32),(1,3,63,1,16),(2,4,100,3,63),(2,5,250,4,100);

-- Selectivity with fuses: fuse types and technologies as Fuse's, breaker designations as |-separated lists as in
-- DiscriminationCBCB4, ratings in A, Limit in A (-1 for total selectivity).
CREATE TABLE DiscriminationFuseCB(UpFuseType TEXT, UpFuseTechnology TEXT, DownBreakers TEXT, DownTripUnits TEXT, VoltageMin INT, VoltageMax INT, UpRatingMin DOUBLE, UpRatingMax DOUBLE, DownRatingMin DOUBLE, DownRatingMax DOUBLE, [Limit] INT);
INSERT INTO DiscriminationFuseCB VALUES('gG','DIN','MiniB16|MiniB32|MiniB63','C16|C32|C63',220,415,100,630,10,63,-1),('gG','DIN','MiniB16|MiniB32','C16|C32',220,415,63,100,10,32,2500);
CREATE TABLE DiscriminationCBFuse(UpBreakers TEXT, UpTripUnits TEXT, DownFuseType TEXT, DownFuseTechnology TEXT, VoltageMin INT, VoltageMax INT, UpRatingMin DOUBLE, UpRatingMax DOUBLE, DownRatingMin DOUBLE, DownRatingMax DOUBLE, [Limit] INT, UpSettingMin DOUBLE, UpSettingMax DOUBLE);
INSERT INTO DiscriminationCBFuse VALUES('CaseB250|CaseB400|CaseB630','E250|E400|E630','gG','DIN',220,415,160,630,16,63,-1,160,630),('CaseB630','E630','gG','DIN',220,415,400,630,63,160,8000,400,630);
CREATE TABLE DiscriminationFuseFuse(UpFuseType TEXT, UpFuseTechnology TEXT, DownFuseType TEXT, DownFuseTechnology TEXT, VoltageMin INT, VoltageMax INT, UpRatingMin DOUBLE, UpRatingMax DOUBLE, DownRatingMin DOUBLE, DownRatingMax DOUBLE, [Limit] INT);
INSERT INTO DiscriminationFuseFuse VALUES('gG','DIN','gG','DIN',220,500,100,630,16,63,-1),('gG','DIN','aM','DIN',220,500,160,630,16,63,-1);

-- Curves of fuses (CurveToFuse), MV fuses (CurveToMVFuse, MVFuseId) and thermal relays (CurveToThrel), stored as points
-- like the trip units' curves above: X in multiples of the rating, Y the times in s of the low and high curve.
INSERT INTO Curve VALUES(101,'Tripping',220,690,'Point','Ir-rel;Im-rel'),(102,'Tripping',10000,36000,'Point','Ir-rel;Im-rel'),(103,'Tripping',220,690,'Point','Ir-rel');
CREATE TABLE CurveToFuse(CurveId INT, FuseId INT);
INSERT INTO CurveToFuse VALUES(101,1),(101,2),(101,3),(101,4),(101,5),(101,6),(101,7),(101,8),(101,9),(101,10),(101,11),(101,12),(101,13),(101,14),(101,15);
CREATE TABLE CurveToMVFuse(CurveId INT, FuseId INT);
INSERT INTO CurveToMVFuse VALUES(102,1),(102,2),(102,3),(102,4),(102,5);
CREATE TABLE CurveToThrel(CurveId INT, ThrelId INT, StartClass TEXT);
INSERT INTO CurveToThrel VALUES(103,1,'Type_10'),(103,2,'Type_10'),(103,3,'Type_10'),(103,4,'Type_10'),(103,5,'Type_10'),(103,6,'Type_10');
INSERT INTO CurveFragment VALUES(101,0,'Long','','','',0),(102,1,'Short','','','',0),(103,0,'Long','','','',0),(104,1,'Short','','','',0),(105,0,'Long','','','',0);
INSERT INTO CurveSetting VALUES(101,101,101,'X0','',''),(102,101,101,'Y0','',''),(103,101,101,'X1','',''),(104,101,101,'Y1','',''),(105,101,101,'X2','',''),(106,101,101,'Y2','',''),
(107,101,102,'X0','',''),(108,101,102,'Y0','',''),(109,101,102,'X1','',''),(110,101,102,'Y1','',''),
(111,102,103,'X0','',''),(112,102,103,'Y0','',''),(113,102,103,'X1','',''),(114,102,103,'Y1','',''),
(115,102,104,'X0','',''),(116,102,104,'Y0','',''),(117,102,104,'X1','',''),(118,102,104,'Y1','',''),
(119,103,105,'X0','',''),(120,103,105,'Y0','',''),(121,103,105,'X1','',''),(122,103,105,'Y1','',''),(123,103,105,'X2','',''),(124,103,105,'Y2','','');
INSERT INTO CurveSettingValue(SettingId, ValueMin, ValueMax) VALUES(101,1.25,1.6),(102,3600,7200),(103,3,3),(104,15,50),(105,6,6),(106,1,3),(107,10,10),(108,0.06,0.15),(109,20,20),(110,0.005,0.02),
(111,2,2.5),(112,100,600),(113,5,5),(114,1,5),(115,10,10),(116,0.05,0.2),(117,25,25),(118,0.005,0.02),
(119,1.05,1.2),(120,3600,7200),(121,1.5,1.5),(122,120,240),(123,7.2,7.2),(124,4,10);
-- kernel tests: three-phase multi-core cables without neutral or PE, for the manual cable choice.
INSERT INTO Cable VALUES(101,'3P','PR','Copper',16,NULL,0,NULL,0,3,0,0,0,0,-1,0),
(102,'3P','PR','Copper',25,NULL,0,NULL,0,3,0,0,0,0,-1,0),
(103,'3P','PR','Copper',35,NULL,0,NULL,0,3,0,0,0,0,-1,0);

-- The protections of each trip unit (CurveProtectionDefaultType names, comma-separated), read with its curve.
-- CBTripUnit, Rcd and MotorPower have columns added here: rows appended to them below name their columns.
ALTER TABLE CBTripUnit ADD COLUMN ProtectionAgainstList TEXT COLLATE NOCASE;
UPDATE CBTripUnit SET ProtectionAgainstList = 'Overload,ShortCircuit' WHERE CBTripUnitFamilyId = 1;
UPDATE CBTripUnit SET ProtectionAgainstList = 'LongTime,ShortCircuit' WHERE CBTripUnitFamilyId = 2;
UPDATE CBTripUnit SET ProtectionAgainstList = 'ShortCircuit' WHERE NoThermalProtection = -1;

-- Manual breaker choice: the trip class of the plain breakers' curves (a ThermalRelayStartClass name). E100 and E250,
-- also the drive's and the soft starter's trip units, keep their one curve without a class: 065's CurveSearch gives it
-- to a lookup naming any class (its fallback) and, as their one row, to a lookup naming none (088, 090).
UPDATE CurveToCircuitBreaker SET StartClass = 'None' WHERE StartClass IS NULL AND CBTripUnitId NOT IN (4, 5);

-- LV/LV transformers with a 400 V output (isolating, 400/400 V, 50 Hz), protected by the breakers of their current.
INSERT INTO TransformerLVLVOutputVoltageList(LVLVOutputVoltageListId, OutputVoltage, OutputTransformerNoLoadVoltage) VALUES(2,400,410);
INSERT INTO TransformerLVLV(TransformerId, Range, Sr, Pkrt, Ukrt, Insulation, LossesType, PrimaryConnection, SecondaryConnection, Is50Hz, Is60Hz, [3Phases], IsAutoTransformer, LVLVOutputVoltageListId, LVLVInputVoltageListId) VALUES(3,'DryL',25,520,4.5,'Dry','Normal','D','yn',-1,0,-1,0,2,1),(4,'DryL',63,1100,4.5,'Dry','Normal','D','yn',-1,0,-1,0,2,1);
INSERT INTO TransformerLVLVToCircuitBreaker(TransformerLVLVId, CBBreakerId, CBTripUnitId, VoltageMin, VoltageMax) VALUES(3,3,3,380,415),(4,4,4,380,415);
-- LV/LV autotransformers (400/230 V, 50 and 60 Hz, as the two-winding ones of that voltage), the other type an LV/LV transformer offers; no winding connections.
INSERT INTO TransformerLVLV(TransformerId, Range, Sr, Pkrt, Ukrt, Insulation, LossesType, PrimaryConnection, SecondaryConnection, Is50Hz, Is60Hz, [3Phases], IsAutoTransformer, LVLVOutputVoltageListId, LVLVInputVoltageListId) VALUES(5,'DryL',10,200,3,'Dry','Normal',NULL,NULL,-1,-1,-1,-1,1,1),(6,'DryL',25,420,3.5,'Dry','Normal',NULL,NULL,-1,-1,-1,-1,1,1);
INSERT INTO TransformerLVLVToCircuitBreaker(TransformerLVLVId, CBBreakerId, CBTripUnitId, VoltageMin, VoltageMax) VALUES(5,1,1,380,415),(6,2,2,380,415);
-- Single-phase LV/LV transformers (400 V between phases to 230 V, 50 and 60 Hz), for a one-phase secondary; no winding connections.
INSERT INTO TransformerLVLV(TransformerId, Range, Sr, Pkrt, Ukrt, Insulation, LossesType, PrimaryConnection, SecondaryConnection, Is50Hz, Is60Hz, [3Phases], IsAutoTransformer, LVLVOutputVoltageListId, LVLVInputVoltageListId) VALUES(7,'DryL',5,150,4,'Dry','Normal',NULL,NULL,-1,-1,0,0,1,1),(8,'DryL',10,250,4,'Dry','Normal',NULL,NULL,-1,-1,0,0,1,1);
INSERT INTO TransformerLVLVToCircuitBreaker(TransformerLVLVId, CBBreakerId, CBTripUnitId, VoltageMin, VoltageMax) VALUES(7,1,1,380,415),(8,1,1,380,415);

-- Single copper conductors (PR and Pvc): phase (1P), neutral (N), PE and PEN (TN-C, from 10 mm²). The sizing looks up each conductor of a
-- cable on its own (CableRuntimeDatabase.GetCables), and the largest PE bounds a cable's PE section (GetMaxPECsa).
INSERT INTO Cable VALUES(201,'PE','PR','',0,'',0,'Copper',1.5,0,0,-1,0,0,0,-1),
(202,'PE','PR','',0,'',0,'Copper',2.5,0,0,-1,0,0,0,-1),
(203,'PE','PR','',0,'',0,'Copper',4,0,0,-1,0,0,0,-1),
(204,'PE','PR','',0,'',0,'Copper',6,0,0,-1,0,0,0,-1),
(205,'PE','PR','',0,'',0,'Copper',10,0,0,-1,0,0,0,-1),
(206,'PE','PR','',0,'',0,'Copper',16,0,0,-1,0,0,0,-1),
(207,'PE','PR','',0,'',0,'Copper',25,0,0,-1,0,0,0,-1),
(208,'PE','PR','',0,'',0,'Copper',35,0,0,-1,0,0,0,-1),
(209,'PE','PR','',0,'',0,'Copper',50,0,0,-1,0,0,0,-1),
(210,'PE','PR','',0,'',0,'Copper',70,0,0,-1,0,0,0,-1),
(211,'PE','PR','',0,'',0,'Copper',95,0,0,-1,0,0,0,-1),
(212,'PE','PR','',0,'',0,'Copper',120,0,0,-1,0,0,0,-1),
(213,'PE','PR','',0,'',0,'Copper',150,0,0,-1,0,0,0,-1),
(214,'PE','PR','',0,'',0,'Copper',185,0,0,-1,0,0,0,-1),
(215,'PE','PR','',0,'',0,'Copper',240,0,0,-1,0,0,0,-1),
(216,'PE','Pvc','',0,'',0,'Copper',1.5,0,0,-1,0,0,0,-1),
(217,'PE','Pvc','',0,'',0,'Copper',2.5,0,0,-1,0,0,0,-1),
(218,'PE','Pvc','',0,'',0,'Copper',4,0,0,-1,0,0,0,-1),
(219,'PE','Pvc','',0,'',0,'Copper',6,0,0,-1,0,0,0,-1),
(220,'PE','Pvc','',0,'',0,'Copper',10,0,0,-1,0,0,0,-1),
(221,'PE','Pvc','',0,'',0,'Copper',16,0,0,-1,0,0,0,-1),
(222,'PE','Pvc','',0,'',0,'Copper',25,0,0,-1,0,0,0,-1),
(223,'PE','Pvc','',0,'',0,'Copper',35,0,0,-1,0,0,0,-1),
(224,'PE','Pvc','',0,'',0,'Copper',50,0,0,-1,0,0,0,-1),
(225,'PE','Pvc','',0,'',0,'Copper',70,0,0,-1,0,0,0,-1),
(226,'PE','Pvc','',0,'',0,'Copper',95,0,0,-1,0,0,0,-1),
(227,'PE','Pvc','',0,'',0,'Copper',120,0,0,-1,0,0,0,-1),
(228,'PE','Pvc','',0,'',0,'Copper',150,0,0,-1,0,0,0,-1),
(229,'PE','Pvc','',0,'',0,'Copper',185,0,0,-1,0,0,0,-1),
(230,'PE','Pvc','',0,'',0,'Copper',240,0,0,-1,0,0,0,-1),
(231,'1P','PR','Copper',1.5,'',0,'',0,1,0,0,0,0,0,-1),
(232,'1P','PR','Copper',2.5,'',0,'',0,1,0,0,0,0,0,-1),
(233,'1P','PR','Copper',4,'',0,'',0,1,0,0,0,0,0,-1),
(234,'1P','PR','Copper',6,'',0,'',0,1,0,0,0,0,0,-1),
(235,'1P','PR','Copper',10,'',0,'',0,1,0,0,0,0,0,-1),
(236,'1P','PR','Copper',16,'',0,'',0,1,0,0,0,0,0,-1),
(237,'1P','PR','Copper',25,'',0,'',0,1,0,0,0,0,0,-1),
(238,'1P','PR','Copper',35,'',0,'',0,1,0,0,0,0,0,-1),
(239,'1P','PR','Copper',50,'',0,'',0,1,0,0,0,0,0,-1),
(240,'1P','PR','Copper',70,'',0,'',0,1,0,0,0,0,0,-1),
(241,'1P','PR','Copper',95,'',0,'',0,1,0,0,0,0,0,-1),
(242,'1P','PR','Copper',120,'',0,'',0,1,0,0,0,0,0,-1),
(243,'1P','PR','Copper',150,'',0,'',0,1,0,0,0,0,0,-1),
(244,'1P','PR','Copper',185,'',0,'',0,1,0,0,0,0,0,-1),
(245,'1P','PR','Copper',240,'',0,'',0,1,0,0,0,0,0,-1),
(246,'1P','Pvc','Copper',1.5,'',0,'',0,1,0,0,0,0,0,-1),
(247,'1P','Pvc','Copper',2.5,'',0,'',0,1,0,0,0,0,0,-1),
(248,'1P','Pvc','Copper',4,'',0,'',0,1,0,0,0,0,0,-1),
(249,'1P','Pvc','Copper',6,'',0,'',0,1,0,0,0,0,0,-1),
(250,'1P','Pvc','Copper',10,'',0,'',0,1,0,0,0,0,0,-1),
(251,'1P','Pvc','Copper',16,'',0,'',0,1,0,0,0,0,0,-1),
(252,'1P','Pvc','Copper',25,'',0,'',0,1,0,0,0,0,0,-1),
(253,'1P','Pvc','Copper',35,'',0,'',0,1,0,0,0,0,0,-1),
(254,'1P','Pvc','Copper',50,'',0,'',0,1,0,0,0,0,0,-1),
(255,'1P','Pvc','Copper',70,'',0,'',0,1,0,0,0,0,0,-1),
(256,'1P','Pvc','Copper',95,'',0,'',0,1,0,0,0,0,0,-1),
(257,'1P','Pvc','Copper',120,'',0,'',0,1,0,0,0,0,0,-1),
(258,'1P','Pvc','Copper',150,'',0,'',0,1,0,0,0,0,0,-1),
(259,'1P','Pvc','Copper',185,'',0,'',0,1,0,0,0,0,0,-1),
(260,'1P','Pvc','Copper',240,'',0,'',0,1,0,0,0,0,0,-1),
(261,'N','PR','',0,'Copper',1.5,'',0,0,-1,0,0,0,0,-1),
(262,'N','PR','',0,'Copper',2.5,'',0,0,-1,0,0,0,0,-1),
(263,'N','PR','',0,'Copper',4,'',0,0,-1,0,0,0,0,-1),
(264,'N','PR','',0,'Copper',6,'',0,0,-1,0,0,0,0,-1),
(265,'N','PR','',0,'Copper',10,'',0,0,-1,0,0,0,0,-1),
(266,'N','PR','',0,'Copper',16,'',0,0,-1,0,0,0,0,-1),
(267,'N','PR','',0,'Copper',25,'',0,0,-1,0,0,0,0,-1),
(268,'N','PR','',0,'Copper',35,'',0,0,-1,0,0,0,0,-1),
(269,'N','PR','',0,'Copper',50,'',0,0,-1,0,0,0,0,-1),
(270,'N','PR','',0,'Copper',70,'',0,0,-1,0,0,0,0,-1),
(271,'N','PR','',0,'Copper',95,'',0,0,-1,0,0,0,0,-1),
(272,'N','PR','',0,'Copper',120,'',0,0,-1,0,0,0,0,-1),
(273,'N','PR','',0,'Copper',150,'',0,0,-1,0,0,0,0,-1),
(274,'N','PR','',0,'Copper',185,'',0,0,-1,0,0,0,0,-1),
(275,'N','PR','',0,'Copper',240,'',0,0,-1,0,0,0,0,-1),
(276,'N','Pvc','',0,'Copper',1.5,'',0,0,-1,0,0,0,0,-1),
(277,'N','Pvc','',0,'Copper',2.5,'',0,0,-1,0,0,0,0,-1),
(278,'N','Pvc','',0,'Copper',4,'',0,0,-1,0,0,0,0,-1),
(279,'N','Pvc','',0,'Copper',6,'',0,0,-1,0,0,0,0,-1),
(280,'N','Pvc','',0,'Copper',10,'',0,0,-1,0,0,0,0,-1),
(281,'N','Pvc','',0,'Copper',16,'',0,0,-1,0,0,0,0,-1),
(282,'N','Pvc','',0,'Copper',25,'',0,0,-1,0,0,0,0,-1),
(283,'N','Pvc','',0,'Copper',35,'',0,0,-1,0,0,0,0,-1),
(284,'N','Pvc','',0,'Copper',50,'',0,0,-1,0,0,0,0,-1),
(285,'N','Pvc','',0,'Copper',70,'',0,0,-1,0,0,0,0,-1),
(286,'N','Pvc','',0,'Copper',95,'',0,0,-1,0,0,0,0,-1),
(287,'N','Pvc','',0,'Copper',120,'',0,0,-1,0,0,0,0,-1),
(288,'N','Pvc','',0,'Copper',150,'',0,0,-1,0,0,0,0,-1),
(289,'N','Pvc','',0,'Copper',185,'',0,0,-1,0,0,0,0,-1),
(290,'N','Pvc','',0,'Copper',240,'',0,0,-1,0,0,0,0,-1),
(291,'PEN','PR','',0,'',0,'Copper',10,0,0,0,-1,0,0,-1),
(292,'PEN','PR','',0,'',0,'Copper',16,0,0,0,-1,0,0,-1),
(293,'PEN','PR','',0,'',0,'Copper',25,0,0,0,-1,0,0,-1),
(294,'PEN','PR','',0,'',0,'Copper',35,0,0,0,-1,0,0,-1),
(295,'PEN','PR','',0,'',0,'Copper',50,0,0,0,-1,0,0,-1),
(296,'PEN','PR','',0,'',0,'Copper',70,0,0,0,-1,0,0,-1),
(297,'PEN','PR','',0,'',0,'Copper',95,0,0,0,-1,0,0,-1),
(298,'PEN','PR','',0,'',0,'Copper',120,0,0,0,-1,0,0,-1),
(299,'PEN','PR','',0,'',0,'Copper',150,0,0,0,-1,0,0,-1),
(300,'PEN','PR','',0,'',0,'Copper',185,0,0,0,-1,0,0,-1),
(301,'PEN','PR','',0,'',0,'Copper',240,0,0,0,-1,0,0,-1),
(302,'PEN','Pvc','',0,'',0,'Copper',10,0,0,0,-1,0,0,-1),
(303,'PEN','Pvc','',0,'',0,'Copper',16,0,0,0,-1,0,0,-1),
(304,'PEN','Pvc','',0,'',0,'Copper',25,0,0,0,-1,0,0,-1),
(305,'PEN','Pvc','',0,'',0,'Copper',35,0,0,0,-1,0,0,-1),
(306,'PEN','Pvc','',0,'',0,'Copper',50,0,0,0,-1,0,0,-1),
(307,'PEN','Pvc','',0,'',0,'Copper',70,0,0,0,-1,0,0,-1),
(308,'PEN','Pvc','',0,'',0,'Copper',95,0,0,0,-1,0,0,-1),
(309,'PEN','Pvc','',0,'',0,'Copper',120,0,0,0,-1,0,0,-1),
(310,'PEN','Pvc','',0,'',0,'Copper',150,0,0,0,-1,0,0,-1),
(311,'PEN','Pvc','',0,'',0,'Copper',185,0,0,0,-1,0,0,-1),
(312,'PEN','Pvc','',0,'',0,'Copper',240,0,0,0,-1,0,0,-1);
-- Single aluminium conductors, PR and Pvc, from 16 mm²: the single copper ones above as CableRuntimeDatabase's 'Alu',
-- for the aluminium core that the cables' entries offer.
INSERT INTO Cable SELECT CableId + 200, CableType, InsulationType, REPLACE(ConductorType_Phase, 'Copper', 'Alu'), Size_Phase,
REPLACE(ConductorType_Neutral, 'Copper', 'Alu'), Size_Neutral, REPLACE(ConductorType_Earth, 'Copper', 'Alu'), Size_Earth, PhasesNumber, HasNeutral,
HasPE, HasPEN, HasReducedNeutral, IsMultiConductor, IsolatedConductorSupported FROM Cable WHERE CableId BETWEEN 201 AND 312 AND Size_Phase + Size_Neutral + Size_Earth >= 16;

-- Powers in VA, as the kernel computes demands (rows above were written in kVA): transformers, generators, UPS.
-- Rows appended below give Sr / Sn in VA.
UPDATE TransformerHVLV SET Sr = Sr * 1000;
UPDATE TransformerLVLV SET Sr = Sr * 1000;
UPDATE Generator SET Sn = Sn * 1000;
UPDATE Ups SET Sr = Sr * 1000;
-- DeviceSetting.SettingValueType holds the number of values (Value1..Valuen) or 'Step', as 065 CurveSearch and 073 read it.
UPDATE DeviceSetting SET SettingValueType = '7' WHERE SettingValueType = 'List';
-- A plain breaker's curve is found under the default trip class that 067's sizing asks for (Class10a); the manual choice reads the same name.
UPDATE CurveToCircuitBreaker SET StartClass = 'Class10a' WHERE StartClass = 'None';
-- Fuse carriers of the poles 071's polarity table (PolarityCircuit.param) asks of a fuse with neutral (3P+N: 4P3F under
-- TN-S and TT, 4P4F under IT) and of a one-phase circuit (1P+N: 2P1F, 2P2F; 1P1F under TN-C): each takes the fuses and Icm
-- of the 3-pole carrier of its case size.
INSERT INTO FuseCarrier VALUES(4,'FuseSwA','FSA100-4P4F','DIN','4P4F',0,-1,'F00',0,'GEFSA100-4P4F'),(5,'FuseSwA','FSA250-4P4F','DIN','4P4F',0,-1,'F2',0,'GEFSA250-4P4F'),(6,'FuseSwA','FSA630-4P4F','DIN','4P4F',0,-1,'F3',0,'GEFSA630-4P4F'),(10,'FuseSwA','FSA1250-4P4F','DIN','4P4F',0,-1,'F4',0,'GEFSA1250-4P4F'),
(11,'FuseSwA','FSA100-4P3F','DIN','4P3F',0,-1,'F00',0,'GEFSA100-4P3F'),(12,'FuseSwA','FSA250-4P3F','DIN','4P3F',0,-1,'F2',0,'GEFSA250-4P3F'),(13,'FuseSwA','FSA630-4P3F','DIN','4P3F',0,-1,'F3',0,'GEFSA630-4P3F'),(14,'FuseSwA','FSA1250-4P3F','DIN','4P3F',0,-1,'F4',0,'GEFSA1250-4P3F'),
(7,'FuseSwA','FSA100-2P1F','DIN','2P1F',0,-1,'F00',0,'GEFSA100-2P1F'),(8,'FuseSwA','FSA100-2P2F','DIN','2P2F',0,-1,'F00',0,'GEFSA100-2P2F'),
(15,'FuseSwA','FSA100-1P1F','DIN','1P1F',0,-1,'F00',0,'GEFSA100-1P1F');
INSERT INTO FuseCarrierToFuse SELECT n.FuseCarrierId, t.FuseType, t.FuseTechnology, t.FuseSize, t.VoltageMin, t.VoltageMax, t.RatingMin, t.RatingMax
FROM (FuseCarrier n INNER JOIN FuseCarrier b ON b.CaseSize = n.CaseSize AND b.nbPoles = '3P3F') INNER JOIN FuseCarrierToFuse t ON t.FuseCarrierId = b.FuseCarrierId WHERE n.nbPoles <> '3P3F';
INSERT INTO FuseCarrierIcm SELECT n.Designation, i.Icm, i.VoltageMin, i.VoltageMax
FROM (FuseCarrier n INNER JOIN FuseCarrier b ON b.CaseSize = n.CaseSize AND b.nbPoles = '3P3F') INNER JOIN FuseCarrierIcm i ON i.Designation = b.Designation WHERE n.nbPoles <> '3P3F';
-- 4-pole breakers, told apart from the 3-pole ones of the same designation by their poles (as SwitchToCBBreaker and
-- CB2ModContactorsLink name them): each takes its 3-pole version's trip units (4P3d, which 071's polarity table asks
-- first of a 3P+N breaker in TN-S and TT) and their versions detecting the neutral too (4P4d: IT, TT's alternative),
-- with the product link (CBLink), capacities, settings, curves and couplings of its 3-pole version.
INSERT INTO CBBreaker SELECT CBBreakerId + 100, CBBreakerRangeId, Designation, Rating, SettingMin, VoltageMin, VoltageMax, 4, Industrial, HouseHoldOrAnalog, WithDrawable, MotorMechanism, NoVigiAllowed, CurveType, CaseSize, BreakingCapacityOrder, OnlyBCH, Installation, BreakingCapacityLevel FROM CBBreaker;
INSERT INTO CBTripUnit SELECT CBTripUnitId + 100, CBTripUnitFamilyId, Designation, Rating, SettingMin, 4, ApplicationFlags, MesureFlags, NeutralTypeFlags, GroundFault, NoThermalProtection, Options, OptionOrder, FeederMarketingOrder, IncomerMarketingOrder, DDRFeederMarketingOrder, DDRIncomerMarketingOrder, [Group], ProtectionAgainstList FROM CBTripUnit WHERE NoThermalProtection = 0;
INSERT INTO CircuitBreaker SELECT c.CBLinkId, c.CBBreakerId + 100, c.CBTripUnitId + s.Offset - 100 FROM CircuitBreaker c INNER JOIN (SELECT 100 AS Offset UNION SELECT 200) s INNER JOIN CBTripUnit t ON t.CBTripUnitId = c.CBTripUnitId + 100;
INSERT INTO DeviceSetting(CBBreakerId, CBTripUnitId, SettingType, SettingValueType, Value1, Value2, Value3, Value4, Value5, Value6, Value7) SELECT d.CBBreakerId + 100, c.CBTripUnitId, d.SettingType, d.SettingValueType, d.Value1, d.Value2, d.Value3, d.Value4, d.Value5, d.Value6, d.Value7 FROM DeviceSetting d INNER JOIN CircuitBreaker c ON c.CBBreakerId = d.CBBreakerId + 100 AND c.CBTripUnitId % 100 = d.CBTripUnitId;
INSERT INTO CurveToCircuitBreaker SELECT CurveId, CBTripUnitId + 100, CBBreakerId, StartClass FROM CurveToCircuitBreaker WHERE CBTripUnitId + 100 IN (SELECT CBTripUnitId FROM CBTripUnit);
INSERT INTO RcdToBreaker SELECT r.RCDId, c.CBBreakerId, c.CBTripUnitId FROM RcdToBreaker r INNER JOIN CircuitBreaker c ON c.CBBreakerId = r.CBBreakerId + 100 AND c.CBTripUnitId % 100 = r.CBTripUnitId;
INSERT INTO TransformerLVLVToCircuitBreaker SELECT l.TransformerLVLVId, c.CBBreakerId, c.CBTripUnitId, l.VoltageMin, l.VoltageMax FROM TransformerLVLVToCircuitBreaker l INNER JOIN CircuitBreaker c ON c.CBBreakerId = l.CBBreakerId + 100 AND c.CBTripUnitId % 100 = l.CBTripUnitId;
INSERT INTO BtsToBreaker SELECT BtsId, CBBreakerId + 100, VoltageMin, VoltageMax, ShortCircuitWithstand FROM BtsToBreaker;
-- 2-pole miniature breakers for a 1P+N circuit, told apart the same way, with trip units detecting 1 pole (2P1d: TN-S
-- and TT) and 2 poles (2P2d: IT, TT's alternative), with the product link, capacities and curves of their 3-pole versions.
CREATE TEMP TABLE TwoPoles(Offset INT);
INSERT INTO TwoPoles VALUES(200),(300);
INSERT INTO CBBreaker SELECT CBBreakerId + 200, CBBreakerRangeId, Designation, Rating, SettingMin, VoltageMin, VoltageMax, 2, Industrial, HouseHoldOrAnalog, WithDrawable, MotorMechanism, NoVigiAllowed, CurveType, CaseSize, BreakingCapacityOrder, OnlyBCH, Installation, BreakingCapacityLevel FROM CBBreaker WHERE CBBreakerRangeId = 1 AND CBBreakerId < 100;
INSERT INTO CBTripUnit SELECT CBTripUnitId + Offset, CBTripUnitFamilyId, Designation, Rating, SettingMin, Offset / 100 - 1, ApplicationFlags, MesureFlags, NeutralTypeFlags, GroundFault, NoThermalProtection, Options, OptionOrder, FeederMarketingOrder, IncomerMarketingOrder, DDRFeederMarketingOrder, DDRIncomerMarketingOrder, [Group], ProtectionAgainstList FROM CBTripUnit, TwoPoles WHERE CBTripUnitFamilyId = 1 AND NoThermalProtection = 0 AND CBTripUnitId < 100;
INSERT INTO CircuitBreaker SELECT CBLinkId, CBBreakerId + 200, CBTripUnitId + Offset FROM CircuitBreaker, TwoPoles WHERE CBBreakerId + 200 IN (SELECT CBBreakerId FROM CBBreaker) AND CBTripUnitId + Offset IN (SELECT CBTripUnitId FROM CBTripUnit);
-- Each 4- and 2-pole breaker (ids + 100, + 200) takes its 3-pole version's breaking capacities.
INSERT INTO CBBreakingCapacityIcu SELECT CBBreakerId + o.Offset, VoltageMin, VoltageMax, Icu, Ics FROM CBBreakingCapacityIcu, (SELECT 100 AS Offset UNION SELECT 200) o WHERE CBBreakerId < 100 AND CBBreakerId + o.Offset IN (SELECT CBBreakerId FROM CBBreaker);
INSERT INTO CBBreakingCapacityIcn SELECT CBBreakerId + o.Offset, VoltageMin, VoltageMax, Icn FROM CBBreakingCapacityIcn, (SELECT 100 AS Offset UNION SELECT 200) o WHERE CBBreakerId < 100 AND CBBreakerId + o.Offset IN (SELECT CBBreakerId FROM CBBreaker);
INSERT INTO CBBreakingCapacityUni SELECT CBBreakerId + o.Offset, VoltageMin, VoltageMax, OnePoleBreakingCapacity FROM CBBreakingCapacityUni, (SELECT 100 AS Offset UNION SELECT 200) o WHERE CBBreakerId < 100 AND CBBreakerId + o.Offset IN (SELECT CBBreakerId FROM CBBreaker);
INSERT INTO CurveToCircuitBreaker SELECT CurveId, CBTripUnitId + Offset, CBBreakerId, StartClass FROM CurveToCircuitBreaker, TwoPoles WHERE CBTripUnitId < 100 AND CBTripUnitId + Offset IN (SELECT CBTripUnitId FROM CBTripUnit);
-- 1-pole miniature breakers (ids + 300) for a 1P+N circuit in TN-C, whose PEN no pole breaks (1P1d; TN-S's
-- alternative): the 2-pole ones' trip units detecting 1 pole, product link and curves, their 3-pole version's capacities.
INSERT INTO CBBreaker SELECT CBBreakerId + 100, CBBreakerRangeId, Designation, Rating, SettingMin, VoltageMin, VoltageMax, 1, Industrial, HouseHoldOrAnalog, WithDrawable, MotorMechanism, NoVigiAllowed, CurveType, CaseSize, BreakingCapacityOrder, OnlyBCH, Installation, BreakingCapacityLevel FROM CBBreaker WHERE InterruptedPoles = 2;
INSERT INTO CircuitBreaker SELECT CBLinkId, CBBreakerId + 100, CBTripUnitId FROM CircuitBreaker WHERE CBBreakerId BETWEEN 200 AND 299 AND CBTripUnitId BETWEEN 200 AND 299;
INSERT INTO CBBreakingCapacityIcu SELECT CBBreakerId + 300, VoltageMin, VoltageMax, Icu, Ics FROM CBBreakingCapacityIcu WHERE CBBreakerId + 300 IN (SELECT CBBreakerId FROM CBBreaker);
INSERT INTO CBBreakingCapacityIcn SELECT CBBreakerId + 300, VoltageMin, VoltageMax, Icn FROM CBBreakingCapacityIcn WHERE CBBreakerId + 300 IN (SELECT CBBreakerId FROM CBBreaker);
INSERT INTO CBBreakingCapacityUni SELECT CBBreakerId + 300, VoltageMin, VoltageMax, OnePoleBreakingCapacity FROM CBBreakingCapacityUni WHERE CBBreakerId + 300 IN (SELECT CBBreakerId FROM CBBreaker);
-- 4-pole switches, told apart from the 3-pole ones of the same designation by their poles (4, which 069's pole list
-- asks of a 3P+N switch in TN-S): each takes its 3-pole version's values, its coordination with the 4-pole version
-- of the same breaker, its making capacity under a breaker upstream and its RCDs.
INSERT INTO Switch SELECT SwitchId + 100, SwitchRangeId, Designation, Rating, VoltageMin, VoltageMax, 4, Icm, Icw05, Icw1, Icw3, Withdrawable, BreakVisible, RemoteOpening, MotorMechanism, IntegratedRCD, SeparatedRCD, StandaloneRCD, AddonRCD, AC21, AC22, AC23, CaseSize, gst_entr FROM Switch;
INSERT INTO SwitchToCBBreaker SELECT SwitchId + 100, VoltageMin, VoltageMax, CoordinatedIccMax, CBBReakerDesignation, CBBReakerRating, 4 FROM SwitchToCBBreaker;
INSERT INTO CB2SwitchIcmMax SELECT SwitchId + 100, UpCBDesignation, IcmMax FROM CB2SwitchIcmMax;
INSERT INTO RcdToSwitch SELECT RCDId, SwitchId + 100 FROM RcdToSwitch;
-- The HV/LV transformers at 60 Hz, the network frequency's other value (071), which the transformer choice and the HV
-- feeder's voltages filter on: the 50 Hz ones' values.
INSERT INTO TransformerHVLV SELECT TransformerId + 5, Range, Sr, Pkrt, Usc, Qrt0, 60, Insulation, LossesType, PrimaryConnection, SecondaryConnection, HVLVOutputVoltageListId, HVLVInputVoltageListId FROM TransformerHVLV;
