/*
 * Runs three end-to-end tests of dispensing, combinational products and line clearance. The
 * controllers are reached through Api<T>, and seed rows are inserted with direct SQL. The "db"
 * collection keeps these tests from running in parallel with the rest of that collection. Each
 * test works in its own workspace id, so its rows do not meet those of other tests.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using Newtonsoft.Json;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class DispenseTests
    {
        [Fact]
        public void DispensingPlanStockBarcodeAndQAApproval()
        {
            // Period 1 is registered first so that GetNoOfPeriod has a row to return.
            Api<PmsPeriodController>().InsertDataPmsPeriod(new PmsPeriodDTO { vWorkSpaceID = "WS-DS", iPeriod = 1 });
            // Seeds two dosing rows on node 5, day 1, doses 1 and 2; GetDosingDetailData then
            // expects exactly two rows.
            DataAccess.ExecuteNonQuery("INSERT INTO PmsDosingDetail (vWorkSpaceID, iPeriod, iNodeId, vActivityName, iDayNo, iDoseNo, iDoseQty) VALUES ('WS-DS', 1, 5, 'Dosing', 1, 1, 2), ('WS-DS', 1, 5, 'Dosing', 1, 2, 2)");
            int product = int.Parse(Api<PmsStudyProductController>().InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-DS", vProductName = "Drug D" }));
            // The last argument is the received quantity, 10 here; the later available figure of 8
            // relies on it.
            int receipt = AddReceipt("WS-DS", product, 0, 1, 10);
            // Gives the receipt the barcode OL-1, then dispenses 2 units to S01 at period 1, day
            // 1, dose 2. This leaves 10 - 2 = 8 available.
            DataAccess.ExecuteNonQuery("UPDATE PmsStudyProductReceipt SET vBarcode = 'OL-1' WHERE nReceiptNo = @receipt; INSERT INTO PmsStudyProductMovement (nReceiptNo, vMovementType, iQty, vSubjectNo, iPeriod, iDayNo, iDoseNo) VALUES (@receipt, 'Dispense', 2, 'S01', 1, 1, 2)", new { receipt });

            var controller = Api<PmsProductDispenseController>();
            Assert.Equal(1, controller.GetNoOfPeriod("WS-DS").Rows[0]["iPeriod"]);
            Assert.Equal("Dosing", controller.GetActivityList("WS-DS", 1).Single().vActivityName);
            Assert.Equal(2, controller.GetDosingDetailData("WS-DS", 1, 5).Rows.Count);
            // Dispense detail is matched down to the dose: dose 2 finds the movement, while dose 1
            // finds none.
            Assert.Equal("S01", controller.GetDispenseDetailData("WS-DS", 1, 1, 2).Rows[0]["vSubjectNo"]);
            Assert.Empty(controller.GetDispenseDetailData("WS-DS", 1, 1, 1).Rows.Cast<object>());

            var dto = new PmsProductDispenseDTO { vWorkSpaceID = "WS-DS", vBarcode = "OL-1", vSubjectNo = "S01" };
            // The available quantity comes back as a decimal, so 8m is compared: 10 received less
            // 2 dispensed.
            Assert.Equal(8m, controller.PostProductDetailByProjectNo(dto).Rows[0]["iAvailableQty"]);
            Assert.Equal("OL-1", controller.PostDetailForBarcodePrint(dto).Rows[0]["vBarcode"]);
            Assert.Equal("Drug D", Rows(Api<ImpOuterLabelController>().ImpOuterLabelDetail(new BusinessDTO_ELROLIA.IMPOuterLabel { vWorkSpaceID = "WS-DS" })).Single()["vProductName"]);
            Assert.Equal(receipt, controller.PmsGetInfoFromOuterBarcode(dto).Rows[0]["nReceiptNo"]);
            // iQty 2 is the single dispense movement made on this receipt.
            Assert.Equal(2, controller.PmsProductDuringDispense(dto).Rows[0]["iQty"]);

            var approval = new ProductReceiptSelectioNData { nReceiptNo = receipt, Password = "Admin@123", iModifyBy = 1 };
            // A wrong password must give "error"; the DTO in approval, with the other password,
            // must then give "Approved".
            Assert.Equal("error", controller.Insert_ProductDispenseQAApprove(new ProductReceiptSelectioNData { nReceiptNo = receipt, Password = "x", iModifyBy = 1 }));
            Assert.Equal("Approved", controller.Insert_ProductDispenseQAApprove(approval));
            // After the approval, the blinded-study authorization lists exactly one row, and its
            // cIsQAReview is "Y".
            Assert.Equal("Y", Rows(controller.DispenseAuthorizationforBlindedStudy(new DispenseAuthorizationforBlindedStudy { vWorkSpaceID = "WS-DS" })).Single()["cIsQAReview"].ToString());
        }

        [Fact]
        public void CombinationalProductsAreSavedAndAudited()
        {
            var controller = Api<PmsProductDispenseController>();
            var products = Api<PmsStudyProductController>();
            int a = int.Parse(products.InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-CB", vProductName = "A" }));
            int b = int.Parse(products.InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-CB", vProductName = "B" }));
            // Both products saved in WS-CB are offered for combination.
            Assert.Equal(2, controller.PmsGetInfoForCombinational(new PmsProductDispenseDTO { vWorkSpaceID = "WS-CB" }).Rows.Count);
            Assert.Equal("Saved", controller.InsertCombinationalInfo(new List<combinational> { new combinational { vWorkSpaceID = "WS-CB", nProductNo = a, nCombinedProductNo = b, iQty = 1 } }));
            var filter = new combinational { vWorkSpaceID = "WS-CB" };
            // The saved row's id is read back so that the next save targets that row through
            // nCombinationalNo.
            int id = (int)controller.CombinationalInfo(filter).Rows[0]["nCombinationalNo"];
            // Saving again with that id and iQty 2 edits the row, and the audit trail then holds
            // both quantities, 1 before 2.
            controller.InsertCombinationalInfo(new List<combinational> { new combinational { nCombinationalNo = id, vWorkSpaceID = "WS-CB", nProductNo = a, nCombinedProductNo = b, iQty = 2 } });
            Assert.Equal("B", controller.CombinationalInfo(filter).Rows[0]["vCombinedProductName"]);
            Assert.Equal(new[] { 1, 2 }, controller.AuditTrail(filter).Rows.Cast<System.Data.DataRow>().Select(r => (int)r["iQty"]));
        }

        [Fact]
        public void LineClearanceRowsAreSavedThenReviewedByQA()
        {
            var controller = Api<PmsLineClearanceController>();
            // Two checkpoint rows as JSON; the second has status "N" with a remark.
            string rows = JsonConvert.SerializeObject(new[] { new { vCheckPoint = "Area clean", cStatus = "Y", vRemark = "" }, new { vCheckPoint = "No old labels", cStatus = "N", vRemark = "found one" } });
            Assert.Equal("Saved", controller.InsertPmsLineClearance(new PmsLineClearanceDTO { vWorkSpaceID = "WS-LC", vData = rows }));
            // The QA data turns every "N" into "Y", so both rows read "Y" after the review.
            var qa = new PmsLineClearanceDTO { vWorkSpaceID = "WS-LC", vData = rows.Replace("\"N\"", "\"Y\""), Password = "Admin@123", iModifyBy = 1 };
            // A wrong password must give "error" and must not count as a review.
            Assert.Equal("error", controller.InsertPmsLineClearanceForQA(new PmsLineClearanceDTO { vWorkSpaceID = "WS-LC", vData = rows, Password = "no", iModifyBy = 1 }));
            Assert.Equal("Saved", controller.InsertPmsLineClearanceForQA(qa));

            var saved = controller.LineClearanceData(new PmsLineClearanceDTO { vWorkSpaceID = "WS-LC" }).Tables[0];
            Assert.Equal(new[] { "Y", "Y" }, saved.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["cIsQAReview"]));
            // Four audit rows are expected: two checkpoints, saved twice.
            Assert.Equal(4, controller.LineClearanceAuditData(new PmsLineClearanceDTO { vWorkSpaceID = "WS-LC" }).Rows.Count);
        }
    }
}
