/*
 * Exercises the record fetch controller in three ways. The first is a reflection sweep over its
 * generic view actions. The second follows a subject's visit sequence through dispensing,
 * cancellation and audit, and the third runs password and kit-stock queries. Subjects, dosing
 * plans and kits are first written through the record save controller, then read back by workspace
 * id, which keeps each test's rows apart in the shared database.
 */
using BusinessDTO_ELROLIA;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;
using LCS = BusinessDTO_LCS;

namespace Tests
{
    [Collection("db")]
    public class RecordFetchTests
    {
        [Fact]
        public void EveryViewActionReadsItsViewWithTheFilter()
        {
            var controller = Api<PmsRecordFetchController>();
            // Picks every public action that returns a DataSet and takes exactly one
            // ExecuteDataTable, leaving out BlankTableStructure, which is checked separately
            // below. The count of 27 pins that set, so adding or removing such an action makes the
            // test fail.
            var views = typeof(PmsRecordFetchController).GetMethods().Where(m => m.ReturnType == typeof(DataSet) && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(ExecuteDataTable) }) && m.Name != "BlankTableStructure").ToList();
            Assert.Equal(27, views.Count);
            foreach (var view in views)
                Assert.Single(((DataSet)view.Invoke(controller, new object[] { new ExecuteDataTable() })).Tables);
            // A comma-separated list of two table names yields two tables, one per name.
            Assert.Equal(2, controller.BlankTableStructure(new ExecuteDataTable { Table_Name_1 = "RandomizationDetail, WorkspaceSubjectMst" }).Tables.Count);
            // Asking for the user table is expected to throw an HTTP exception rather than return
            // rows.
            Assert.Throws<System.Web.Http.HttpResponseException>(() => controller.ExecuteDataTable(new ExecuteDataTable { Table_Name_1 = "Pms_UserMst" }));
        }

        [Fact]
        public void VisitsOfASubjectAreFollowedCancelledAndAudited()
        {
            var save = Api<PmsRecordSaveController>();
            var saved = save.Save_SubjectMaster(new LCS.PMSRandomizationDTO { vWorkSpaceID = "WS-VS", vSubjectId = "S7" });
            // Saving the same workspace and subject again returns the same key, so the second save
            // changes the existing subject instead of adding one.
            Assert.Equal(saved.Rows[0][0], save.Save_SubjectMaster(new LCS.PMSRandomizationDTO { vWorkSpaceID = "WS-VS", vSubjectId = "S7", vInitials = "AB" }).Rows[0][0]);
            save.Save_DosingDetail(new List<LCS.IMPDispensePlanDTO> { new LCS.IMPDispensePlanDTO { vWorkSpaceID = "WS-VS", vActivityName = "V1", iPeriod = 1, iDayNo = 1 },
                new LCS.IMPDispensePlanDTO { vWorkSpaceID = "WS-VS", vActivityName = "V3", iPeriod = 2, iDayNo = 1 }, new LCS.IMPDispensePlanDTO { vWorkSpaceID = "WS-VS", vActivityName = "V2", iPeriod = 1, iDayNo = 8 } });
            var controller = Api<PmsRecordFetchController>();
            var subject = new PMSRandomizationDTO { vWorkSpaceID = "WS-VS", vSubjectId = "S7", vVisitName = "V1" };
            // Once V1 is dispensed, the next visit is V2 (period 1, day 8), not V3, even though V3
            // was inserted before V2.
            Func<string> next = () => (string)Rows(controller.Proc_GetNextVisitName(subject))[0]["vVisitName"];
            Assert.Equal("V1", next());
            save.Save_StudyProductKitDispensingDtl(new List<LCS.StudyProductKitCreationDTO> { new LCS.StudyProductKitCreationDTO { vWorkSpaceID = "WS-VS", vSubjectId = "S7", vVisitName = "V1", vKitNo = "K7" } });
            Assert.Equal("V2", next());
            Assert.Equal("K7", (string)Rows(controller.Proc_GetPreviousVisitData(subject))[0]["vKitNo"]);
            Func<int> dispensed = () => Rows(Api<PmsGeneralController>().DispensedKitNoVisitWise(new StudyProductKitCreationDTO { vWorkSpaceID = "WS-VS", vSubjectId = "S7" })).Count;
            Assert.Equal(1, dispensed());
            // Cancelling removes the dispensed kit and moves the subject back to V1. A second
            // cancel has nothing to undo and throws.
            Assert.Equal("Cancelled", controller.Proc_CancelPatientVisit(subject));
            Assert.Equal(0, dispensed());
            Assert.Equal("V1", next());
            Assert.Throws<System.Web.Http.HttpResponseException>(() => controller.Proc_CancelPatientVisit(subject));
            Assert.Equal(2, controller.ScreeningAuditTrail(new AuditTrailScreeningDTO { vWorkSpaceID = "WS-VS", vSubjectId = "S7" }).Rows.Count);
            // One mapped visit is expected for each of the three dosing rows.
            Assert.Equal(3, ((DataSet)Value(controller.GetVisitMappingProjectWise("WS-VS"))).Tables[0].Rows.Count);
        }

        [Fact]
        public void OldPasswordAndAvailableKits()
        {
            var controller = Api<PmsRecordFetchController>();
            Assert.True(controller.CheckOldPassword(new LoginDetails { iUserId = 1, vUserTypeCode = "ADM", vLoginPass = "Admin@123" }));
            // The old-password check is case-sensitive.
            Assert.False(controller.CheckOldPassword(new LoginDetails { iUserId = 1, vUserTypeCode = "ADM", vLoginPass = "admin@123" }));
            Api<PmsRecordSaveController>().Save_StudyProductKitCreationDtl(new List<LCS.StudyProductKitCreationDTO> { new LCS.StudyProductKitCreationDTO { vWorkSpaceID = "WS-AK", vKitNo = "A1" } });
            // A kit that has just been saved is not yet offered as available, although the stock
            // query below counts it as one kit, returned as a 64-bit number.
            Assert.Empty(Rows(controller.Proc_GetAvailableKitNo(new AvailableKitDTO { vWorkSpaceID = "WS-AK" })));
            Assert.Equal(1L, ((DataSet)Value(controller.Proc_GetKitCreationHOandSiteWiseStock(new GeneralDTO { vWorkSpaceID = "WS-AK" }))).Tables[0].Rows[0]["iKits"]);
        }
    }
}
