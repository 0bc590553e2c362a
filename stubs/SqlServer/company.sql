-- The company database of SAP Business One with the add-on installed: the SAP tables and columns that the add-on's
-- code reads or writes (only those), in SQL Server's column types.
-- Tests and runs create a fresh database file from this script and insert their own rows.

-- Items, item groups, bills of materials, prices
CREATE TABLE OITM (
    ItemCode nvarchar(50) NOT NULL PRIMARY KEY,
    ItemName nvarchar(200),
    ItmsGrpCod smallint,
    InvntryUom nvarchar(100),
    EvalSystem char(1),
    LstEvlPric numeric(19,6),
    LastPurPrc numeric(19,6),
    LastPurCur nvarchar(3),
    PrchseItem char(1),
    GLMethod nvarchar(254),
    U_BXPProductionUoM nvarchar(254),
    U_BXPItemRole int,
    U_BXPPriceSchema nvarchar(254),
    U_BXPCostSchema nvarchar(254)
);

CREATE TABLE OITB (
    ItmsGrpCod smallint NOT NULL PRIMARY KEY,
    WipAcct nvarchar(15),
    WipVarAcct nvarchar(15),
    ItmsGrpNam nvarchar(254),
    U_BXPPriceSchema nvarchar(254),
    U_BXPCostSchema nvarchar(254)
);

CREATE TABLE OITT (
    Code nvarchar(50) NOT NULL PRIMARY KEY,
    TreeType nvarchar(254),
    Qauntity numeric(19,6),
    PriceList int
);

CREATE TABLE OPLN (
    ListNum smallint NOT NULL PRIMARY KEY,
    ListName nvarchar(32)
);

CREATE TABLE ITM1 (
    ItemCode nvarchar(50) NOT NULL,
    PriceList smallint NOT NULL,
    Price numeric(19,6),
    Currency nvarchar(3),
    Ovrwritten char(1),
    PRIMARY KEY (ItemCode, PriceList)
);

-- Warehouses and stock
CREATE TABLE OWHS (
    WhsCode nvarchar(8) NOT NULL PRIMARY KEY,
    WhsName nvarchar(100),
    WipAcct nvarchar(15),
    WipVarAcct nvarchar(15)
);

CREATE TABLE OITW (
    ItemCode nvarchar(50) NOT NULL,
    WhsCode nvarchar(8) NOT NULL,
    OnHand numeric(19,6),
    WipAcct nvarchar(15),
    WipVarAcct nvarchar(15),
    PRIMARY KEY (ItemCode, WhsCode)
);

-- Company details (one row), users and their default groups
CREATE TABLE OADM (
    ConsumeFCT char(1),
    ConsumeMtd char(1),
    DaysBack int,
    DaysFwrd int,
    ContInvnt char(1),
    DfltWhs nvarchar(8),
    HldCode nvarchar(20),
    MainCurncy nvarchar(3)
);

CREATE TABLE OUSR (
    USERID smallint NOT NULL PRIMARY KEY,
    DfltsGroup nvarchar(20)
);

CREATE TABLE OUDG (
    Code nvarchar(20) NOT NULL PRIMARY KEY,
    Warehouse nvarchar(8)
);

-- Sales orders, goods receipt POs and their text lines
CREATE TABLE ORDR (
    DocEntry int NOT NULL PRIMARY KEY,
    DocNum int
);

CREATE TABLE OPDN (
    DocEntry int NOT NULL PRIMARY KEY,
    U_BXPBxID nvarchar(50)
);

CREATE TABLE PDN10 (
    DocEntry int NOT NULL,
    LineSeq int NOT NULL,
    AftLineNum int,
    OrderNum int,
    LineType char(1),
    LineText ntext,
    LogInstanc int,
    ObjType nvarchar(20),
    PRIMARY KEY (DocEntry, LineSeq)
);

-- Production orders and their lines
CREATE TABLE OWOR (
    DocEntry int NOT NULL PRIMARY KEY,
    DocNum int,
    ItemCode nvarchar(50),
    Status char(1),
    Project nvarchar(20),
    PlannedQty numeric(19,6),
    PostDate datetime,
    DueDate datetime,
    OcrCode nvarchar(254),
    U_BXPBeginDate datetime,
    U_BXPBeginTime smallint,
    U_BXPCompletedOutsourcedQuantity numeric(19,6),
    U_BXPRejectedOutsourcedQuantity numeric(19,6),
    Warehouse nvarchar(8)
);

