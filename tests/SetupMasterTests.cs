/*
 * Checks the master-data controllers: sponsor and client numbering, and the not-found answers from
 * saves and audit trails that have nothing to work with. It also covers site hierarchy, user
 * activity, scope, the operation and role matrix, periods and document upload. Each test writes
 * through a controller, then reads back through a listing or lookup action. Where a state change
 * matters, as with scope status, the read is repeated after the change.
 */
using BusinessDTO_ELROLIA;
using BusinessDTO_LCS;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Http;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class SetupMasterTests
    {
        [Fact]
        public void SavesAndAuditTrailsThatFindNothingAnswerNotFound()
        {
            int sponsor = int.Parse(Api<PmsSponserMasterController>().InsertDataSponserMaster(new PmsSponserMasterDTO { vSponsorName = "Sponsor A" }));
            // The client key is expected to be exactly one above the sponsor key just saved.
            Assert.Equal(sponsor + 1, int.Parse(Api<PmsClientMasterController>().InsertDataClientMaster(new PmsClientMasterDTO { vSponsorName = "Client B" })));
            var general = Api<PmsGeneralController>();
            // Each call gets null, a record number that does not exist, or an audit trail query
            // with nothing to return. Each is expected to fail with HTTP 404 rather than return an
            // empty result.
            var calls = new Func<object>[]
            {
                () => Api<PmsStorageLocationController>().PostEditUserRights(new UserRights { nUserRightsNo = 99999 }),
                () => Api<PmsStudyProductController>().InsertDataStudyProduct(null), () => Api<PmsStudyMasterController>().save_StudyMaster(null),
                () => Api<PmsRoleOperationMatrixController>().save_RoleOperationMatrix(null), () => Api<PmsClientMasterController>().InsertDataClientMaster(null),
                () => Api<PmsDocumentMasterController>().FileUpload(null), () => general.Insert_SetProjectMst(null), () => Api<PmsRecordFetchController>().ScreeningAuditTrail(null),
                () => general.AuditTrail(new AuditTrailDTO { vTableName = "PmsStudyMst" }), () => general.AuditTrail(new AuditTrailDTO { vTableName = "PmsReasonMst", vRecordNo = "99999" })
            };
            foreach (var call in calls)
                Assert.Equal(HttpStatusCode.NotFound, Assert.Throws<HttpResponseException>(() => call()).Response.StatusCode);
        }

        [Fact]
        public void SitesUnderAParentAreCountedAndUserActivityIsTheLast()
        {
            var controller = Api<PmsSiteMasterController>();
            int parent = int.Parse(controller.save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Head office", iModifyBy = 1 }));
            controller.save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Site A", nParentSiteNo = parent, iModifyBy = 1 });
            controller.save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Site B", nParentSiteNo = parent, iModifyBy = 1 });
            // Only the two sites saved under the head office count as its children.
            Assert.Equal(2, controller.GetSiteChildCount(parent));

            // A user with no recorded activity gets an empty string; after two saves, the later
            // activity is returned.
            Assert.Equal("", controller.UserActivity(new PmsGet_UserActivity { iUserId = 41 }));
            controller.SaveUserActivity(new PmsSave_UserActivity { iUserId = 41, vActivity = "Login" });
            controller.SaveUserActivity(new PmsSave_UserActivity { iUserId = 41, vActivity = "Dispense" });
            Assert.Equal("Dispense", controller.UserActivity(new PmsGet_UserActivity { iUserId = 41 }));
        }

        [Fact]
        public void ScopeIsSavedListedAndUpdated()
        {
            var controller = Api<PmsScopeMasterController>();
            int scope = int.Parse(controller.InsertDataUserMaster(new PmsScopeMasterDTO { iUserId = 5, vWorkSpaceID = "WS-SCOPE", cStatusIndi = "N" }));
            Assert.Contains(Rows(controller.GetScopeData()), r => (int)r["nScopeNo"] == scope && (string)r["vWorkSpaceID"] == "WS-SCOPE");
            // User 5 is inserted with type PI and an explicit key matching the scope row before
            // the investigator lookup is counted.
            BusinessOperation_LCS.DataAccess.ExecuteNonQuery("INSERT INTO Pms_UserMst (iUserId, vUserName, vUserTypeCode) VALUES (5, 'pi', 'PI')");
            Func<int> investigators = () => Rows(Api<PmsRecordFetchController>().PrincipalInvestigatorWorkSpaceMst(new GeneralDTO { vWorkSpaceID = "WS-SCOPE" })).Count;
            Assert.Equal(1, investigators());
            // Setting cStatusIndi to D updates the scope and returns the scope list, after which
            // the investigator drops out of the workspace's list.
            var list = Rows(controller.InsertUpdateScopeMaster(new PmsScopeMasterDTO { nScopeNo = scope, iUserId = 5, vWorkSpaceID = "WS-SCOPE", cStatusIndi = "D" }));
            Assert.Equal("D", (string)list.Single(r => (int)r["nScopeNo"] == scope)["cStatusIndi"]);
            Assert.Equal(0, investigators());
        }

        [Fact]
        public void OperationAndRoleMatrixAreSaved()
        {
            int operation = int.Parse(Api<PmsOperationMasterController>().save_OperationMaster(new PmsOperationMasterDTO { vOperationName = "Dispatch" }));
            Assert.True(operation > 0);
            var matrix = Api<PmsRoleOperationMatrixController>();
            Assert.Equal("Saved", matrix.save_RoleOperationMatrix(new PmsRoleOperationMatrixDTO { vUserTypeCode = "QA", nOperationCode = operation, cStatusIndi = "N" }));
            // Saving the same role and operation first with status N and then with D both answer
            // Saved.
            Assert.Equal("Saved", matrix.save_RoleOperationMatrix(new PmsRoleOperationMatrixDTO { vUserTypeCode = "QA", nOperationCode = operation, cStatusIndi = "D" }));
        }

        [Fact]
        public void SavedPeriodShowsInTheList()
        {
            var controller = Api<PmsPeriodController>();
            controller.InsertDataPmsPeriod(new PmsPeriodDTO { vWorkSpaceID = "WS-PERIOD", iPeriod = 2, vPeriodName = "Period 2" });
            Assert.Contains(Rows(controller.GetAllPmsPeriod()), r => (string)r["vWorkSpaceID"] == "WS-PERIOD" && (int)r["iPeriod"] == 2);
        }

        [Fact]
        public void UploadedDocumentIsWrittenAndItsPathListed()
        {
            var controller = Api<PmsDocumentMasterController>();
            // The file content is sent as Base64. The action returns the stored path, relative to
            // the application base directory, where the decoded text is found.
            string path = controller.FileUpload(new GeneralDTO { vWorkSpaceID = "WS-DOC", vProjectNo = "P-DOC", vFileName = "protocol.txt", vFileData = Convert.ToBase64String(Encoding.UTF8.GetBytes("v1")) });
            Assert.Equal("v1", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)));
            Assert.Equal(path, (string)Rows(controller.GetFilePathDataProjectWise("WS-DOC", "P-DOC")).Single()["vFilePath"]);
            // The listing is filtered by both workspace and project, so another project sees
            // nothing.
            Assert.Empty(Rows(controller.GetFilePathDataProjectWise("WS-DOC", "P-OTHER")));
        }
    }
}
