/*
 * Exercises the SBODIBO document wrappers against a Company object. The first test fills a
 * goods-issue document through the flat Document_Lines_* properties. Each *_Add call opens a new
 * row, and later assignments land on that row. The test posts the document, takes the new key from
 * the company and reloads it with GetByKey. It then reads every value back by moving the current
 * line, batch, bin and serial row. The second test posts a refused document and checks that
 * Add(false) returns the message while Add(true) throws it.
 */
using System;
using BxPPSDALModules;
using SAPbobsCOM;
using Xunit;

namespace BxPPS.Tests
{
    /// <summary>The SBODIBO* wrappers on the DI API stand-in.</summary>
    public class DIWrapperTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so each test has its own Company, and
        /// GetNewObjectKey reads the key this instance's Add produced.
        /// </summary>
        private readonly Company myCompany = new Company();

        [Fact]
        public void DocumentIsPostedWithLinesBatchesSerialsAndBinsAndFoundByKey()
        {
            DateTime date = new DateTime(2026, 12, 1);
            using (SBODIBODocuments doc = new SBODIBOInventoryGenExit(myCompany))
            {
                doc.DocDate = date;
                doc.CardCode = "V100";
                doc.Comments = "PDC booking 7";
                doc.Series = 3;
                // Set here with the U_ prefix and read back below without it, while the line field
                // is set without it and read with it: both spellings are expected to reach the
                // same user field.
                doc.Document_SetUserFieldValue("U_BXPBxID", "B-1");

                doc.Document_Lines_ItemCode = "BATCHED";
                doc.Document_Lines_Quantity = 5;
                doc.Document_Lines_WarehouseCode = "01";
                doc.Document_Lines_BaseType = SBODIBODocuments.Document_Lines_BaseTypeEnum.oProductionOrders;
                doc.Document_Lines_TransactionType = SBODIVVBoTransactionTypeEnum.botrntReject;
                doc.Document_Lines_SetUserFieldValue("BXPPDCBookingID", 42);
                doc.Document_Lines_BatchNumbers_BatchNumber = "LOT-A";
                doc.Document_Lines_BatchNumbers_Quantity = 2m;
                doc.Document_Lines_BinLocations_BinAbsEntry = 11;
                doc.Document_Lines_BinLocations_Quantity = 2m;
                // Links the bin row to a batch row by its index: LOT-A is batch row 0, so bin 11
                // gets 0; after the batch Add, LOT-B is row 1, so bin 12 gets 1, which the reload
                // checks.
                doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine = doc.DocLineBatchIndex;
                // The Add opens a new batch row, so LOT-A's values stay on row 0 and the LOT-B
                // assignments below fill row 1.
                doc.Document_Lines_BatchNumbers_Add();
                doc.Document_Lines_BatchNumbers_BatchNumber = "LOT-B";
                doc.Document_Lines_BatchNumbers_Quantity = 3m;
                doc.Document_Lines_BinLocations_Add();
                doc.Document_Lines_BinLocations_BinAbsEntry = 12;
                doc.Document_Lines_BinLocations_Quantity = 3m;
                doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine = doc.DocLineBatchIndex;

                // Opening the second line resets the batch index to 0, as asserted, so batch
                // numbering starts over for each line.
                doc.Document_Lines_Add();
                Assert.Equal(0, doc.DocLineBatchIndex);
                doc.Document_Lines_ItemCode = "SERIAL";
                doc.Document_Lines_Quantity = 2;
                doc.Document_Lines_SerialNumbers_SystemSerialNumber = 501;
                doc.Document_Lines_SerialNumbers_InternalSerialNumber = "SN-1";
                doc.Document_Lines_SerialNumbers_Add();
                doc.Document_Lines_SerialNumbers_SystemSerialNumber = 502;
                // No Add follows the second serial, yet the reload counts two: the row being
                // filled is posted without a closing Add, as with LOT-B and bin 12 on the first
                // line.
                doc.Document_Lines_SerialNumbers_InternalSerialNumber = "SN-2";

                // Add(false) reports success as null instead of throwing.
                Assert.Null(doc.Add(false));
            }

            int docEntry = int.Parse(myCompany.GetNewObjectKey());
            using (SBODIBODocuments doc = new SBODIBOInventoryGenExit(myCompany))
            {
                Assert.True(doc.GetByKey(docEntry));
                Assert.Equal(date, doc.DocDate);
                Assert.Equal("V100", doc.CardCode);
                Assert.Equal("PDC booking 7", doc.Comments);
                Assert.Equal(3, doc.Series);
                Assert.Equal("B-1", doc.Document_GetUserFieldValue("BXPBxID"));
                // Right after GetByKey the first line is current, so these reads see the BATCHED
                // line without a SetCurrentLine call.
                Assert.Equal(2, doc.Document_Lines_Count);

                Assert.Equal("BATCHED", doc.Document_Lines_ItemCode);
                Assert.Equal(SBODIBODocuments.Document_Lines_BaseTypeEnum.oProductionOrders, doc.Document_Lines_BaseType);
                Assert.Equal(SBODIVVBoTransactionTypeEnum.botrntReject, doc.Document_Lines_TransactionType);
                Assert.Equal(42, doc.Document_Lines_GetUserFieldValue("U_BXPPDCBookingID"));
                Assert.Equal(2, doc.Document_Lines_BatchNumbers_Count);
                doc.Document_Lines_BatchNumbers_SetCurrentLine(1);
                Assert.Equal("LOT-B", doc.Document_Lines_BatchNumbers_BatchNumber);
                Assert.Equal(3m, doc.Document_Lines_BatchNumbers_Quantity);
                doc.Document_Lines_BinLocations_SetCurrentLine(1);
                Assert.Equal(12, doc.Document_Lines_BinLocations_BinAbsEntry);
                Assert.Equal(1, doc.Document_Lines_BinLocations_SerialAndBatchNumbersBaseLine);

                doc.Document_Lines_SetCurrentLine(1);
                Assert.Equal("SERIAL", doc.Document_Lines_ItemCode);
                // Set as an int, the quantity reads back as a double, hence 2.0.
                Assert.Equal(2.0, doc.Document_Lines_Quantity);
                Assert.Equal(2, doc.Document_Lines_SerialNumbers_Count);
                doc.Document_Lines_SerialNumbers_SetCurrentLine(1);
                Assert.Equal("SN-2", doc.Document_Lines_SerialNumbers_InternalSerialNumber);
                Assert.Equal(502, doc.Document_Lines_SerialNumbers_SystemSerialNumber);
            }
        }

        [Fact]
        public void DocumentThatTheDIAPIRefusesGivesItsErrorOrThrows()
        {
            using (SBODIBOInventoryGenExit doc = new SBODIBOInventoryGenExit(myCompany))
            {
                // A line with a quantity and no item code, which the Add below is expected to
                // refuse.
                doc.Document_Lines_Quantity = 1;

                string error = doc.Add(false);

                Assert.StartsWith("Can not add SBODIBOInventoryGenExit document -1: ", error);
                // The returned text is the wrapper's prefix followed by the company's last error
                // description; the next assert keeps that description non-empty so EndsWith proves
                // something.
                Assert.EndsWith(myCompany.GetLastErrorDescription(), error);
                Assert.NotEqual("", myCompany.GetLastErrorDescription());
                // With true, the same text is thrown as SBODIBOException instead of returned.
                SBODIBOException thrown = Assert.Throws<SBODIBOException>(() => doc.Add(true));
                Assert.Equal(error, thrown.Message);
            }
        }
    }
}