CREATE TABLE WOR1 (
    DocEntry int NOT NULL,
    LineNum int NOT NULL,
    VisOrder int,
    ItemCode nvarchar(50),
    PlannedQty numeric(19,6),
    IssuedQty numeric(19,6),
    wareHouse nvarchar(8),
    ItemType int,
    BaseQty numeric(19,6),
    IssueType nvarchar(254),
    U_BXPBxID nvarchar(254),
    U_BXPOperationReference nvarchar(254),
    U_BXPRowType int,
    U_BXPRowImage nvarchar(254),
    U_BXPMilestoneType int,
    U_BXPDueDate datetime,
    U_BXPDueTime smallint,
    U_BXPCompletedQuantity numeric(19,6),
    U_BXPCompletedOutsourcedQuantity numeric(19,6),
    U_BXPRejectedQuantity numeric(19,6),
    U_BXPRejectedOutsourcedQuantity numeric(19,6),
    PRIMARY KEY (DocEntry, LineNum)
);

-- Sales employees, ship-to addresses and countries
CREATE TABLE OSLP (
    SlpCode int NOT NULL PRIMARY KEY,
    SlpName nvarchar(155)
);

CREATE TABLE CRD1 (
    CardCode nvarchar(15) NOT NULL,
    Address nvarchar(50) NOT NULL,
    Street nvarchar(100),
    City nvarchar(100),
    ZipCode nvarchar(20),
    County nvarchar(100),
    Country nvarchar(3)
);

CREATE TABLE OCRY (
    Code nvarchar(3) NOT NULL PRIMARY KEY,
    Name nvarchar(100)
);

-- Employee roles
CREATE TABLE HEM6 (
    empID int NOT NULL,
    roleID int
);

CREATE TABLE OHTY (
    typeID int NOT NULL PRIMARY KEY,
    name nvarchar(20)
);

-- Bin locations, batches and serial numbers
CREATE TABLE OBIN (
    AbsEntry int NOT NULL PRIMARY KEY,
    BinCode nvarchar(228),
    BarCode nvarchar(254)
);

CREATE TABLE OIBQ (
    ItemCode nvarchar(50),
    BinAbs int,
    WhsCode nvarchar(8),
    OnHandQty numeric(19,6)
);

CREATE TABLE OBTN (
    AbsEntry int NOT NULL,
    ItemCode nvarchar(50) NOT NULL,
    SysNumber int NOT NULL,
    DistNumber nvarchar(36),
    PRIMARY KEY (ItemCode, SysNumber)
);

CREATE TABLE OIBT (
    ItemCode nvarchar(50) NOT NULL,
    BatchNum nvarchar(36) NOT NULL,
    WhsCode nvarchar(8) NOT NULL,
    PRIMARY KEY (ItemCode, BatchNum, WhsCode)
);

CREATE TABLE OBBQ (
    SnBMDAbs int,
    BinAbs int,
    WhsCode nvarchar(8),
    OnHandQty numeric(19,6)
);

CREATE TABLE OSRN (
    AbsEntry int NOT NULL,
    ItemCode nvarchar(50) NOT NULL,
    SysNumber int NOT NULL,
    DistNumber nvarchar(36),
    PRIMARY KEY (ItemCode, SysNumber)
);

CREATE TABLE OSRI (
    IntrSerial nvarchar(36),
    Status char(1),
    ItemCode nvarchar(254),
    SysSerial int
);

CREATE TABLE OSBQ (
    SnBMDAbs int,
    BinAbs int
);

-- Inventory transactions log (allocations of batches and serial numbers)
CREATE TABLE OITL (
    LogEntry int NOT NULL PRIMARY KEY,
    ApplyType int,
    ApplyEntry int,
    ApplyLine int
);

CREATE TABLE ITL1 (
    LogEntry int NOT NULL,
    ItemCode nvarchar(50) NOT NULL,
    SysNumber int NOT NULL,
    Quantity numeric(19,6),
    AllocQty numeric(19,6),
    PRIMARY KEY (LogEntry, ItemCode, SysNumber)
);

