/*
 * Checks that the home page answers with an MVC view, and that storage types are inserted, edited,
 * listed by location number and audited, with the insert and update paths answering "Inserted" and
 * "Updated".
 */
using BusinessDTO_LCS;
using Newtonsoft.Json.Linq;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class StorageTypeTests
    {
        [Fact]
        public void HomePageShowsItsView()
        {
            Assert.IsType<System.Web.Mvc.ViewResult>(new HomeController().Index());
        }

        [Fact]
        public void SaveEditListAndAuditTrail()
        {
            var controller = Api<PmsStorageTypeController>();
            Assert.Equal("Inserted", controller.InsertEditStorageType(new PmsStorageTypeDTO { vStorageTypeName = "Cold room", nStorageLocationNo = 7, iModifyBy = 1 }));
            Assert.Equal("Inserted", controller.InsertEditStorageType(new PmsStorageTypeDTO { vStorageTypeName = "Freezer", nStorageLocationNo = 7, iModifyBy = 1 }));
            var list = Rows(controller.GetStoragetype("7"));
            Assert.Equal(2, list.Count);
            // The first listed row is taken as "Cold room"; the audit check below relies on that
            // row being the one edited.
            int id = (int)list[0]["nStorageTypeId"];

            Assert.Equal("Updated", controller.InsertEditStorageType(new PmsStorageTypeDTO { nStorageTypeId = id, vStorageTypeName = "Cold room 2-8", nStorageLocationNo = 7, iModifyBy = 2 }));
            Assert.Equal("Cold room 2-8", (string)Rows(controller.GetStoragetype("7"))[0]["vStorageTypeName"]);

            var audit = Rows(controller.GetStorageTypeAuditTrail(id.ToString()));
            // The audit is expected oldest first, holding the inserted name and then the edited
            // one.
            Assert.Equal(new[] { "Cold room", "Cold room 2-8" }, new[] { (string)audit[0]["vStorageTypeName"], (string)audit[1]["vStorageTypeName"] });
            // The second audit row must carry the editor's iModifyBy of 2, not the inserter's 1.
            Assert.Equal(2, (int)audit[1]["iModifyBy"]);
        }
    }
}
