/*
 * Login request fields: user id and name, vLoginPass, vUserTypeCode, vOTP and vIPAddress, all
 * strings except the id. ELROLIA's LoginDetails inherits them.
 */
namespace BusinessDTO_LCS
{
    public class LoginDetails
    {
        public int iUserId { get; set; }
        public string vUserName { get; set; }
        public string vLoginPass { get; set; }
        public string vUserTypeCode { get; set; }
        public string vOTP { get; set; }
        public string vIPAddress { get; set; }
    }
}