-- Formatted searches, form settings, user-defined field categories, numbering
CREATE TABLE CSHS (
    IndexID int NOT NULL PRIMARY KEY,
    FormID nvarchar(20),
    ItemID nvarchar(50)
);

CREATE TABLE CPRF (
    FormID nvarchar(20) NOT NULL,
    ItemID nvarchar(20) NOT NULL,
    ColID nvarchar(20) NOT NULL,
    UserSign smallint NOT NULL,
    Width int,
    VisInForm char(1),
    VisualIndx int,
    EditInForm char(1),
    VisInExpnd char(1),
    ExpandIndx int,
    EditInEXP char(1),
    Folded char(1),
    ExtDisable char(1),
    ExtInvsbl char(1),
    PRIMARY KEY (FormID, ItemID, ColID, UserSign)
);

CREATE TABLE CUDC (
    CodeID int NOT NULL PRIMARY KEY,
    NameID nvarchar(50),
    FormID nvarchar(20),
    UserSign smallint
);

CREATE TABLE ONNM (
    ObjectCode nvarchar(20) NOT NULL PRIMARY KEY,
    AutoKey int
);

-- Other SAP tables that the add-on reads or writes
CREATE TABLE JDT1 (
    CreatedBy int,
    TransType int,
    SourceID int,
    Account nvarchar(254),
    Debit numeric(19,6),
    Credit numeric(19,6),
    ContraAct nvarchar(254),
    LineMemo nvarchar(254),
    Ref1 nvarchar(254),
    Ref2 nvarchar(254)
);

CREATE TABLE OIGN (
    U_BXPOutsourcingPuODocNumber int,
    U_BXPPDCTransactionType int
);

CREATE TABLE OIGE (
    DocEntry int,
    DocNum int,
    DocDate datetime,
    SlpCode int,
    JrnlMemo nvarchar(254),
    U_BXPPDCTransactionType int
);

CREATE TABLE IGE1 (
    DocEntry int,
    LineNum int,
    ItemCode nvarchar(254),
    Dscription nvarchar(254),
    Quantity numeric(19,6)
);

CREATE TABLE OWTR (
    DocEntry int,
    DocNum int,
    DocDate datetime,
    SlpCode int,
    JrnlMemo nvarchar(254),
    U_BXPOutsourcingPuODocNumber int
);

CREATE TABLE WTR1 (
    DocEntry int,
    LineNum int,
    ItemCode nvarchar(254),
    Dscription nvarchar(254),
    Quantity numeric(19,6)
);

CREATE TABLE OCRD (
    CardCode nvarchar(254),
    CardName nvarchar(254),
    ShipToDef nvarchar(254),
    U_BXPLinkedCustomer nvarchar(254)
);

CREATE TABLE OHEM (
    empID int,
    firstName nvarchar(254),
    middleName nvarchar(254),
    lastName nvarchar(254),
    picture nvarchar(254)
);

CREATE TABLE OCYC (
    CycleCode int
);

CREATE TABLE ITT1 (
    Father nvarchar(254),
    ChildNum int,
    Code nvarchar(254),
    Quantity numeric(19,6),
    IssueMthd nvarchar(254),
    Warehouse nvarchar(254),
    Type int,
    U_BXPRowType int,
    U_BXPRowImage nvarchar(254),
    U_BXPMilestoneType int
);

CREATE TABLE OPOR (
    DocEntry int,
    DocNum int,
    DocDate datetime,
    DocDueDate datetime,
    CardCode nvarchar(254),
    CardName nvarchar(254),
    Comments nvarchar(254),
    SlpCode int,
    CANCELED char(1),
    DocStatus nvarchar(254),
    U_BXPBxID nvarchar(254)
);

CREATE TABLE POR1 (
    DocEntry int,
    LineNum int,
    ItemCode nvarchar(254),
    Quantity numeric(19,6),
    U_BXPBxID nvarchar(254)
);

CREATE TABLE POR10 (
    DocEntry int,
    LineSeq int,
    AftLineNum int,
    OrderNum int,
    LineType nvarchar(254),
    LineText nvarchar(254),
    LogInstanc int,
    ObjType nvarchar(254)
);

CREATE TABLE OPQT (
    DocDueDate datetime,
    ReqDate datetime,
    CardName nvarchar(254),
    CANCELED char(1),
    DocStatus nvarchar(254),
    U_BXPBxID nvarchar(254)
);

