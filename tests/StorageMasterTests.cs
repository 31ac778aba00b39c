/*
 * Exercises the storage-location side of the services against one shared database: locations, user
 * rights, role menus, storage areas, stock statuses, product types and reasons. Each test inserts
 * through a controller built by Api, gets back the new key as a string, then saves again with that
 * key to take the edit path. It reads the result back through list, single-record and audit-trail
 * actions, turned into JSON rows by Rows. Filters by a location, operation or workspace the test
 * itself created keep each assertion to its own rows.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using Services_LCS.Controllers;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    /// <summary>
    /// Joining the "db" collection shares the fixture that builds the schema once, and xUnit does
    /// not run tests of one collection in parallel, so these tests never write to the database at
    /// the same time.
    /// </summary>
    [Collection("db")]
    public class StorageMasterTests
    {
        [Fact]
        public void LocationIsSavedEditedListedByActivityAndAudited()
        {
            var controller = Api<PmsStorageLocationController>();
            // Without nStorageLocationNo the call inserts and answers the new key; the next call
            // passes that key back so it updates the same row, changing cActiveFlag from Y to N
            // and iModifyBy from 1 to 2.
            string id = controller.InsertEditPmsStorageLocation(new PmsStorageLocationDTO { vStorageLocationName = "Pharmacy", vLocationCode = "PH", vLocationType = "HO", cActiveFlag = "Y", iModifyBy = 1 });
            controller.InsertEditPmsStorageLocation(new PmsStorageLocationDTO { nStorageLocationNo = int.Parse(id), vStorageLocationName = "Pharmacy", vLocationCode = "PH", vLocationType = "HO", cActiveFlag = "N", iModifyBy = 2 });

            Assert.Equal("N", (string)Rows(controller.GetSelectStorageLocationData(id)).Single()["cActiveFlag"]);
            // The Y filter must leave out the now inactive location; the key is compared through
            // ToString because the JSON value is numeric while id is a string.
            Assert.DoesNotContain(Rows(controller.AllStorageLocationData(new PmsStorageLocationDTO { cActiveFlag = "Y" })), r => r["nStorageLocationNo"].ToString() == id);
            // One audit row is expected per save, oldest first: Y from the insert, then N from the
            // edit.
            Assert.Equal(new[] { "Y", "N" }, Rows(controller.GetAuditTrailData(id)).Select(r => (string)r["cActiveFlag"]));
        }

        [Fact]
        public void UserRightsOnALocationAndProfileMenu()
        {
            // The user is written straight into the table; its type code STORE is what the role
            // matrix and profile menu below are keyed on.
            DataAccess.ExecuteNonQuery("INSERT INTO Pms_UserMst (iUserId, vUserName, vUserTypeCode) VALUES (901, 'rights.user', 'STORE')");
            var controller = Api<PmsStorageLocationController>();
            Assert.Contains(controller.GetUserListData(), u => u.iUserId == 901 && u.vUserName == "rights.user");

            string location = controller.InsertEditPmsStorageLocation(new PmsStorageLocationDTO { vStorageLocationName = "Depot" });
            // Rights are added with cEdit N, and the answered key lets the edit rewrite that row
            // to Y, which the per-location lookup must then return as its single row.
            string rights = controller.PostAddUserRights(new UserRights { nStorageLocationNo = int.Parse(location), iUserNo = 901, cView = "Y", cEdit = "N" });
            controller.PostEditUserRights(new UserRights { nUserRightsNo = int.Parse(rights), nStorageLocationNo = int.Parse(location), iUserNo = 901, cView = "Y", cEdit = "Y" });
            Assert.Equal("Y", (string)Rows(controller.GetUserRightsForLctnData(location, 901)).Single()["cEdit"]);

            int operation = int.Parse(Api<PmsOperationMasterController>().save_OperationMaster(new PmsOperationMasterDTO { vOperationName = "Stock receipt" }));
            int removed = int.Parse(Api<PmsOperationMasterController>().save_OperationMaster(new PmsOperationMasterDTO { vOperationName = "Removed" }));
            Api<PmsRoleOperationMatrixController>().save_RoleOperationMatrix(new PmsRoleOperationMatrixDTO { vUserTypeCode = "STORE", nOperationCode = operation });
            // The second operation is linked with cStatusIndi "D", and the menu check below
            // expects it to be left out, so only "Stock receipt" is listed.
            Api<PmsRoleOperationMatrixController>().save_RoleOperationMatrix(new PmsRoleOperationMatrixDTO { vUserTypeCode = "STORE", nOperationCode = removed, cStatusIndi = "D" });
            Assert.Equal(new[] { "Stock receipt" }, Rows(controller.GetProfileWiseMenu("STORE")).Select(r => (string)r["vOperationName"]));
        }

        [Fact]
        public void StorageAreaIsSavedListedAndAuditedWithItsLookups()
        {
            var controller = Api<PmsStorageAreaController>();
            // A SITE location with a Fridge storage type on it gives the area lookups below
            // something to return.
            int location = int.Parse(Api<PmsStorageLocationController>().InsertEditPmsStorageLocation(new PmsStorageLocationDTO { vStorageLocationName = "Site store", vLocationType = "SITE" }));
            Api<PmsStorageTypeController>().InsertEditStorageType(new PmsStorageTypeDTO { vStorageTypeName = "Fridge", nStorageLocationNo = location });
            string area = controller.InsertEditPmsStorageArea(new PmsStorageAreaDTO { vStorageAreaName = "Shelf 1", nStorageLocationNo = location, iModifyBy = 1 });
            controller.InsertEditPmsStorageArea(new PmsStorageAreaDTO { nStorageAreaNo = int.Parse(area), vStorageAreaName = "Shelf 1A", nStorageLocationNo = location, iModifyBy = 2 });

            // Listing areas by location is expected to carry the joined location name, and Single
            // proves the edit did not add a second area.
            Assert.Equal("Site store", (string)Rows(controller.AllStorageArea(new PmsStorageAreaDTO { nStorageLocationNo = location })).Single()["vStorageLocationName"]);
            Assert.Equal("Shelf 1A", (string)Rows(controller.GetSelectStorageData(area)).Single()["vStorageAreaName"]);
            // Two audit rows, one for the insert as "Shelf 1" and one for the edit as "Shelf 1A".
            Assert.Equal(2, Rows(controller.GetAuditTrail(area)).Count);
            Assert.Contains(Rows(controller.GetStorageLocation()), r => (int)r["nStorageLocationNo"] == location);
            Assert.Equal("Fridge", (string)Rows(controller.GetStorageType(location.ToString())).Single()["vStorageTypeName"]);
            Assert.Equal("SITE", (string)Rows(controller.GetLocationType(location.ToString())).Single()["vLocationType"]);
        }

        [Fact]
        public void StatusOfStockAndProductTypeAreSavedListedAndAudited()
        {
            var stock = Api<PmsStatusofStockController>();
            string status = stock.InsertEditStatusofStock(new StatusOfStockDTO { vStatusOfStock = "Quarantine" });
            stock.InsertEditStatusofStock(new StatusOfStockDTO { nStatusOfStockNo = int.Parse(status), vStatusOfStock = "Released" });
            // A null filter lists statuses from every test, so only Contains is checked here.
            Assert.Contains(Rows(stock.AllStatusofStock(null)), r => (string)r["vStatusOfStock"] == "Released");
            // The audit keeps the name from each save, in save order.
            Assert.Equal(new[] { "Quarantine", "Released" }, Rows(stock.GetStatusofStockAuditTrail(status)).Select(r => (string)r["vStatusOfStock"]));

            var type = Api<PmsProductTypeController>();
            // Location 77 is never created as a location row; the filter below only matches on the
            // stored number.
            string productType = type.InsertEditProductType(new ProductTypeDTO { vProductType = "Tablet", nStorageLocationNo = 77 });
            Assert.Equal("Tablet", (string)Rows(type.AllProductType(new ProductTypeDTO { nStorageLocationNo = 77 })).Single()["vProductType"]);
            // Only one save was made, so a single audit row is expected.
            Assert.Single(Rows(type.GetProductTypeAuditTrail(productType)));
        }

        [Fact]
        public void ReasonIsSavedListedByOperationAndAudited()
        {
            var controller = Api<PmsReasonController>();
            int operation = int.Parse(Api<PmsOperationMasterController>().save_OperationMaster(new PmsOperationMasterDTO { vOperationName = "Return" }));
            // The operation is created first so that the operation-type lookup lists it and the
            // reason can point to it.
            Assert.Contains(Rows(controller.GetOperationTypeDataTable()), r => (int)r["nOperationCode"] == operation);
            string reason = controller.PostAddUpdateReasonData(new PmsReasonMstDTO { vReasonDesc = "Damaged", nOperationCode = operation });
            controller.PostAddUpdateReasonData(new PmsReasonMstDTO { nReasonNo = int.Parse(reason), vReasonDesc = "Damaged in transit", nOperationCode = operation });

            var filter = new PmsReasonMstDTO { nOperationCode = operation };
            // Filtering by operation is expected to give one reason joined to the operation name
            // "Return".
            Assert.Equal("Return", (string)Rows(controller.AllReasonData(filter)).Single()["vOperationName"]);
            Assert.Equal("Damaged in transit", (string)Rows(controller.GetSelectReasonData(reason)).Single()["vReasonDesc"]);
            Assert.Equal(2, Rows(controller.GetAuditTrailData(reason)).Count);
        }
    }
}
