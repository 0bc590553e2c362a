-- A sample company with the add-on (BXDBV), a production order 100 of P1 with the operation OPR1 and the material M1,
-- and booking 1: 5 good and 1 rejected P1, 10 M1 of batch LOT-7. Run it once on a fresh company database.
INSERT INTO OADM (ContInvnt, DfltWhs) VALUES ('Y', '01');
INSERT INTO Configuration (Code, Value) VALUES ('BXDBV', '1');
INSERT INTO Configuration (Code, Value) VALUES ('BXPDCPIT', '2');
INSERT INTO OHEM (empID, firstName, lastName) VALUES (7, 'Anna', 'Kovacs');
INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('OP10', 'Milling', 'h');
INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('P1', 'Pump', 'pc');
INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('M1', 'Steel', 'kg');
INSERT INTO [@BXPWORKCENTER] (Code, Name) VALUES ('WC1', 'Mill 1');
INSERT INTO OWOR (DocEntry, DocNum, ItemCode, Status, Warehouse) VALUES (100, 5000, 'P1', 'R', '01');
INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, U_BXPBxID, U_BXPRowType) VALUES (100, 0, 0, 4, 'OP10', 'OPR1', 3);
INSERT INTO WOR1 (DocEntry, LineNum, VisOrder, ItemType, ItemCode, U_BXPBxID, IssueType, wareHouse, BaseQty) VALUES (100, 1, 1, 4, 'M1', 'BX-M1', 'M', '02', 2);
INSERT INTO [@BXPPRODUCTIONORDEROPERATION] (Code, U_BXPProductionOrderDocEntry, U_BXPProductionOrderDocNum) VALUES ('OPR1', 100, 5000);
INSERT INTO [@BXPPDCBOOKING] (Code, U_BXPProductionOrderDocEntry, U_BXPProductionOrderOperationID, U_BXPOperationCode, U_BXPWorkCenter, U_BXPEmployeeID, U_BXPBinLocation, U_BXPPostingDate, U_BXPPostingTime, U_BXPIsUndone, U_BXPInventoryProcessState) VALUES ('1', 100, 'OPR1', 'OP10', 'WC1', 7, 0, '2026-12-01 00:00:00', 930, 'N', 0);
INSERT INTO [@BXPPDCPRODUCTQUANTITIES] (Code, U_BXPBookingCode, U_BXPProductCode, U_BXPQuantity, U_BXPRejectedQuantity, U_BXPBinLocation) VALUES ('Q1', '1', 'P1', 5, 1, 0);
INSERT INTO [@BXPPDCMATERIALQUANTITIES] (Code, U_BXPBookingCode, U_BXPProductionOrderMaterialLineID, U_BXPMaterialCode, U_BXPQuantity, U_BXPBinLocation) VALUES ('Q2', '1', 'BX-M1', 'M1', 10, 0);
INSERT INTO [@BXPPDCSERIALBATCH] (Code, U_BXPBookingCode, U_BXPItemCode, U_BXPSerialBatchNo, U_BXPIsSerialNumber, U_BXPQuantity, U_BXPBinLocation) VALUES ('Q3', '1', 'M1', 'LOT-7', 'N', 10, 0);
