/*
 * Kit activation against StudyProductKitCreationDtl. It lists a product's kits still marked
 * inactive, switches the named kits to active with who and when, and reads back every kit of a
 * project that has an activation time. Activation stamps iActivatedBy and dActivatedOn, and the
 * audit query reads those two columns.
 */
using BusinessDTO;
using BusinessOperation_LCS;
using System.Data;

namespace BusinessOperation.Repository
{
    public class PmsKitActivationRepo
    {
        public DataTable GetInActiveKitDtl(short nProductNo, string vWorkSpaceID)
        {
            // Only rows whose cIsActive is exactly 'N' are listed, ordered by nKitCreationNo; a
            // null cIsActive is not listed.
            return DataAccess.ExecuteDataTable("SELECT nKitCreationNo, vKitNo, nKitTypeNo, nProductNo, nStudyProductBatchNo FROM StudyProductKitCreationDtl WHERE nProductNo = @nProductNo AND vWorkSpaceID = @vWorkSpaceID AND cIsActive = 'N' ORDER BY nKitCreationNo", new { nProductNo, vWorkSpaceID });
        }

        /// <summary>Activates the inactive kits of the project that the DTO names; returns how many.</summary>
        public string Update_KitActivation(PmsKitActivationDTO PmsKitActivationDTO)
        {
            // REPLACE strips spaces and FIND_IN_SET then matches vKitNo against the comma list, so
            // "K1, K2" becomes "K1,K2" and matches kits K1 and K2. Because of the cIsActive = 'N'
            // test, a kit that is already active is neither changed nor counted.
            return DataAccess.ExecuteNonQuery("UPDATE StudyProductKitCreationDtl SET cIsActive = 'Y', iActivatedBy = @iModifyBy, dActivatedOn = NOW() WHERE vWorkSpaceID = @vWorkSpaceID AND FIND_IN_SET(vKitNo, REPLACE(@vKitNo, ' ', '')) AND cIsActive = 'N'", PmsKitActivationDTO).ToString();
        }

        /// <summary>The kits of the project that were activated, by whom and when.</summary>
        public DataTable KitActivation_Audit(PmsKitActivationDTO PmsKitActivationDTO)
        {
            // The LEFT JOIN keeps an activation whose user has no Pms_UserMst row, with a null
            // vUserName.
            return DataAccess.ExecuteDataTable("SELECT k.vKitNo, k.nProductNo, k.iActivatedBy, u.vUserName, k.dActivatedOn FROM StudyProductKitCreationDtl k LEFT JOIN Pms_UserMst u ON u.iUserId = k.iActivatedBy WHERE k.vWorkSpaceID = @vWorkSpaceID AND k.dActivatedOn IS NOT NULL ORDER BY k.dActivatedOn, k.nKitCreationNo", PmsKitActivationDTO);
        }
    }
}
