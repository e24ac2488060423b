-- Runtime catalogue of the InternationalIec regulation area, which the areas beneath it (EuropeCenelec, …) open
-- too: its plainest working form, the tables and columns that the kernel's queries name, with a few rows each. Ratings are plausible, not any maker's.
-- Read by the Access stand-in (stubs/Microsoft.Jet.OLEDB), which the build copies here as kernelRuntime.mdb.
-- Types: INT is Int32, DOUBLE is Double, BIT is Boolean (True is -1), TEXT is text.

CREATE TABLE NormalizedTripUnitRating(NormalizedRating DOUBLE);
INSERT INTO NormalizedTripUnitRating VALUES(16),(20),(25),(32),(40),(50),(63),(80),(100),(125),(160),(200),(250),(320),(400),(500),(630);

CREATE TABLE CBBreakerRange(CBBreakerRangeId INT, Range TEXT, SettingMin DOUBLE, RatingMax DOUBLE, Old BIT, MarketingOrder INT, MLVSIncomer BIT, MLVSFeeder BIT, DSIncomer BIT, DSFeeder BIT, BTSFeeder BIT, ApplicationFlags INT);
INSERT INTO CBBreakerRange VALUES(1,'MiniB',6,63,0,1,0,-1,0,-1,0,65),(2,'CaseB',16,630,0,2,-1,-1,-1,-1,-1,65);

CREATE TABLE CBTripUnitFamily(CBTripUnitFamilyId INT, Designation TEXT, Old BIT, SettingMin DOUBLE, RatingMax DOUBLE, ApplicationFlags INT);
INSERT INTO CBTripUnitFamily VALUES(1,'Curve C',0,6,63,65),(2,'Electronic',0,40,630,65);

CREATE TABLE CBBreaker(CBBreakerId INT, CBBreakerRangeId INT, Designation TEXT, Rating DOUBLE, SettingMin DOUBLE, VoltageMin INT, VoltageMax INT, InterruptedPoles INT, Industrial BIT, HouseHoldOrAnalog BIT, WithDrawable BIT, MotorMechanism BIT, NoVigiAllowed BIT, CurveType TEXT, CaseSize TEXT, BreakingCapacityOrder INT);
CREATE TABLE CBTripUnit(CBTripUnitId INT, CBTripUnitFamilyId INT, Designation TEXT, Rating DOUBLE, SettingMin DOUBLE, DetectedPoles INT, ApplicationFlags INT, MesureFlags INT, NeutralTypeFlags INT, GroundFault BIT, NoThermalProtection BIT, Options TEXT, OptionOrder INT, FeederMarketingOrder INT, IncomerMarketingOrder INT, DDRFeederMarketingOrder INT, DDRIncomerMarketingOrder INT, [Group] TEXT);
CREATE TABLE CircuitBreaker(CBLinkId INT, CBBreakerId INT, CBTripUnitId INT);
CREATE TABLE CBBreakingCapacityIcu(CBBreakerId INT, VoltageMin INT, VoltageMax INT, Icu INT, Ics INT);
CREATE TABLE CBBreakingCapacityIcn(CBBreakerId INT, VoltageMin INT, VoltageMax INT, Icn INT);
CREATE TABLE CBBreakingCapacityUni(CBBreakerId INT, VoltageMin INT, VoltageMax INT, OnePoleBreakingCapacity INT);
INSERT INTO CBBreaker VALUES(1,1,'MiniB16',16,16,220,690,3,-1,0,0,0,0,'C','C63',1),(2,1,'MiniB32',32,32,220,690,3,-1,0,0,0,0,'C','C63',1),(3,1,'MiniB63',63,63,220,690,3,-1,0,0,0,0,'C','C63',1),(4,2,'CaseB100',100,40,220,690,3,-1,0,0,0,0,'E','C250',2),(5,2,'CaseB250',250,100,220,690,3,-1,0,0,0,0,'E','C250',2),(6,2,'CaseB400',400,160,220,690,3,-1,0,0,0,0,'E','C630',2),(7,2,'CaseB630',630,252,220,690,3,-1,0,0,0,0,'E','C630',2);
INSERT INTO CBTripUnit VALUES(1,1,'C16',16,16,3,65,0,0,0,0,'',0,1,1,0,0,'Thermal'),(2,1,'C32',32,32,3,65,0,0,0,0,'',0,2,2,0,0,'Thermal'),(3,1,'C63',63,63,3,65,0,0,0,0,'',0,3,3,0,0,'Thermal'),(4,2,'E100',100,40,3,65,0,0,0,0,'',0,4,4,0,0,'Electronic'),(5,2,'E250',250,100,3,65,0,0,0,0,'',0,5,5,0,0,'Electronic'),(6,2,'E400',400,160,3,65,0,0,0,0,'',0,6,6,0,0,'Electronic'),(7,2,'E630',630,252,3,65,0,0,0,0,'',0,7,7,0,0,'Electronic');
INSERT INTO CircuitBreaker VALUES(1,1,1),(2,2,2),(3,3,3),(4,4,4),(5,5,5),(6,6,6),(7,7,7);
INSERT INTO CBBreakingCapacityIcu VALUES(1,380,415,10,10),(2,380,415,10,10),(3,380,415,10,10),(4,380,415,36,27),(5,380,415,36,27),(6,380,415,50,37),(7,380,415,50,37);
INSERT INTO CBBreakingCapacityIcn VALUES(1,220,415,6),(2,220,415,6),(3,220,415,6),(4,220,415,36),(5,220,415,36),(6,220,415,50),(7,220,415,50);
INSERT INTO CBBreakingCapacityUni VALUES(1,220,415,5),(2,220,415,5),(3,220,415,5),(4,220,415,18),(5,220,415,18),(6,220,415,25),(7,220,415,25);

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
INSERT INTO TransformerHVLV VALUES(1,'OilT',250,3250,4,650,50,'Oil','Normal','D','yn',1,1),(2,'OilT',400,4600,4,930,50,'Oil','Normal','D','yn',1,1),(3,'OilT',630,6500,4,1200,50,'Oil','Normal','D','yn',1,1),(4,'OilT',800,8400,6,1500,50,'Oil','Normal','D','yn',1,1),(5,'OilT',1000,10500,6,1800,50,'Oil','Normal','D','yn',1,1);
INSERT INTO TransformerHVLVOutputVoltageList VALUES(1,400,410);
INSERT INTO TransformerHVLVInputVoltageList VALUES(1,20000,24000);