CREATE TABLE PQT1 (
    DocEntry int,
    LineNum int,
    ItemCode nvarchar(254),
    Quantity numeric(19,6)
);

CREATE TABLE PQT10 (
    DocEntry int,
    LineSeq int,
    AftLineNum int,
    OrderNum int,
    LineType nvarchar(254),
    LineText nvarchar(254),
    LogInstanc int,
    ObjType nvarchar(254)
);

CREATE TABLE OPRQ (
    DocEntry int
);

CREATE TABLE OQUT (
    DocEntry int,
    DocNum int
);

-- The add-on's user tables
CREATE TABLE [@BXPMACCCOSTAMOUNT] (
    Code nvarchar(254),
    U_BXPCostType nvarchar(254),
    U_BXPProductTreeOperation nvarchar(254),
    U_BXPManufacturingOperation nvarchar(254)
);

CREATE TABLE [@BXPMACCCOSTSCHEMA] (
    Code nvarchar(254) NOT NULL,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPMACCCOSTSCHEMALINE] (
    Code nvarchar(254),
    U_BXPCostSchema nvarchar(254),
    U_BXPCostType0 nvarchar(254),
    U_BXPCostType1 nvarchar(254),
    U_BXPCostType2 nvarchar(254),
    U_BXPCostType3 nvarchar(254),
    U_BXPCostType4 nvarchar(254),
    U_BXPCostType5 nvarchar(254),
    U_BXPCostType6 nvarchar(254),
    U_BXPCostType7 nvarchar(254),
    U_BXPCostType8 nvarchar(254),
    U_BXPCostType9 nvarchar(254)
);

CREATE TABLE [@BXPMACCPRICESCHEMA] (
    Code nvarchar(254) NOT NULL,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPMACCPRICESCHEMALINE] (
    Code nvarchar(254),
    U_BXPPriceSchema nvarchar(254)
);

CREATE TABLE [@BXPPDCBOOKING] (
    Code nvarchar(254) NOT NULL,
    U_BXPProductionOrderDocEntry int,
    U_BXPProductionOrderOperationID nvarchar(254),
    U_BXPOperationCode nvarchar(254),
    U_BXPWorkCenter nvarchar(254),
    U_BXPEmployeeID int,
    U_BXPBinLocation int,
    U_BXPPostingDate datetime,
    U_BXPPostingTime smallint,
    U_BXPIsUndone char(1),
    U_BXPInventoryProcessState int,
    U_BXPInventoryProcessError nvarchar(254),
    U_BXPInventoryProcessRetryNumber int,
    U_BXPInventoryProcessDate datetime,
    U_BXPInventoryProcessTime smallint,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPDCPRODUCTQUANTITIES] (
    U_BXPBookingCode nvarchar(254),
    U_BXPProductCode nvarchar(254),
    U_BXPBinLocation int,
    Code nvarchar(50),
    U_BXPQuantity numeric(19,6),
    U_BXPRejectedQuantity numeric(19,6)
);

CREATE TABLE [@BXPPDCMATERIALQUANTITIES] (
    U_BXPProductionOrderMaterialLineID nvarchar(254),
    U_BXPMaterialCode nvarchar(254),
    U_BXPBinLocation int,
    Code nvarchar(50),
    U_BXPBookingCode nvarchar(50),
    U_BXPQuantity numeric(19,6)
);

CREATE TABLE [@BXPPDCSERIALBATCH] (
    U_BXPItemCode nvarchar(254),
    U_BXPBinLocation int,
    Code nvarchar(50),
    U_BXPBookingCode nvarchar(50),
    U_BXPSerialBatchNo nvarchar(36),
    U_BXPIsSerialNumber char(1),
    U_BXPQuantity numeric(19,6)
);

CREATE TABLE [@BXPPDCBINLOCATION] (
    U_BXPItemCode nvarchar(254),
    U_BXPBinLocation int,
    Code nvarchar(50),
    U_BXPBookingCode nvarchar(50),
    U_BXPQuantity numeric(19,6)
);

CREATE TABLE [@BXPPDCOPERATIONPARAMETERS] (
    Code nvarchar(254) NOT NULL,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPDCTERMINALCONFIGURATION] (
    Code nvarchar(254),
    U_BXPTerminalID nvarchar(254)
);

