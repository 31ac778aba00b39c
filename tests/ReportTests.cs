/*
 * Checks the stock, receipt, accountability and retention reports against receipts and movements
 * inserted for workspace WS-RP. It also checks the weekly pending-visit kit report and the mail
 * set-up for WS-WK. Quantities are summed by the database, so sums come back as decimals and
 * counts as longs.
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
    public class ReportTests
    {
        [Fact]
        public void StockReportsSumReceivedAndIssued()
        {
            int product = int.Parse(Api<PmsStudyProductController>().InsertDataStudyProduct(new PmsStudyProductDTO { vWorkSpaceID = "WS-RP", vProductName = "Drug R" }));
            int first = AddReceipt("WS-RP", product, 0, 1, 10);
            AddReceipt("WS-RP", product, 0, 1, 5);
            // Both movements belong to the first receipt: 3 units dispensed and 1 kept for
            // retention.
            DataAccess.ExecuteNonQuery("INSERT INTO PmsStudyProductMovement (nReceiptNo, vMovementType, iQty) VALUES (@first, 'Dispense', 3), (@first, 'Retention', 1)", new { first });

            var filter = new GeneralReportDTO { vWorkSpaceID = "WS-RP" };
            var reports = Api<PmsGeneralReportController>();
            Assert.Equal(2, reports.PostStockReceiptReportDetail(filter).Rows.Count);
            DataRow stock = reports.PostStockReportDetail(filter).Rows[0];
            // Received 10 + 5 = 15, issued 3 + 1 = 4, left 15 - 4 = 11; the stock report
            // controller gives the same 11.
            Assert.Equal(new object[] { 15m, 4m, 11m }, new[] { stock["iReceivedQty"], stock["iIssuedQty"], stock["iStockQty"] });
            Assert.Equal(stock["iStockQty"], Api<PmsStockReportController>().PostStockReportDetail(new PmsStockReportDTO { vWorkSpaceID = "WS-RP" }).Rows[0]["iStockQty"]);
            DataRow accountability = reports.PostGetAccountabilityReport(filter).Rows[0];
            // Accountability counts only the 3 dispensed units, while its balance matches the
            // stock left after both issues, 11.
            Assert.Equal(new object[] { 3m, 11m }, new[] { accountability["iDispenseQty"], accountability["iBalanceQty"] });
            Assert.Equal(2L, reports.ProductReceiptReport(filter).Rows[0]["iReceipts"]);
            Assert.Equal(1, reports.RetentionReport(filter).Rows[0]["iQty"]);
            // The receipts are dated today, so a from-date of tomorrow leaves none.
            Assert.Empty(reports.PostStockReceiptReportDetail(new GeneralReportDTO { vWorkSpaceID = "WS-RP", dFromDate = System.DateTime.Today.AddDays(1) }).Rows);
        }

        [Fact]
        public void KitsOfTheComingWeekAndMailSetUp()
        {
            var record = Api<PmsRecordSaveController>();
            record.Save_SubjectMaster(new PMSRandomizationDTO { vWorkSpaceID = "WS-WK", vSubjectId = "S1", dScreeningDate = System.DateTime.Today });
            record.Save_DosingDetail(new System.Collections.Generic.List<IMPDispensePlanDTO> { new IMPDispensePlanDTO { vWorkSpaceID = "WS-WK", vActivityName = "Day 3", iDayNo = 3 }, new IMPDispensePlanDTO { vWorkSpaceID = "WS-WK", vActivityName = "Day 30", iDayNo = 30 } });
            var reports = Api<PmsGeneralReportController>();
            // For a subject screened today, the Day 3 visit falls within the coming week and the
            // Day 30 visit does not.
            Assert.Equal("Day 3", Rows(reports.Proc_WeeklyPendingVisitWiseKit(new KiTypeDTO { vWorkSpaceID = "WS-WK" })).Single()["vVisitName"].ToString());

            // The user is inserted directly with type MAIL so that the profile-wise lookup finds
            // it.
            int user = System.Convert.ToInt32(DataAccess.ExecuteScalar("INSERT INTO Pms_UserMst (vUserName, vUserTypeCode, vEmailId) VALUES ('mail.user', 'MAIL', 'mail.user@localhost'); SELECT LAST_INSERT_ID();"));
            Assert.Equal(user, reports.PostGetUserNameProfileWise(new GeneralEmailDTO { vUserTypeCode = "MAIL" }).Rows[0]["iUserId"]);
            // Saving a mail set-up returns the linked user's e-mail address.
            Assert.Equal("mail.user@localhost", reports.PostInsertEmailSetup(new EmailSetupDTO { vWorkSpaceID = "WS-WK", vOperation = "Product Dispatch", iUserId = user }).Rows[0]["vEmailId"]);
            Assert.Single(reports.PostGetEmailSetup(new EmailSetupDTO { vWorkSpaceID = "WS-WK" }).Rows);
            // Filtering by a different operation finds no set-up.
            Assert.Empty(reports.PostGetEmailSetup(new EmailSetupDTO { vWorkSpaceID = "WS-WK", vOperation = "Other" }).Rows);
        }
    }
}
