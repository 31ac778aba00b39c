using BusinessDTO_ELROLIA;
using BusinessDTO_LCS;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using System;
using System.IO;
using System.Linq;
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
        public void StudyMasterIsSaved()
        {
            var controller = Api<PmsStudyMasterController>();
            var study = new PmsStudyMasterDTO { vWorkSpaceID = "WS-SETUP", vProjectNo = "P-SETUP", iModifyBy = 1 };
            Assert.Equal("WS-SETUP", controller.save_StudyMaster(study));
        }

        [Fact]
        public void SitesUnderAParentAreCountedAndUserActivityIsTheLast()
        {
            var controller = Api<PmsSiteMasterController>();
            int parent = int.Parse(controller.save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Head office", iModifyBy = 1 }));
            controller.save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Site A", nParentSiteNo = parent, iModifyBy = 1 });
            controller.save_SiteMaster(new PmsSiteMasterDTO { vSiteName = "Site B", nParentSiteNo = parent, iModifyBy = 1 });
            Assert.Equal(2, controller.GetSiteChildCount(parent));
            Assert.Equal(0, controller.GetSiteChildCount(parent + 100));

            Assert.Equal("", controller.UserActivity(new PmsGet_UserActivity { iUserId = 41 }));
            controller.SaveUserActivity(new PmsSave_UserActivity { iUserId = 41, vActivity = "Login" });
            controller.SaveUserActivity(new PmsSave_UserActivity { iUserId = 41, vActivity = "Dispense" });
            Assert.Equal("Dispense", controller.UserActivity(new PmsGet_UserActivity { iUserId = 41 }));
        }

        [Fact]
        public void SponsorAndClientAreOneSave()
        {
            int sponsor = int.Parse(Api<PmsSponserMasterController>().InsertDataSponserMaster(new PmsSponserMasterDTO { vSponsorName = "Sponsor A" }));
            int client = int.Parse(Api<PmsClientMasterController>().InsertDataClientMaster(new PmsClientMasterDTO { vSponsorName = "Client B" }));
            Assert.Equal(sponsor + 1, client);
        }

        [Fact]
        public void ScopeIsSavedListedAndUpdated()
        {
            var controller = Api<PmsScopeMasterController>();
            int scope = int.Parse(controller.InsertDataUserMaster(new PmsScopeMasterDTO { iUserId = 5, vWorkSpaceID = "WS-SCOPE", cStatusIndi = "N" }));
            Assert.Contains(Rows(controller.GetScopeData()), r => (int)r["nScopeNo"] == scope && (string)r["vWorkSpaceID"] == "WS-SCOPE");
            var list = Rows(controller.InsertUpdateScopeMaster(new PmsScopeMasterDTO { nScopeNo = scope, iUserId = 5, vWorkSpaceID = "WS-SCOPE", cStatusIndi = "D" }));
            Assert.Equal("D", (string)list.Single(r => (int)r["nScopeNo"] == scope)["cStatusIndi"]);
        }

        [Fact]
        public void OperationAndRoleMatrixAreSaved()
        {
            int operation = int.Parse(Api<PmsOperationMasterController>().save_OperationMaster(new PmsOperationMasterDTO { vOperationName = "Dispatch" }));
            Assert.True(operation > 0);
            var matrix = Api<PmsRoleOperationMatrixController>();
            Assert.Equal("Saved", matrix.save_RoleOperationMatrix(new PmsRoleOperationMatrixDTO { vUserTypeCode = "QA", nOperationCode = operation, cStatusIndi = "N" }));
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
            string path = controller.FileUpload(new GeneralDTO { vWorkSpaceID = "WS-DOC", vProjectNo = "P-DOC", vFileName = "protocol.txt", vFileData = Convert.ToBase64String(Encoding.UTF8.GetBytes("v1")) });
            Assert.Equal("v1", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)));
            Assert.Equal(path, (string)Rows(controller.GetFilePathDataProjectWise("WS-DOC", "P-DOC")).Single()["vFilePath"]);
            Assert.Empty(Rows(controller.GetFilePathDataProjectWise("WS-DOC", "P-OTHER")));
        }
    }
}
