/*
 * Covers study products, their batches, and the lookups and transfer queries built on them, each
 * test using its own workspace id. Products and batches are inserted and edited through
 * controllers made by Api. Receipts come from AddReceipt and movements from direct SQL, since the
 * transfer queries need stock figures. Results are read back as JSON rows or typed objects and
 * checked against quantities worked out from those inserts.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using Services_LCS.Controllers;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class StudyProductTests
    {
        [Fact]
        public void ProductIsSavedEditedVerifiedAndAuditedWithChangesMarked()
        {
            var controller = Api<PmsStudyProductController>();
            int id = int.Parse(controller.InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-SP", vProductName = "Drug A", vUnit = "Tab", iModifyBy = 1 }));
            // The edit changes the name and sets an approval date while vUnit stays the same, so
            // the audit colouring below should list only the two changed columns.
            controller.EditDataStudyProduct(new PmsStudyProductDTO { nProductNo = id, vWorkSpaceID = "WS-SP", vProductName = "Drug A 10mg", vUnit = "Tab", dApprovalDate = new System.DateTime(2026, 1, 2), iModifyBy = 2 });

            Assert.Equal("Drug A 10mg", (string)Rows(controller.GetAllStudyProductData("WS-SP")).Single()["vProductName"]);
            // The typed audit data holds one entry per save, in save order, shown by the iModifyBy
            // values 1 and 2.
            Assert.Equal(new[] { 1, 2 }, controller.GetStudyProductAuditdata(id).Select(p => p.iModifyBy));
            var colored = Rows(controller.StudyProductAuditTrailColor(new PmsStudyProductDTO { nProductNo = id }));
            // The second audit row names the changed columns joined by commas, in the order
            // vProductName then dApprovalDate.
            Assert.Equal("vProductName,dApprovalDate", (string)colored[1]["vChangedColumns"]);
            // Only the year of the stored approval date is compared.
            Assert.Equal(2026, ((System.DateTime)Rows(controller.AllApprovalDate(new PmsStudyProductDTO { vWorkSpaceID = "WS-SP" })).Single()["dApprovalDate"]).Year);

            Assert.Equal("Verified", controller.GetStudyProductVerification(id));
            Assert.Equal("Y", controller.GetStudyProductDataByProductNo(id).Single().cIsVerified);
            // A key 1000 above a fresh product is taken to have no row, which answers "Not found"
            // instead of verifying.
            Assert.Equal("Not found", controller.GetStudyProductVerification(id + 1000));
        }

        [Fact]
        public void LookupsAndWhatCanBeTransferred()
        {
            var controller = Api<PmsStudyProductController>();
            Api<PmsStudyMasterController>().save_StudyMaster(new PmsStudyMasterDTO { vWorkSpaceID = "WS-TR", vProjectNo = "P-TR" });
            Api<PmsSponserMasterController>().InsertDataSponserMaster(new PmsSponserMasterDTO { vSponsorName = "Sponsor TR" });
            Assert.Contains(controller.GetProjectNoData(), p => p.vProjectNo == "P-TR");
            Assert.Contains(Rows(controller.GetSponsorName()), r => (string)r["vSponsorName"] == "Sponsor TR");

            // Drug T gets batch B1 and a receipt of 10; Drug U, named empty here, gets a receipt
            // of 4 with batch 0.
            int product = int.Parse(controller.InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-TR", vProductName = "Drug T" }));
            int empty = int.Parse(controller.InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-TR", vProductName = "Drug U" }));
            var batches = Api<PmsProductBatchController>();
            int batch = int.Parse(batches.InsertEditPmsProductBatch(new PmsProductBatchDTO { nProductNo = product, vWorkSpaceID = "WS-TR", vBatchLotNo = "B1" }));
            int receipt = AddReceipt("WS-TR", product, batch, 1, 10);
            AddReceipt("WS-TR", empty, 0, 1, 4);
            // The Dispatch targets receipt + 1, which is Drug U's receipt only when the two
            // receipt keys are consecutive; Drug T keeps 10 − 3 = 7 and Drug U 4 − 4 = 0.
            DataAccess.ExecuteNonQuery("INSERT INTO PmsStudyProductMovement (nReceiptNo, vMovementType, iQty) VALUES (@receipt, 'Transfer', 3), (@receipt + 1, 'Dispatch', 4)", new { receipt });

            var filter = new ProductTransferDetail { vWorkSpaceID = "WS-TR" };
            // Only Drug T is expected, with 7 available, so a product with nothing left is left
            // out; the JSON number is read as long.
            Assert.Equal(7, (long)Rows(controller.StudyProductDataForTransfer(filter)).Single()["iAvailableQty"]);
            Assert.Equal("B1", (string)Rows(batches.StudyProductBatchDataForTransfer(filter)).Single()["vBatchLotNo"]);
            // Only the Transfer movement of 3 is expected in the transfer detail, not the
            // Dispatch.
            Assert.Equal(3, (int)Rows(controller.ProductTransferDetail(filter)).Single()["iQty"]);
        }

        [Fact]
        public void BatchIsSavedListedAuditedAndProjectsAreLookedUp()
        {
            var controller = Api<PmsProductBatchController>();
            int product = int.Parse(Api<PmsStudyProductController>().InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-B", vProductName = "Drug B" }));
            string batch = controller.InsertEditPmsProductBatch(new PmsProductBatchDTO { nProductNo = product, vWorkSpaceID = "WS-B", vBatchLotNo = "L1" });
            controller.InsertEditPmsProductBatch(new PmsProductBatchDTO { nStudyProductBatchNo = int.Parse(batch), nProductNo = product, vWorkSpaceID = "WS-B", vBatchLotNo = "L1-A" });
            Assert.Equal("Drug B", (string)Rows(controller.GetAllProductBatchData("WS-B")).Single()["vProductName"]);
            Assert.Equal("L1-A", (string)Rows(controller.GetSelectProductBatchData(batch)).Single()["vBatchLotNo"]);
            Assert.Equal(2, Rows(controller.GetAuditTrailData(batch)).Count);
            Assert.Equal("Drug B", (string)Rows(controller.GetProductNameProductBatch("WS-B")).Single()["vProductName"]);

            Api<PmsStudyMasterController>().save_StudyMaster(new PmsStudyMasterDTO { vWorkSpaceID = "WS-B", vProjectNo = "PB-100", vStudyCode = "SB", vProjectTypeCode = "P" });
            Api<PmsStudyMasterController>().save_StudyMaster(new PmsStudyMasterDTO { vWorkSpaceID = "WS-B2", vProjectNo = "PB-200", vProjectTypeCode = "P" });
            // Scope gives user 61 the WS-B workspace only, so of the two PB projects the lookup
            // below should return only PB-100.
            Api<PmsScopeMasterController>().InsertDataUserMaster(new PmsScopeMasterDTO { iUserId = 61, vWorkSpaceID = "WS-B" });
            Assert.Equal("WS-B", (string)Rows(controller.GetProjectNo("61", "PB", "P")).Single()["vWorkSpaceID"]);
            // With type code "S" instead of "P", no project matches.
            Assert.Empty(Rows(controller.GetProjectNo_New("61", "PB", "S")));
            Api<PmsSiteMasterController>().save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Site B", vWorkSpaceID = "WS-B" });
            // The study code SB from the first study links to the site saved under WS-B.
            Assert.Equal("Site B", (string)Rows(controller.GetProtocolAndSiteByView("SB")).Single()["vSiteName"]);
        }
    }
}
