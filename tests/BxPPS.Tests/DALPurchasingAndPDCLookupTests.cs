/*
 * Tests the DAL module's purchasing reads (purchase orders, quotations, requests, their lines and
 * PPS line extensions), the creation of text lines and the assembly of outsourcing delivery notes.
 * It also tests the PDC lookups: booked product quantities, terminal and extended configurations,
 * reason codes, and employees found by badge or PIN. The fixture seeds one company database,
 * shared by both tests in this class. The first test only reads, apart from text lines written in
 * a transaction that is never committed. The second test ends by committing a configuration row
 * and a second default configuration row to the shared database, which changes how two of its
 * lookups behave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BxDALforADONET;
using BxPPS_DAL;
using BxPPSDALModules;
using BxPPSDataSets;
using BxPPSLocalization;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>Purchase documents, outsourcing delivery notes and the PDC lookups, on a company database.</summary>
    public class DALPurchasingAndPDCLookupTests : IClassFixture<DALPurchasingAndPDCLookupTests.PurchasingDatabase>
    {
        private readonly CompanyDatabase myDb;
        private readonly BxPPSDALModule myDal;

        public DALPurchasingAndPDCLookupTests(PurchasingDatabase db)
        {
            myDb = db;
            myDal = BxPPS_DALModulesManager.Get(db.Params).GetDALModule();
        }

        public class PurchasingDatabase : CompanyDatabase
        {
            public PurchasingDatabase()
            {
                Execute("INSERT INTO OITM (ItemCode, ItemName, InvntryUom) VALUES ('OP10', 'Milling', 'h'), ('OP20', 'Painting', 'h'), ('M1', 'Steel', 'kg'), ('P1', 'Pump', 'pc');"
                    + "INSERT INTO OSLP (SlpCode, SlpName) VALUES (1, 'Sam');"
                    + "INSERT INTO OCRD (CardCode, CardName, ShipToDef) VALUES ('S1', 'Supplier 1', 'Main');"
                    + "INSERT INTO CRD1 (CardCode, Address, City, Country) VALUES ('S1', 'Main', 'Linz', 'AT');"
                    + "INSERT INTO OCRY (Code, Name) VALUES ('AT', 'Austria');"
                    + "INSERT INTO OPOR (DocEntry, DocNum, DocDate, DocDueDate, CardCode, CardName, Comments, SlpCode, CANCELED, DocStatus, U_BXPBxID)"
                    + " VALUES (7, 70, '2024-03-01 00:00:00', '2024-03-10 00:00:00', 'S1', 'Supplier 1', 'Rush', 1, 'N', 'O', 'PO7');"
                    + "INSERT INTO POR1 (DocEntry, LineNum, ItemCode, Quantity) VALUES (7, 0, 'OP10', 5), (7, 1, 'OP20', 3);"
                    + "INSERT INTO OPQT (ReqDate, CardName, CANCELED, DocStatus, U_BXPBxID) VALUES ('2024-03-20 00:00:00', 'Supplier 1', 'Y', 'C', 'PQ8');"
                    + "INSERT INTO PQT1 (DocEntry, LineNum, ItemCode, Quantity) VALUES (8, 0, 'OP10', 4), (8, 1, 'OP10', 6);"
                    + "INSERT INTO OPRQ (DocEntry) VALUES (9);"
                    + "INSERT INTO [@BXPPURCHASEORDERLINEEXTENSION] (Code, U_BXPPurchaseOrderID, U_BXPPurchaseOrderDocEntry, U_BXPPurchaseOrderLineNum, U_BXPOperationCode)"
                    + " VALUES ('E1', 'PO7', 7, 0, 'OP10'), ('E2', 'PO7', 7, 4, 'OP20'), ('E3', 'PO7', 7, 0, 'OP99');"
                    + "INSERT INTO [@BXPPURCHASEQUOTATIONLINEEXTENSION] (Code, U_BXPPurchaseQuotationID, U_BXPPurchaseQuotationDocEntry, U_BXPPurchaseQuotationLineNum, U_BXPOperationCode)"
                    + " VALUES ('Q1', 'PQ8', 8, 1, 'OP10');"
                    + "INSERT INTO [@BXPPURCHASEORDERLINEMATERIALS] (U_BXPMaterialCode) VALUES ('M1');"
                    + "INSERT INTO [@BXPPURCHASEORDERLINEPRODUCTS] (U_BXPProductCode) VALUES ('P1');"
                    + "INSERT INTO OWTR (DocEntry, DocNum, DocDate, SlpCode, JrnlMemo) VALUES (30, 300, '2024-03-02 00:00:00', 1, 'To supplier');"
                    + "INSERT INTO WTR1 (DocEntry, LineNum, ItemCode, Quantity) VALUES (30, 0, 'M1', 2), (30, 1, 'P1', 1);"
                    + "INSERT INTO OIGE (DocEntry, DocNum, DocDate, SlpCode) VALUES (31, 310, '2024-03-03 00:00:00', 1);"
                    + "INSERT INTO IGE1 (DocEntry, LineNum, ItemCode, Quantity) VALUES (31, 0, 'M1', 4);"
                    + "ALTER TABLE OHEM ADD U_Pin nvarchar(20);"
                    + "INSERT INTO OHEM (empID, firstName, lastName, U_Pin) VALUES (7, 'Anna', 'Kovacs', '4711');"
                    + "INSERT INTO HEM6 (empID, roleID) VALUES (7, 1);"
                    + "INSERT INTO OHTY (typeID, name) VALUES (1, 'Operator');"
                    + "INSERT INTO OBIN (AbsEntry, BinCode) VALUES (1, 'BIN-1'), (2, 'BIN-2'), (3, 'BIN-3'), (4, 'BIN-4');"
                    + "INSERT INTO [@BXPPDCEXTENDEDCONFIGURATION] (U_BXPEmployeeID, U_BXPWorkCenter, U_BXPIsDefault, U_BXPBinLocation)"
                    + " VALUES (7, 'WC1', 'N', 1), (7, NULL, 'N', 2), (NULL, 'WC1', 'N', 3), (NULL, NULL, 'Y', 4);"
                    + "INSERT INTO [@BXPPDCTERMINALCONFIGURATION] (U_BXPTerminalID) VALUES ('T1'), ('T2'), ('T2');"
                    + "INSERT INTO [@BXPREASONCODES] (Code, Name) VALUES ('R1', 'Broken');"
                    + "INSERT INTO [@BXPPDCBOOKING] (Code, U_BXPProductionOrderDocEntry) VALUES ('B1', 100), ('B2', 200);"
                    + "INSERT INTO [@BXPPDCPRODUCTQUANTITIES] (U_BXPBookingCode, U_BXPProductCode) VALUES ('B1', 'P1'), ('B2', 'M1');"
                    + "INSERT INTO [@BXPPDCSERIALBATCH] (U_BXPItemCode) VALUES ('M1');"
                    + "INSERT INTO [@BXPPDCBINLOCATION] (U_BXPItemCode, U_BXPBinLocation) VALUES ('M1', 3);"
                    + "INSERT INTO [@BXPPDCOPERATIONPARAMETERS] (Code) VALUES ('OPP1');");
            }
        }

        [Fact]
        public void PurchaseDocumentsLineExtensionsTextLinesAndDeliveryNotes()
        {
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // A filter that matches no purchase order gives null rather than an exception.
                Assert.Equal("Rush", myDal.PurchaseOrderQuery(tx, "DocNum = 70", null).CommentsSBO);
                Assert.Null(myDal.PurchaseOrderQuery(tx, "DocNum = 71", null));
                // CANCELED 'Y' in OPQT reads as CancelledSBO true.
                Assert.True(myDal.PurchaseQuotationQuery(tx, "U_BXPBxID = 'PQ8'", null).CancelledSBO);
                Assert.NotNull(myDal.PurchaseRequestQuery(tx, "DocEntry = 9", null));
                Assert.Equal(3m, myDal.PurchaseOrderLineQuery(tx, "DocEntry = 7 AND LineNum = 1", null).QuantitySBO);
                Assert.Equal(6m, myDal.PurchaseQuotationLineQuery(tx, "DocEntry = 8 AND LineNum = 1", null).QuantitySBO);
                // DocEntry 8 has two quotation lines, so the single-line query throws.
                Assert.Throws<Exception>(() => myDal.PurchaseQuotationLineQuery(tx, "DocEntry = 8", null));

                // E3 is filtered out here because resolving it throws, as checked a few lines
                // below.
                BxPPSDataSet.PurchaseOrderLineExtensionDataTable orderLines = myDal.PurchaseOrderLineExtensionsQuery(tx, "Code <> 'E3'", "Code");
                Assert.Equal("Supplier 1", orderLines[0].SupplierNameTrans);
                Assert.Equal(new DateTime(2024, 3, 10), orderLines[0].PurchaseOrderDueDateTrans);
                Assert.Equal("O", orderLines[0].PurchaseOrderStatusTrans);
                Assert.Equal(3m, orderLines[1].QuantityOnOrder);
                Assert.Equal(1, myDal.PurchaseOrderLineExtensionQuery(tx, "Code = 'E2'", null).PurchaseOrderLineNum);
                Assert.Equal(L.NoPurchaseOrderLineFoundForDocEntryLineNumberOperationCodeFormat(7, 0, "OP99"),
                    Assert.Throws<Exception>(() => myDal.PurchaseOrderLineExtensionsQuery(tx, "Code = 'E3'", null)).Message);
                // The quotation is closed (DocStatus C), and that status is copied onto its line
                // extension.
                Assert.Equal("C", Assert.Single(myDal.PurchaseQuotationLineExtensionsQuery(tx, null, null)).PurchaseQuotationStatusTrans);
                Assert.Equal(new DateTime(2024, 3, 20), myDal.PurchaseQuotationLineExtensionQuery(tx, "Code = 'Q1'", null).PurchaseQuotationRequiredDateTrans);

                BxPPSDataSet.PurchaseOrders_TextLinesDataTable orderText = new BxPPSDataSet.PurchaseOrders_TextLinesDataTable();
                // Values are given positionally in the typed table's column order and are read
                // back by DocEntry below.
                orderText.Rows.Add(7, 0, 1, 0, "T", "Order text", 0, "22");
                myDal.PurchaseOrderTextLinesCreate(tx, orderText);
                BxPPSDataSet.PurchaseQuotations_TextLinesDataTable quotationText = new BxPPSDataSet.PurchaseQuotations_TextLinesDataTable();
                quotationText.Rows.Add(8, 0, 1, 0, "T", "Quotation text", 0, "540000006");
                myDal.PurchaseQuotationTextLinesCreate(tx, quotationText);
                Assert.Equal("Order text", tx.QueryDataTable<BxPPSDataSet.PurchaseOrders_TextLinesDataTable>("DocEntry = 7", null)[0]["LineText"]);
                Assert.Equal("Quotation text", tx.QueryDataTable<BxPPSDataSet.PurchaseQuotations_TextLinesDataTable>("DocEntry = 8", null)[0]["LineText"]);

                // Material and product names are filled in from OITM (M1 gives Steel, P1 gives
                // Pump).
                Assert.Equal("Steel", Assert.Single(myDal.PurchaseOrderLineMaterialsQuery(tx, null, null)).MaterialNameTrans);
                Assert.Equal("Pump", Assert.Single(myDal.PurchaseOrderLineProductsQuery(tx, null, null)).ProductNameTrans);

                BxPPSDataSet.OutsourcingDeliveryNoteHeaderDataTable header;
                BxPPSDataSet.OutsourcingDeliveryNoteLineDataTable lines;
                // Each pair is a DocEntry and a flag. Entry 30 with true is read from OWTR; the
                // purchase order number 0 leaves the header to come from that transfer.
                myDal.OutsourcingMaterialTransactionsQueryForDeliveryNote(tx, new List<KeyValuePair<int, bool>> { new KeyValuePair<int, bool>(30, true) }, "S1", 0, out header, out lines);
                BxPPSDataSet.OutsourcingDeliveryNoteHeaderRow head = Assert.Single(header);
                Assert.False(head.HasMultipleDocumentsTrans);
                Assert.Equal(300, head.DocNumberTrans);
                Assert.Equal("To supplier", head.RemarksTrans);
                Assert.Equal("Sam", head.SalesEmployeeTrans);
                Assert.Equal("Supplier 1", head.CardNameTrans);
                // The ship-to city comes from the CRD1 address named by the supplier's ShipToDef
                // (Main), and the country name from OCRY (AT gives Austria).
                Assert.Equal("Linz", head.ShipToCityTrans);
                Assert.Equal("Austria", head.ShipToCountryTrans);
                // Line numbers are 1-based (WTR1 LineNum 0 gives 1), and the unit of measure is
                // the item's inventory unit from OITM.
                Assert.Equal(new[] { "1:kg:0", "2:pc:0" }, lines.Select(l => l.LineNumberTrans + ":" + l.UoMTrans + ":" + l.HeaderCodeTrans));

                // Entry 31 with false is read from OIGE. Passing purchase order number 70 makes
                // the header show that order's number, comments and posting date.
                myDal.OutsourcingMaterialTransactionsQueryForDeliveryNote(tx, new List<KeyValuePair<int, bool>> { new KeyValuePair<int, bool>(30, true), new KeyValuePair<int, bool>(31, false) },
                    "S1", 70, out header, out lines);
                head = Assert.Single(header);
                Assert.True(head.HasMultipleDocumentsTrans);
                Assert.Equal(70, head.DocNumberTrans);
                Assert.Equal("Rush", head.RemarksTrans);
                Assert.Equal(new DateTime(2024, 3, 1), head.PostingDateTrans);
                // The lines of both documents are combined into one list: two from transfer 300,
                // then one from document 310.
                Assert.Equal(new[] { 300, 300, 310 }, lines.Select(l => l.DocNumberTrans));
                // DocEntry 99 with true has no OWTR row, so the query throws with this message.
                Assert.Equal("No Inventory Transfer found for DocEntry = 99", Assert.Throws<Exception>(() => myDal.OutsourcingMaterialTransactionsQueryForDeliveryNote(tx,
                    new List<KeyValuePair<int, bool>> { new KeyValuePair<int, bool>(99, true) }, "S1", 0, out header, out lines)).Message);
            }
        }

        [Fact]
        public void PDCLookupsOfQuantitiesTerminalsConfigurationsAndEmployees()
        {
            // Filled by each PIN lookup below, in both transactions, and checked after each call.
            string employeeId;
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // DocEntry 100 maps to booking B1 and then to B1's product quantity row P1, whose
                // name comes from OITM. Booking B2 is not returned.
                Assert.Equal("Pump", Assert.Single(myDal.PDCProductQuantitiesQueryForProdOrderDocEntry(tx, 100)).ProductNameTrans);
                Assert.Equal("M1", Assert.Single(myDal.PDCSerialBatchesQuery(tx, null, null)).ItemCode);
                Assert.Equal(3, Assert.Single(myDal.PDCBinLocationsQuery(tx, "U_BXPItemCode = 'M1'", null)).BinLocation);
                Assert.Single(myDal.PDCOperationParametersQuery(tx, null, null));
                Assert.Equal("Broken", Assert.Single(myDal.PDCProblemCodesQuery(tx, null, null)).Name);
                Assert.Equal("Broken", myDal.ReasonGetNameFromCode(tx, "R1"));
                // An unknown reason code gives null rather than throwing.
                Assert.Null(myDal.ReasonGetNameFromCode(tx, "R9"));

                Assert.NotNull(myDal.PDCTerminalConfigurationGetByTerminalID(tx, "T1"));
                Assert.Null(myDal.PDCTerminalConfigurationGetByTerminalID(tx, "T9"));
                Assert.Equal(L.MoreThanOnePDCTerminalConfigurationFoundForFormat("T2"),
                    Assert.Throws<Exception>(() => myDal.PDCTerminalConfigurationGetByTerminalID(tx, "T2")).Message);

                // Matching falls back step by step, and the bin code comes from OBIN. Employee 7
                // with WC1 hits the exact row (BIN-1). Employee 7 with WC2 falls back to the
                // employee-only row (BIN-2). Employee 8 with WC1 falls back to the
                // work-center-only row (BIN-3). Employee 8 with no work center gets the default
                // row (BIN-4).
                Assert.Equal("BIN-1", myDal.PDCExternalConfigurationGetByEmployeeIDWorkCenter(tx, 7, "WC1").BinLocationNameTrans);
                Assert.Equal("BIN-2", myDal.PDCExternalConfigurationGetByEmployeeIDWorkCenter(tx, 7, "WC2").BinLocationNameTrans);
                Assert.Equal("BIN-3", myDal.PDCExternalConfigurationGetByEmployeeIDWorkCenter(tx, 8, "WC1").BinLocationNameTrans);
                Assert.Equal("BIN-4", myDal.PDCExternalConfigurationGetByEmployeeIDWorkCenter(tx, 8, null).BinLocationNameTrans);

                // The NULL middle name reads as an empty string. Roles come from HEM6's roleID
                // looked up in OHTY.
                BxPPSDataSet.EmployeesRow employee = myDal.EmployeeGetByBadgeID(tx, 7);
                Assert.Equal("Anna", employee.FirstNameSBO);
                Assert.Equal("", employee.MiddleNameSBO);
                Assert.Equal(new[] { "Operator" }, employee.Roles);
                Assert.Null(myDal.EmployeeGetByBadgeID(tx, 9));
                // Before the configuration row below exists, the PIN is matched against the
                // employee ID: 7 finds Anna and leaves the out value null, and A7 finds nothing.
                Assert.Equal(7, myDal.EmployeeGetByPinCode(tx, "7", out employeeId).EmployeeIDSBO);
                Assert.Null(employeeId);
                Assert.Null(myDal.EmployeeGetByPinCode(tx, "A7", out employeeId));
            }

            // Committed straight to the shared database. The Configuration row names U_Pin for
            // code ECCFL, and the second default row makes two defaults.
            myDb.Execute("INSERT INTO Configuration (Code, Value) VALUES ('ECCFL', 'U_Pin');"
                + "INSERT INTO [@BXPPDCEXTENDEDCONFIGURATION] (U_BXPIsDefault, U_BXPBinLocation) VALUES ('Y', 0);");
            using (BxADONETTransaction tx = new BxADONETTransaction(myDb.Params))
            {
                // Now the PIN is matched against U_Pin. 4711 finds employee 7 and is returned
                // through the out value, while 7 no longer matches.
                Assert.Equal(7, myDal.EmployeeGetByPinCode(tx, "4711", out employeeId).EmployeeIDSBO);
                Assert.Equal("4711", employeeId);
                Assert.Null(myDal.EmployeeGetByPinCode(tx, "7", out employeeId));
                // Two default rows now match employee 8 with no work center, so the lookup throws;
                // the message is formatted with two empty strings.
                Assert.Equal(L.MoreThanOnePDCExtendedConfigurationFoundForFormat("", ""),
                    Assert.Throws<Exception>(() => myDal.PDCExternalConfigurationGetByEmployeeIDWorkCenter(tx, 8, null)).Message);
            }
        }
    }
}
