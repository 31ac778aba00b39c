/*
 * Tests the inter-storage transfer, quality check, QA return review and dispatch queries on
 * receipts whose movements are inserted directly through Move.
 * TransferSeesTheStockThatIsLeftAndItsMovements builds one chain that every later check reads. It
 * sets up two locations sharing a storage type name, a product and batch, and a receipt of 20 at
 * the first location. A transfer of 5 and a QC movement of 2 follow.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using Services_LCS.Controllers;
using System.Data;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class StockMovementTests
    {
        /// <summary>
        /// Inserts one movement row dated now, with source location 1 whatever the receipt's
        /// location. Every call here uses the default document DOC-1.
        /// </summary>
        static int Move(int receipt, string type, int qty, string document = "DOC-1")
        {
            return DataAccess.ExecuteNonQuery("INSERT INTO PmsStudyProductMovement (nReceiptNo, vMovementType, nFromLocationNo, iQty, vRefDocumentNo, dMovementDate) VALUES (@receipt, @type, 1, @qty, @document, NOW())", new { receipt, type, qty, document });
        }

        [Fact]
        public void TransferSeesTheStockThatIsLeftAndItsMovements()
        {
            var locations = Api<PmsStorageLocationController>();
            int from = int.Parse(locations.InsertEditPmsStorageLocation(new PmsStorageLocationDTO { vStorageLocationName = "From", vLocationCode = "FR", cActiveFlag = "Y" }));
            int to = int.Parse(locations.InsertEditPmsStorageLocation(new PmsStorageLocationDTO { vStorageLocationName = "To", vLocationCode = "TO", cActiveFlag = "Y" }));
            var types = Api<PmsStorageTypeController>();
            types.InsertEditStorageType(new PmsStorageTypeDTO { vStorageTypeName = "Deep freezer", nStorageLocationNo = from });
            types.InsertEditStorageType(new PmsStorageTypeDTO { vStorageTypeName = "Deep freezer", nStorageLocationNo = to });
            // Exactly one storage type is expected at the source location, and its id drives the
            // destination lookup.
            string typeId = Rows(types.GetStoragetype(from.ToString())).Single()["nStorageTypeId"].ToString();
            var controller = Api<PmsProductInterStorageTransferController>();
            // Destinations with that storage type leave out the source location FR, so only the
            // second location is offered.
            Assert.Equal(new[] { to }, Rows(controller.GetToStorageLocationName(typeId, "FR")).Select(r => (int)r["nStorageLocationNo"]));

            int product = int.Parse(Api<PmsStudyProductController>().InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-MV", vProductName = "Drug M" }));
            int batch = int.Parse(Api<PmsProductBatchController>().InsertEditPmsProductBatch(new PmsProductBatchDTO { nProductNo = product, vWorkSpaceID = "WS-MV", vBatchLotNo = "M1" }));
            int receipt = AddReceipt("WS-MV", product, batch, from, 20);
            Move(receipt, "Transfer", 5);
            Move(receipt, "QC", 2);

            Assert.Equal("Drug M", (string)Rows(controller.GetProductName("WS-MV")).Single()["vProductName"]);
            Assert.Equal("M1", (string)Rows(controller.GetBatchLotNo(product.ToString(), "WS-MV")).Single()["vBatchLotNo"]);
            Assert.Equal(2, Rows(controller.GetToolTipData(receipt.ToString())).Count);
            // Available stock is 20 - 5 - 2 = 13, returned as a 64-bit value.
            Assert.Equal(13, (long)Rows(controller.ProductInterStorageTransferData(new ProjectDetailDTO { vWorkSpaceID = "WS-MV", nStorageLocationNo = from })).Single()["iAvailableQty"]);
            // Both movements carry DOC-1, yet the print returns only the 5-unit transfer row.
            Assert.Equal(5, (int)Rows(controller.ProductInterStorageTransferPrint(new PrintDTO { vWorkSpaceID = "WS-MV", vRefDocumentNo = "DOC-1" })).Single()["iQty"]);
            var ofReceipt = new PmsStudyProductReceiptDTO { nReceiptNo = receipt };
            Assert.Equal("13", controller.CheckAvailableStock(ofReceipt));
            Assert.Equal("Box", controller.UnitDetail(ofReceipt));

            var quality = Api<PmsQualityCheckMovementController>();
            // The quality movement data shows only the QC movement of 2, and another product
            // number finds nothing.
            Assert.Equal(2, (int)Rows(quality.QualityMovementData(new ProjectDetailDTO { vWorkSpaceID = "WS-MV" })).Single()["iQty"]);
            Assert.Empty(Rows(quality.QualityMovementData(new ProjectDetailDTO { vWorkSpaceID = "WS-MV", nProductNo = product + 1 })));

            var returns = Api<PmsProductReturnController>();
            var review = new ProductReceiptSelectioNData { nReceiptNo = receipt, Password = "Admin@123", iModifyBy = 1 };
            // A wrong password answers error, and the review flag stays at N.
            Assert.Equal("error", returns.InsertPmsProductReturnDtlQA(new ProductReceiptSelectioNData { nReceiptNo = receipt, Password = "wrong", iModifyBy = 1 }));
            Assert.Equal("N", controller.CheckIsQAReviewDone(ofReceipt));
            // Approval sets the review flag to Y. A later rejection of the same receipt turns it
            // to R, read here through the quality controller.
            Assert.Equal("Approved", returns.InsertPmsProductReturnDtlQA(review));
            Assert.Equal("Y", controller.CheckIsQAReviewDone(ofReceipt));
            Assert.Equal("Rejected", returns.InsertPmsProductReturnDtlQARejected(review));
            Assert.Equal("R", quality.CheckIsQAReviewDone(ofReceipt));
        }

        [Fact]
        public void DispatchesAreSelectedByProjectAndDate()
        {
            var controller = Api<PmsProductDispatchController>();
            Assert.Contains(Rows(controller.GetDocTypeCode()), r => (string)r["vDocTypeCode"] == "DC");
            Move(AddReceipt("WS-DSP", 0, 0, 1, 9), "Dispatch", 4);
            var today = System.DateTime.Today;
            // The dispatch of 4 made today falls inside a today-to-today range, and a from-date of
            // tomorrow excludes it.
            Assert.Equal(4, (int)Rows(controller.ProductDispatchData(new ProjectDispatchDTO { vWorkSpaceID = "WS-DSP", dFromDate = today, dToDate = today })).Single()["iQty"]);
            Assert.Empty(Rows(controller.ProductDispatchData(new ProjectDispatchDTO { vWorkSpaceID = "WS-DSP", dFromDate = today.AddDays(1) })));

            Api<PmsSiteMasterController>().save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Site D", vWorkSpaceID = "WS-DSP" });
            var sendTo = (DataSet)Value(controller.ProjectNoAndSendTo(new ProjectDispatchDTO { vWorkSpaceID = "WS-DSP" }));
            // The second table of the answer lists the workspace's sites.
            Assert.Equal("Site D", sendTo.Tables[1].Rows[0]["vSiteName"]);
        }
    }
}
