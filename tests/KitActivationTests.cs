/*
 * Checks kit activation against the shared test database. Two kits are created inactive for
 * workspace WS-KA through the record save controller, and one of them is activated. The inactive
 * list and the audit trail are then read back through the kit activation controller.
 */
using BusinessDTO;
using Services.Controllers;
using Services_LCS.Controllers;
using System.Collections.Generic;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class KitActivationTests
    {
        [Fact]
        public void ActivatedKitLeavesTheInactiveListAndIsAudited()
        {
            Api<PmsRecordSaveController>().Save_StudyProductKitCreationDtl(new List<BusinessDTO_LCS.StudyProductKitCreationDTO> {
                new BusinessDTO_LCS.StudyProductKitCreationDTO { vWorkSpaceID = "WS-KA", vKitNo = "KA-1", nProductNo = 3 },
                new BusinessDTO_LCS.StudyProductKitCreationDTO { vWorkSpaceID = "WS-KA", vKitNo = "KA-2", nProductNo = 3 } });
            var controller = Api<PmsKitActivationController>();
            Assert.Equal(2, controller.GetInActiveKitDtl("3", "WS-KA").Rows.Count);
            Assert.Equal("1", controller.Update_KitActivation(new PmsKitActivationDTO { vWorkSpaceID = "WS-KA", vKitNo = "KA-2", iModifyBy = 1 }));
            // After KA-2 is activated, only KA-1 is left inactive, and the audit row shows the
            // modifier id 1 by its user name.
            Assert.Equal("KA-1", Assert.Single(Rows(controller.GetInActiveKitDtl("3", "WS-KA")))["vKitNo"].ToString());
            var audit = controller.KitActivation_Audit(new PmsKitActivationDTO { vWorkSpaceID = "WS-KA" }).Rows;
            Assert.Equal(new object[] { "KA-2", "admin" }, new[] { audit[0]["vKitNo"], audit[0]["vUserName"] });
        }
    }
}
