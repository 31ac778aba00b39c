/*
 * Covers the record save controller's writes. These include randomization lists loaded from JSON
 * and updated through filter and value dictionaries, kit types and study design rows, and
 * treatment type mapping with its audit trail. Parent studies and the kit life cycle from goods
 * receipt to dispensing are covered too. Results are checked either from what each save returns or
 * by direct SQL through Scalar. In KitsAreCreatedAllocatedAndDispensed the steps must run in
 * order, because each kit's state carries over from one step to the next.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using Newtonsoft.Json;
using Services_LCS.Controllers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class RecordSaveTests
    {
        /// <summary>
        /// Returns the first column of the first row as the database driver gives it, so a COUNT
        /// arrives as a long.
        /// </summary>
        static object Scalar(string sql) => DataAccess.ExecuteScalar(sql);

        [Fact]
        public void RandomizationListIsStoredAndUpdated()
        {
            var controller = Api<PmsRecordSaveController>();
            Assert.True(controller.Save_RandomizationDetail(new JsonString { jsondata = "[{\"vWorkSpaceID\":\"WS-RD\",\"vRandomizationCode\":\"R001\",\"vTreatmentType\":\"A\"},{\"vWorkSpaceID\":\"WS-RD\",\"vRandomizationCode\":\"R002\",\"vTreatmentType\":\"B\"}]" }));
            // Filter_1 selects rows by column and value, and Values_1 holds the columns to set;
            // here the row with randomization code R002 is given subject S-9.
            controller.Update_RandomizationDetail(new ExecuteDataTable { Filter_1 = new Dictionary<string, string> { ["vRandomizationCode"] = "R002" }, Values_1 = new Dictionary<string, string> { ["vSubjectId"] = "S-9" } });
            Assert.Equal("R002", Scalar("SELECT vRandomizationCode FROM RandomizationDetail WHERE vSubjectId = 'S-9'"));
            // A filter key that holds SQL text instead of a column name is expected to throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => controller.Update_RandomizationDetail(new ExecuteDataTable { Filter_1 = new Dictionary<string, string> { ["1=1 OR vSubjectId"] = "x" }, Values_1 = new Dictionary<string, string> { ["vSubjectId"] = "all" } }));

            int id = Convert.ToInt32(Scalar("SELECT nRandomizationNo FROM RandomizationDetail WHERE vRandomizationCode = 'R001'"));
            // The product type update returns a DataSet whose first table shows the row with its
            // new value.
            var updated = controller.Update_RandomizationDetailProductType(new List<UpdateRandomizationDetails> { new UpdateRandomizationDetails { nRandomizationNo = id, nProductTypeID = 4 } });
            Assert.Equal(4, updated.Tables[0].Rows[0]["nProductTypeID"]);
        }

        [Fact]
        public void KitSetUpTreatmentTypesAndParentStudyAreSaved()
        {
            var controller = Api<PmsRecordSaveController>();
            var kitTypes = controller.Save_KitType(new List<KiTypeDTO> { new KiTypeDTO { vWorkSpaceID = "WS-KT", vKitTypeName = "Blister" }, new KiTypeDTO { vWorkSpaceID = "WS-KT", vKitTypeName = "Bottle" } });
            // Kit type numbers are handed out in list order, each one above the previous one.
            Assert.Equal(kitTypes[0].nKitTypeNo + 1, kitTypes[1].nKitTypeNo);
            Assert.Equal(kitTypes[1].nKitTypeNo, controller.Save_StudyProductKitTypeMapping(new List<DTOKitTypeMapping> { new DTOKitTypeMapping { vWorkSpaceID = "WS-KT", nKitTypeNo = kitTypes[1].nKitTypeNo } }).Tables[0].Rows[0]["nKitTypeNo"]);
            Assert.Equal("Double", controller.Save_StudyProductDesign(new List<StudyProductDesignDTO> { new StudyProductDesignDTO { vWorkSpaceID = "WS-KT", vBlindingType = "Double" } }).Tables[0].Rows[0]["vBlindingType"]);
            Assert.Equal(5, controller.Save_StudyProductMinInventoryDtl(new List<StudyProductMinInventoryDTO> { new StudyProductMinInventoryDTO { vWorkSpaceID = "WS-KT", iMinQty = 5 } }).Tables[0].Rows[0]["iMinQty"]);
            Assert.Equal("QA", controller.Save_StudyProductViewUserTypeDtl(new StudyProductViewUserTypeDTO { vWorkSpaceID = "WS-KT", vUserTypeCode = "QA" }).Tables[0].Rows[0]["vUserTypeCode"]);

            controller.Save_TreatmentTypeMapping(new List<TreatmentTypeMappingDTO> { new TreatmentTypeMappingDTO { vWorkSpaceID = "WS-KT", vTreatmentType = "A", nProductTypeID = 1 } });
            // Changing the product type from 1 to 2 is expected to leave two audit rows, the old
            // value first and then the new one.
            controller.Update_TreatmentTypeMapping(new ExecuteDataTable { Filter_1 = new Dictionary<string, string> { ["vWorkSpaceID"] = "WS-KT" }, Values_1 = new Dictionary<string, string> { ["nProductTypeID"] = "2" } });
            var audit = Api<Services_ELROLIA.Controllers.PmsRecordFetchController>().Proc_GetTreatmentTypeMappingAuditTrail(new BusinessDTO_ELROLIA.TreatmentTypeMappingDTO { vWorkSpaceID = "WS-KT" });
            Assert.Equal(new[] { 1, 2 }, Rows(audit.Tables[0]).Select(r => (int)r["nProductTypeID"]));

            Api<PmsStudyMasterController>().save_StudyMaster(new PmsStudyMasterDTO { vWorkSpaceID = "WS-PARENT", vProjectNo = "PARENT" });
            Api<PmsStudyMasterController>().save_StudyMaster(new PmsStudyMasterDTO { vWorkSpaceID = "WS-CHILD", vParentWorkSpaceID = "WS-PARENT" });
            // The child study is read back with its parent's project number.
            Assert.Equal("PARENT", controller.Proc_GetParentStudy(new PmsStudyMasterDTO { vWorkSpaceID = "WS-CHILD" }).Tables[0].Rows[0]["vProjectNo"]);
        }

        [Fact]
        public void KitsAreCreatedAllocatedAndDispensed()
        {
            var controller = Api<PmsRecordSaveController>();
            // The number of kits created from a receipt comes back as a string and matches the
            // last AddReceipt argument: 3 kits, then 0.
            Assert.Equal("3", controller.Insert_ProductKitDataAfterGRN(new PmsStudyProductReceiptDTO { nReceiptNo = AddReceipt("WS-KIT", 1, 1, 1, 3) }));
            Assert.Equal("0", controller.Insert_ProductKitDataAfterGRN(new PmsStudyProductReceiptDTO { nReceiptNo = AddReceipt("WS-KIT", 1, 1, 1, 0) }));
            // Empty strings for iKitNo and nProductTypeID are accepted.
            Assert.Equal("1", controller.Save_StudyProductKitCreationDtl(new List<StudyProductKitCreationDTO> { new StudyProductKitCreationDTO { vWorkSpaceID = "WS-KIT", vKitNo = "KX-1", iKitNo = "", nProductTypeID = "" } }));
            string rows = JsonConvert.SerializeObject(DataAccess.ExecuteDataTable("SELECT * FROM StudyProductKitCreationDtl WHERE vKitNo = 'KX-1'"));
            // The saved KX-1 row is serialised to JSON, renamed to KX-2 and saved again through
            // the JSON path, with exactly the columns the table returns.
            Assert.Equal("1", controller.Save_StudyProductKitCreationDtl_convet(new JsonString { jsondata = rows.Replace("KX-1", "KX-2") }));
            // Five inactive kits: three from the first receipt, none from the second, plus KX-1
            // and KX-2. So all three save paths store new kits with cIsActive N.
            Assert.Equal(5L, Scalar("SELECT COUNT(*) FROM StudyProductKitCreationDtl WHERE vWorkSpaceID = 'WS-KIT' AND cIsActive = 'N'"));

            var subject = controller.Save_SubjectMaster(new PMSRandomizationDTO { vWorkSpaceID = "WS-KIT", vSubjectId = "S01", vInitials = "AB" });
            Assert.Equal("S01", subject.Rows[0]["vSubjectId"]);
            var allocation = new StudyProductKitCreationDTO { vWorkSpaceID = "WS-KIT", vSubjectId = "S01", vVisitName = "Visit 1" };
            // Allocation takes only an active kit. With none active it returns no row, after KX-2
            // is activated it returns KX-2, and a third call returns nothing because that kit is
            // already taken.
            Assert.Equal(0, controller.Save_InsertKitAllocation(allocation).Tables[0].Rows.Count);
            DataAccess.ExecuteNonQuery("UPDATE StudyProductKitCreationDtl SET cIsActive = 'Y' WHERE vKitNo = 'KX-2'");
            Assert.Equal("KX-2", controller.Save_InsertKitAllocation(allocation).Tables[0].Rows[0]["vKitNo"]);
            Assert.Equal(0, controller.Save_InsertKitAllocation(allocation).Tables[0].Rows.Count);

            allocation.vKitNo = "KX-2";
            // Dispensing uses the kit number now set on the same allocation request.
            Assert.Equal("KX-2", controller.Save_StudyProductKitDispensingDtl(new List<StudyProductKitCreationDTO> { allocation }).Tables[0].Rows[0]["vKitNo"]);
            Assert.Equal("1", controller.Save_StudyProductLabelCreationDtl(new List<DTOStudyProductLabel> { new DTOStudyProductLabel { vWorkSpaceID = "WS-KIT", vLabelNo = "L-1" } }));
            // One row comes back for each of the two periods saved.
            Assert.Equal(2, controller.Save_DosingDetail(new List<IMPDispensePlanDTO> { new IMPDispensePlanDTO { vWorkSpaceID = "WS-KIT", iPeriod = 1 }, new IMPDispensePlanDTO { vWorkSpaceID = "WS-KIT", iPeriod = 2 } }).Tables[0].Rows.Count);
        }
    }
}
