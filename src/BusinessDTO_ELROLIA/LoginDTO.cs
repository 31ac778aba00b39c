/*
 * Login details reused from BusinessDTO_LCS, plus a password change whose vNewPassword goes
 * through Utilities.EncryptPassword before saving.
 */
namespace BusinessDTO_ELROLIA
{
    public class LoginDetails : BusinessDTO_LCS.LoginDetails { }

    public class ChangePasswordData
    {
        public int iUserId { get; set; }
        public string vNewPassword { get; set; }
        public int iModifyBy { get; set; }
    }
}