CREATE TABLE [@BXPPDCEXTENDEDCONFIGURATION] (
    Code nvarchar(254),
    U_BXPEmployeeID int,
    U_BXPWorkCenter nvarchar(254),
    U_BXPIsDefault char(1),
    U_BXPBinLocation int
);

CREATE TABLE [@BXPREASONCODES] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPRODUCTIONORDEROPERATION] (
    Code nvarchar(254) NOT NULL,
    U_BXPProductionOrderDocEntry int,
    U_BXPProductionOrderDocNum int,
    U_BXPMainProductCode nvarchar(254),
    U_BXPOperationCode nvarchar(254),
    U_BXPOperationName nvarchar(254),
    U_BXPInHouseQuantity numeric(19,6),
    U_BXPBeginDate datetime,
    U_BXPBeginTime smallint,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPRODUCTIONORDEROPERATIONRESOURCEREQUIREMENTS] (
    Code nvarchar(254) NOT NULL,
    U_BXPProductionOrderOperationID nvarchar(254),
    U_BXPOperationCode nvarchar(254),
    U_BXPResourceType int,
    U_BXPFeature nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPRODUCTIONORDEROPERATIONSUPPLIERS] (
    Code nvarchar(254) NOT NULL,
    U_BXPProductionOrderOperationID nvarchar(254),
    U_BXPOperationCode nvarchar(254),
    U_BXPSupplierCode nvarchar(254),
    U_BXPPlannedQuantity numeric(19,6),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPOPERATIONRESOURCEREQUIREMENTS] (
    Code nvarchar(254),
    U_BXPOperationCode nvarchar(254),
    U_BXPResourceType int,
    U_BXPFeature nvarchar(254),
    U_BXPIsMandatoryResource char(1),
    U_BXPPreferredWorkCenter nvarchar(254)
);

CREATE TABLE [@BXPMANUFACTURINGOPERATION] (
    Code nvarchar(254),
    Name nvarchar(254),
    U_BXPOperationCode nvarchar(254),
    U_BXPOperationTimeUoM nvarchar(254)
);

CREATE TABLE [@BXPMANUFACTURINGOPERATIONPARAMETERS] (
    Code nvarchar(254),
    U_BXPOperationCode nvarchar(254)
);

CREATE TABLE [@BXPQUALITYASSURANCEJOURNAL] (
    Code nvarchar(254),
    U_BXPOperationCode nvarchar(254)
);

CREATE TABLE [@BXPQUALITYASSURANCEJOURNALHEAD] (
    Code nvarchar(254),
    U_BXPOperationCode nvarchar(254)
);

CREATE TABLE [@BXPPRODUCTTREEOPERATION] (
    Code nvarchar(254) NOT NULL,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPRODUCTTREEOPERATIONRESOURCEREQUIREMENTS] (
    Code nvarchar(254),
    U_BXPProductTreeOperationID nvarchar(254)
);

CREATE TABLE [@BXPPRODUCTTREEOPERATIONSUPPLIERS] (
    Code nvarchar(254),
    U_BXPProductTreeOperationID nvarchar(254)
);

CREATE TABLE [@BXPORDERRECOMTOPORDERLINESREFERENCE] (
    Code nvarchar(254),
    U_BXPMTOScenario nvarchar(254),
    U_BXPTopOrderLineDueDate datetime
);

CREATE TABLE [@BXPPURCHASEORDERLINEEXTENSION] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    U_BXPPurchaseOrderID nvarchar(254),
    U_BXPPurchaseOrderDocEntry int,
    U_BXPPurchaseOrderDocNum int,
    U_BXPPurchaseOrderLineNum int,
    U_BXPOperationCode nvarchar(254),
    U_BXPQuantityOnOrder numeric(19,6),
    U_BXPQuantityReceived numeric(19,6),
    U_BXPProductionOrderOperationLineID nvarchar(254),
    U_BXPSupplier nvarchar(254),
    U_BXPProductionOrderDocEntry int,
    U_BXPProductionOrderDocNum int,
    U_BXPProductionOrderDocLine int,
    U_BXPMainProductCode nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPURCHASEQUOTATIONLINEEXTENSION] (
    Code nvarchar(254) NOT NULL,
    U_BXPPurchaseQuotationID nvarchar(254),
    U_BXPPurchaseQuotationDocEntry int,
    U_BXPPurchaseQuotationLineNum int,
    U_BXPOperationCode nvarchar(254),
    U_BXPQuantityQuoted numeric(19,6),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPPURCHASEORDERLINEMATERIALS] (
    Code nvarchar(254),
    U_BXPMaterialCode nvarchar(254)
);

