/*
 * Tests the general lookups and helpers: audit trail reads, reason and transport lists, project
 * search by user scope, and the generic filtered read. They also cover stock quantities split by
 * movement type, same-user checks and e-mail sending. Each test seeds its own workspace ids and
 * runs in the shared "db" collection.
 */
using BusinessDTO_ELROLIA;
using BusinessOperation_LCS;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class GeneralTests
    {
        [Fact]
        public void AuditTrailLookupsAndGenericRead()
        {
            var controller = Api<PmsGeneralController>();
            // The reason is saved with storage location 55, and the returned id serves as the
            // record number for the audit lookup.
            string reason = Api<PmsReasonController>().PostAddUpdateReasonData(new BusinessDTO_LCS.PmsReasonMstDTO { vReasonDesc = "Expired", nStorageLocationNo = 55 });
            Assert.Equal("Expired", controller.AuditTrail(new AuditTrailDTO { vTableName = "PmsReasonMst", vRecordNo = reason }).Rows[0]["vReasonDesc"]);
            Assert.Single(Rows(controller.ReasonLocationWise(new PmsReasonMstDTO { nStorageLocationNo = 55 })));
            // Expects exactly three transport modes to be present in the database.
            Assert.Equal(3, Rows(controller.GetAllTransportMode()).Count);
            Assert.Equal("dd-MMM-yyyy", (string)Rows(controller.GetDateTimeFormat(1))[0]["vDateFormat"]);

            // Two studies share the study code GN, and WS-GN2 names WS-GN as its parent.
            Api<PmsStudyMasterController>().save_StudyMaster(new BusinessDTO_LCS.PmsStudyMasterDTO { vWorkSpaceID = "WS-GN", vProjectNo = "GN-1", vStudyCode = "GN" });
            Api<PmsStudyMasterController>().save_StudyMaster(new BusinessDTO_LCS.PmsStudyMasterDTO { vWorkSpaceID = "WS-GN2", vProjectNo = "GN-2", vStudyCode = "GN", vParentWorkSpaceID = "WS-GN" });
            foreach (var ws in new[] { "WS-GN", "WS-GN2" })
                Api<PmsScopeMasterController>().InsertDataUserMaster(new BusinessDTO_LCS.PmsScopeMasterDTO { iUserId = 71, vWorkSpaceID = ws });
            // User 71 has scope on both studies: GetScopeWiseProject finds two, and
            // GetScopeWiseProjectForStudy finds one.
            Assert.Equal(2, Rows(controller.GetScopeWiseProject("71", "GN")).Count);
            Assert.Single(Rows(controller.GetScopeWiseProjectForStudy("71", "GN")));

            Assert.Equal("WS-GN2", controller.Insert_SetProjectMst(new SetProjectDTO { iUserId = 71, vWorkSpaceID = "WS-GN2" }).Rows[0]["vWorkSpaceID"]);
            // Generic read of View_StudyMst. Taken together, the two filters pick out GN-2, and
            // only the column named in columnName_1 comes back.
            var read = new ExecuteDataTable { Table_Name_1 = "View_StudyMst", columnName_1 = "vProjectNo", Filter_1 = new Dictionary<string, string> { ["vStudyCode"] = "GN", ["vWorkSpaceID"] = "WS-GN2" } };
            Assert.Equal("GN-2", controller.ExecuteDataSet(read).Tables[0].Rows[0]["vProjectNo"]);
            Assert.Single(controller.ExecuteDataSet(read).Tables[0].Columns);
        }

        [Fact]
        public void QuantitiesComeFromTheSelectedStock()
        {
            // A receipt of 12 units; its storage location 3 is read back later through
            // QuantityAllocation.
            int receipt = AddReceipt("WS-QT", 8, 0, 3, 12);
            // Movements out: 2 transferred by user 71, 1 archived and 4 dispatched.
            DataAccess.ExecuteNonQuery("INSERT INTO PmsStudyProductMovement (nReceiptNo, vMovementType, iQty, iModifyBy) VALUES (@receipt, 'Transfer', 2, 71), (@receipt, 'Archive', 1, 0), (@receipt, 'Dispatch', 4, 0)", new { receipt });
            var controller = Api<PmsGeneralController>();
            var stock = new PmsStudyProductReceiptDTO { vWorkSpaceID = "WS-QT", nProductNo = 8 };
            // Available is 12 - 2 - 1 - 4 = 5, while the transfer and archive totals are 2 and 1.
            // All three come back as text.
            Assert.Equal(new[] { "5", "2", "1" }, new[] { controller.QtyDetail(stock), controller.QtyDetailForProductTransfer(stock), controller.ArchiveQuantity(stock) });
            Assert.Equal(4, controller.DispatchDetails(stock).Rows[0]["iQty"]);
            Assert.Equal(3, Rows(controller.QuantityAllocation(stock))[0]["nStorageLocationNo"].ToObject<int>());
            // Product 9 has no stock, and the result is "0" rather than an empty value.
            Assert.Equal("0", controller.QtyDetail(new PmsStudyProductReceiptDTO { vWorkSpaceID = "WS-QT", nProductNo = 9 }));
            // Only product 8 has a receipt in WS-QT, so only it yields a reference-document row.
            Assert.Equal(new[] { 1, 0 }, new[] { 8, 9 }.Select(p => controller.RefDocumentNo(new ProjectDetailDTO { vWorkSpaceID = "WS-QT", nProductNo = p }).Rows.Count));
            // An unknown vRefDocumentNo gives a transfer quantity of "0".
            Assert.Equal("0", controller.QtyDetailForProductTransfer(new PmsStudyProductReceiptDTO { vWorkSpaceID = "WS-QT", vRefDocumentNo = "DOC-X" }));
            int transfer = (int)Rows(controller.Proc_GetTransferQtyForReceipt(stock))[0]["nMovementNo"];
            // The transfer was made by user 71, so 71 counts as the same user and 72 does not.
            Assert.Equal("Y", (string)Rows(controller.CheckSameUserTransaction(new SameUserTransaction { nTransactionNo = transfer, iUserId = 71 }))[0]["cIsSameUser"]);
            Assert.Equal("N", (string)Rows(controller.CheckSameUserTransaction(new SameUserTransaction { nTransactionNo = transfer, iUserId = 72 }))[0]["cIsSameUser"]);
        }

        [Fact]
        public void SendEmailReachesTheSetUpUsersOnly()
        {
            int user = System.Convert.ToInt32(DataAccess.ExecuteScalar("INSERT INTO Pms_UserMst (vUserName, vEmailId, vUserRole) VALUES ('site.user', 'site.user@localhost', 'Blinded'); SELECT LAST_INSERT_ID();"));
            // Sets up only this user for "Patient Registration" in WS-ML.
            Api<PmsGeneralReportController>().PostInsertEmailSetup(new BusinessDTO_LCS.EmailSetupDTO { vWorkSpaceID = "WS-ML", vOperation = "Patient Registration", iUserId = user });
            var controller = Api<PmsGeneralController>();
            var mail = new SendEmailDTO { vWorkSpaceID = "WS-ML", vOperation = "Patient Registration#N", vData = "[{\"Subject\":\"S01\"}]", vProtocolNo = "P-ML" };
            // With the "#N" suffix on the set-up operation name, the mail is reported as sent.
            Assert.Equal("Email Send succussfully.", controller.SendEmail(mail).Rows[0]["ReturnMessage"]);
            // This operation has no e-mail setup in WS-ML, so "Email Id not define." is expected.
            mail.vOperation = "Randomization/Dispensing Visit";
            Assert.Equal("Email Id not define.", controller.SendEmail(mail).Rows[0]["ReturnMessage"]);
        }
    }
}