CREATE TABLE MotorPower(MotorPower DOUBLE, CosPhi DOUBLE, Efficency DOUBLE, IEC_400V DOUBLE);
INSERT INTO MotorPower VALUES(0.75,0.75,0.78,1.9),(1.5,0.79,0.82,3.5),(4,0.82,0.86,8.4),(7.5,0.84,0.88,15),(11,0.85,0.9,21),(22,0.86,0.92,41),(55,0.87,0.94,100),(110,0.88,0.95,195);

CREATE TABLE Generator(GeneratorId INT, Range TEXT, Sn INT);
INSERT INTO Generator VALUES(1,'GenA',100),(2,'GenA',250),(3,'GenA',500);

CREATE TABLE Rcd(RCDId INT, Designation TEXT, CircuitBreakerIntegrated BIT);
CREATE TABLE RcdToBreaker(RCDId INT, CBBreakerId INT, CBTripUnitId INT);
INSERT INTO Rcd VALUES(1,'AddOnRcd63',-1),(2,'RelayRcd',0);
INSERT INTO RcdToBreaker VALUES(1,1,1),(1,2,2),(1,3,3);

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

-- Selectivity between two breakers: designations as |-separated lists, Limit in A, -1 for total selectivity.
CREATE TABLE DiscriminationCBCB4(UpBreakers TEXT, UpTripUnits TEXT, DownBreakers TEXT, DownTripUnits TEXT, VoltageMin INT, VoltageMax INT, UpRatingMin DOUBLE, UpRatingMax DOUBLE, DownRatingMin DOUBLE, DownRatingMax DOUBLE, UpInstantaneousEnable TEXT, [Limit] INT);
CREATE TABLE EnhancedDiscriminationCBCB(UpBreakers TEXT, UpTripUnits TEXT, DownBreakers TEXT, DownTripUnits TEXT, VoltageMin INT, VoltageMax INT, DownRatingMin DOUBLE, DownRatingMax DOUBLE, [Limit] INT);
INSERT INTO DiscriminationCBCB4 VALUES('CaseB400|CaseB630','E400|E630','MiniB16|MiniB32|MiniB63','C16|C32|C63',220,415,160,630,10,63,'',-1),
('CaseB400|CaseB630','E400|E630','CaseB100|CaseB250','E100|E250',220,415,320,630,40,250,'',6000),
('CaseB250','E250','MiniB16|MiniB32|MiniB63','C16|C32|C63',220,415,100,250,10,63,'',3000);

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
INSERT INTO CurveToCircuitBreaker VALUES(1,1,-1,NULL),(1,2,-1,NULL),(1,3,-1,NULL),(2,4,-1,NULL),(2,5,-1,NULL),(2,6,-1,NULL),(2,7,-1,NULL);
INSERT INTO CurveFragment VALUES(1,0,'Long','','','',0),(2,1,'Short','','','',0),(3,0,'Long','','','',0),(4,1,'Short','','','',0);
INSERT INTO CurveSetting VALUES(1,1,1,'X0','',''),(2,1,1,'Y0','',''),(3,1,1,'X1','',''),(4,1,1,'Y1','',''),(5,1,1,'X2','',''),(6,1,1,'Y2','',''),
(7,1,2,'X0','',''),(8,1,2,'Y0','',''),(9,1,2,'X1','',''),(10,1,2,'Y1','',''),
(11,2,3,'X0','',''),(12,2,3,'Y0','',''),(13,2,3,'X1','',''),(14,2,3,'Y1','',''),(15,2,3,'X2','',''),(16,2,3,'Y2','',''),
(17,2,4,'X0','',''),(18,2,4,'Y0','',''),(19,2,4,'X1','',''),(20,2,4,'Y1','','');
INSERT INTO CurveSettingValue(SettingId, ValueMin, ValueMax) VALUES(1,1.13,1.45),(2,3600,7200),(3,3,3),(4,5,30),(5,5,10),(6,1,4),(7,5,10),(8,1,4),(9,5,10),(10,0.01,0.02),
(11,1.05,1.2),(12,2000,4000),(13,6,6),(14,5,10),(15,10,10),(16,2,4),(17,10,10),(18,0.05,0.1),(19,10,12),(20,0.01,0.02);
