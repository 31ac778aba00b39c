/*
 * Password change as one batch: it updates the user's stored password and modify fields, then
 * selects the user's row, so the caller gets its new dModifyOn.
 */
using BusinessDTO_ELROLIA;
using System.Data;
using Utility_ELROLIA;

namespace BusinessOperation_ELROLIA.Repository
{
    public class PmsChangePwd
    {
        public DataSet Insert_ChangePassword(ChangePasswordData _PmsChangePasswordDTO)
        {
            // Only the output of Utilities.EncryptPassword is bound, never vNewPassword itself. An
            // unknown iUserId updates nothing, and the SELECT finds no row.
            return DataAccess.ExecuteDataSet("UPDATE Pms_UserMst SET vLoginPass = @vLoginPass, iModifyBy = @iModifyBy, dModifyOn = NOW() WHERE iUserId = @iUserId; SELECT iUserId, vUserName, vUserTypeCode, dModifyOn FROM Pms_UserMst WHERE iUserId = @iUserId;",
                new { vLoginPass = Utilities.EncryptPassword(_PmsChangePasswordDTO.vNewPassword), _PmsChangePasswordDTO.iModifyBy, _PmsChangePasswordDTO.iUserId });
        }
    }
}
