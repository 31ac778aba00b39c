/*
 * Reads and updates user records for login: profile lookups, OTP storage, failed-login counting
 * and blocking, login records, and a directory bind check. Passwords are compared in the form
 * Utilities.EncryptPassword yields, and the OTP login also needs the newest stored OTP to match.
 * AssingLoginFailureDetails raises the failure count that save_UserLoginDetails resets to 0.
 */
using BusinessDTO_LCS;
using System.Configuration;
using System.Data;
using System.DirectoryServices;
using Utility_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsLoginMstRepo
    {
        /// <summary>
        /// This is the shared column list for user lookups; it leaves out vLoginPass.
        /// </summary>
        const string UserColumns = "u.iUserId, u.vUserName, u.vUserTypeCode, t.vUserTypeName, u.vDeptName, u.vEmailId, u.vPhoneNo, u.vUserRole, u.isMFASms, u.isMFAEmail, u.cIsBlocked, u.iLoginFailure";
        /// <summary>
        /// The LEFT JOIN keeps users whose type code has no UserTypeMst row, with vUserTypeName
        /// null; the trailing space lets a WHERE follow.
        /// </summary>
        const string UserTables = " FROM Pms_UserMst u LEFT JOIN UserTypeMst t ON t.vUserTypeCode = u.vUserTypeCode ";

        public DataTable GetProfile(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT " + UserColumns + UserTables + "WHERE u.iUserId = @id", new { id });
        }

        public DataTable GetUser(string usernameotp, string usertypecode)
        {
            // A match needs both the name and the user type.
            return DataAccess.ExecuteDataTable("SELECT " + UserColumns + UserTables + "WHERE u.vUserName = @usernameotp AND u.vUserTypeCode = @usertypecode", new { usernameotp, usertypecode });
        }

        /// <summary>The stored form of user iUserId's password; "" for no such user.</summary>
        public string GetLoginPass(int iUserId)
        {
            // A missing user makes ExecuteScalar return null, which Convert.ToString turns into
            // "".
            return System.Convert.ToString(DataAccess.ExecuteScalar("SELECT vLoginPass FROM Pms_UserMst WHERE iUserId = @iUserId", new { iUserId }));
        }

        public DataTable GetSmsDetails(string usernameotp, string usertypecode)
        {
            // Only the first settings row is read.
            return DataAccess.ExecuteDataTable("SELECT vSMSUrl, vSMSUser, vSMSPwd, vSMSSender FROM PmsSmsSetting LIMIT 1");
        }

        public DataSet Insert_Otp(string iUserId, string otp)
        {
            // LAST_INSERT_ID is per connection and the batch runs on one connection, so the SELECT
            // returns the row just inserted. The INSERT gives no result set, which leaves one
            // table.
            return DataAccess.ExecuteDataSet("INSERT INTO PmsUserOtp (iUserId, vOTP, dCreatedOn) VALUES (@iUserId, @otp, NOW()); SELECT * FROM PmsUserOtp WHERE nOtpNo = LAST_INSERT_ID();", new { iUserId, otp });
        }

        public DataTable GetUserOTPInfo(string id)
        {
            // The newest OTP is the one with the highest nOtpNo.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsUserOtp WHERE iUserId = @id ORDER BY nOtpNo DESC LIMIT 1", new { id });
        }

        public DataTable GetUserLocation(string id)
        {
            // Returns the user's rights rows, each with its storage location; cAdd, cEdit and
            // cView apply per location.
            return DataAccess.ExecuteDataTable("SELECT l.*, r.cAdd, r.cEdit, r.cView FROM PmsUserRights r JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = r.nStorageLocationNo WHERE r.iUserNo = @id ORDER BY l.nStorageLocationNo", new { id });
        }

        /// <summary>The user whose name, user type and password match; no rows when they don't.</summary>
        public DataTable LoginAuthentication(LoginDetails objLoginDetails)
        {
            // The typed password is encrypted first because the stored form is what gets compared.
            return DataAccess.ExecuteDataTable("SELECT " + UserColumns + UserTables + "WHERE u.vUserName = @vUserName AND u.vUserTypeCode = @vUserTypeCode AND u.vLoginPass = @vLoginPass",
                new { objLoginDetails.vUserName, objLoginDetails.vUserTypeCode, vLoginPass = Utilities.EncryptPassword(objLoginDetails.vLoginPass) });
        }

        /// <summary>As LoginAuthentication, when the OTP last stored for the user also matches.</summary>
        public DataTable LoginAuthentication_2MFA(LoginDetails objLoginDetails)
        {
            // The subquery picks the newest OTP. With no OTP stored it yields NULL, the comparison
            // is not true and no row comes back; the same happens when an older OTP is given.
            return DataAccess.ExecuteDataTable("SELECT " + UserColumns + UserTables + "WHERE u.vUserName = @vUserName AND u.vUserTypeCode = @vUserTypeCode AND u.vLoginPass = @vLoginPass AND @vOTP = (SELECT o.vOTP FROM PmsUserOtp o WHERE o.iUserId = u.iUserId ORDER BY o.nOtpNo DESC LIMIT 1)",
                new { objLoginDetails.vUserName, objLoginDetails.vUserTypeCode, vLoginPass = Utilities.EncryptPassword(objLoginDetails.vLoginPass), objLoginDetails.vOTP });
        }

        public DataTable ValidateBlockedData(LoginDetails objLoginDetails)
        {
            return DataAccess.ExecuteDataTable("SELECT iUserId, vUserName, cIsBlocked, iLoginFailure FROM Pms_UserMst WHERE vUserName = @vUserName AND vUserTypeCode = @vUserTypeCode", objLoginDetails);
        }

        /// <summary>Counts a failed login; the third failure in a row blocks the user.</summary>
        public DataTable AssingLoginFailureDetails(LoginDetails objLoginDetails)
        {
            // MySQL applies single-table UPDATE assignments left to right, so IF sees the raised
            // count: going from 2 to 3 sets cIsBlocked to 'Y'. The returned table shows the new
            // count and flag.
            DataAccess.ExecuteNonQuery("UPDATE Pms_UserMst SET iLoginFailure = iLoginFailure + 1, cIsBlocked = IF(iLoginFailure >= 3, 'Y', cIsBlocked) WHERE vUserName = @vUserName AND vUserTypeCode = @vUserTypeCode", objLoginDetails);
            return ValidateBlockedData(objLoginDetails);
        }

        /// <summary>Records a login (which ends the run of failures) and returns the record.</summary>
        public DataTable save_UserLoginDetails(LoginDetails objLoginDetails)
        {
            // ExecuteDataTable keeps the last result set, so only the new PmsUserLoginDetails row
            // comes back; LAST_INSERT_ID refers to that INSERT.
            return DataAccess.ExecuteDataTable("UPDATE Pms_UserMst SET iLoginFailure = 0 WHERE iUserId = @iUserId; INSERT INTO PmsUserLoginDetails (iUserId, vIPAddress, dLoginOn) VALUES (@iUserId, @vIPAddress, NOW()); SELECT * FROM PmsUserLoginDetails WHERE nLoginNo = LAST_INSERT_ID();", objLoginDetails);
        }

        /// <summary>Whether the directory that Web.config's ADPath names accepts this name and password.</summary>
        public string GetADStatus(string vUserName, string vLoginPass)
        {
            try
            {
                // RefreshCache forces a bind with the given name and password, which throws when
                // the directory rejects them.
                using (DirectoryEntry entry = new DirectoryEntry(ConfigurationManager.AppSettings["ADPath"], vUserName, vLoginPass))
                    entry.RefreshCache();
                return "true";
            }
            catch (System.Exception)
            {
                // Any exception, such as a missing ADPath or an unreachable directory, gives
                // "false".
                return "false";
            }
        }
    }
}