CREATE TABLE [@BXPPURCHASEORDERLINEPRODUCTS] (
    Code nvarchar(254),
    U_BXPProductCode nvarchar(254)
);

CREATE TABLE [@BXPWORKCENTER] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    U_BXPShiftModel nvarchar(254),
    U_BXPIsUnlimited char(1),
    U_BXPQuantity numeric(19,6),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPEMPRESOURCE] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPTOOL] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPCONSTRAINT] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPRESOURCEFEATURE] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPWORKCENTERFEATURES] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPRESOURCECAPACITY] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPRESOURCECAPACITYSEGMENT] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    U_BXPResourceType int,
    U_BXPWorkCenterCode nvarchar(254),
    U_BXPEmployeeResCode nvarchar(254),
    U_BXPToolCode nvarchar(254),
    U_BXPConstraintCode nvarchar(254),
    U_BXPDateFrom datetime,
    U_BXPTimeFrom smallint,
    U_BXPDateTo datetime,
    U_BXPTimeTo smallint,
    U_BXPDuration numeric(19,6),
    U_BXPShiftCode nvarchar(254),
    U_BXPShift nvarchar(254),
    U_BXPShiftDay nvarchar(254),
    U_BXPIsFree char(1),
    U_BXPIsOvertime char(1),
    U_BXPIsProductive char(1),
    U_BXPIsUnlimited char(1),
    U_BXPProductiveRatio numeric(19,6),
    U_BXPAmount numeric(19,6),
    U_BXPMaxAmount numeric(19,6),
    U_BXPResourceAllocationCode nvarchar(254),
    U_BXPPrevCode nvarchar(254),
    U_BXPPrevSegmentDate datetime,
    U_BXPNextCode nvarchar(254),
    U_BXPNextSegmentDate datetime,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPRESOURCEALLOCATION] (
    Code nvarchar(254) NOT NULL,
    Name nvarchar(254),
    U_BXPAllocationType int,
    U_BXPResourceType int,
    U_BXPWorkCenterCode nvarchar(254),
    U_BXPEmployeeResCode nvarchar(254),
    U_BXPToolCode nvarchar(254),
    U_BXPConstraintCode nvarchar(254),
    U_BXPDateFrom datetime,
    U_BXPTimeFrom smallint,
    U_BXPDateTo datetime,
    U_BXPTimeTo smallint,
    U_BXPDuration numeric(19,6),
    U_BXPProductionOrderDocEntry int,
    U_BXPProductionOrderDocNum int,
    U_BXPProductionOrderDocLineID int,
    U_BXPProductionOrderOperationID nvarchar(254),
    U_BXPRequirementCode nvarchar(254),
    U_BXPPlannedQuantity numeric(19,6),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPSHIFT] (
    Code nvarchar(254) NOT NULL,
    U_BXPShift nvarchar(254),
    U_BXPDescription nvarchar(254),
    U_BXPShiftDayType nvarchar(254),
    U_BXPFromTime smallint,
    U_BXPToTime smallint,
    U_BXPIsOvertime char(1),
    U_BXPIsProductive char(1),
    U_BXPProductiveRatio numeric(19,6),
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPSHIFTPLAN] (
    Code nvarchar(254) NOT NULL,
    PRIMARY KEY (Code)
);

CREATE TABLE [@BXPSHIFTPLANDAY] (
    Code nvarchar(254),
    U_BXPShiftPlan nvarchar(254),
    U_BXPDate datetime,
    U_BXPShiftDayType nvarchar(254)
);

-- The add-on's configuration table (key/value; UpdatedAt is kept by the database on SQL Server)
CREATE TABLE Configuration (
    Code nvarchar(254) NOT NULL,
    Value nvarchar(254),
    Description nvarchar(254),
    UpdatedAt datetime,
    PRIMARY KEY (Code)
);

INSERT INTO Configuration (Code, Value, Description) VALUES ('TXLOCKDI', '', 'Lock row of the DI transactions');
