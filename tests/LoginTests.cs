/*
 * Drives sign-in through the login controller for users inserted straight into Pms_UserMst. Each
 * user's password Old@123 is stored as a Base64 SHA-256 digest. The tests cover one-time codes for
 * MFA users, password change, blocking after repeated failures with a reset once a login is
 * recorded, storage locations granted to a user, and a directory bind. Login builds the request
 * each check sends, AddUser creates a user and returns its new id, and Users counts the rows in a
 * JSON answer.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using Services_ELROLIA.Controllers;
using Services_LCS.Controllers;
using System.Data;
using System.Linq;
using Xunit;
using static Tests.TestDatabase;

namespace Tests
{
    [Collection("db")]
    public class LoginTests
    {
        static LoginDetails Login(string user, string password, string otp = null)
        {
            return new LoginDetails { vUserName = user, vUserTypeCode = "PHA", vLoginPass = password, vOTP = otp };
        }

        /// <summary>
        /// The mfa flag fills both isMFASms and isMFAEmail, and the user name also serves as the
        /// mail prefix. LAST_INSERT_ID in the same batch returns the generated iUserId, which
        /// ExecuteScalar hands back.
        /// </summary>
        static int AddUser(string name, string mfa)
        {
            return System.Convert.ToInt32(DataAccess.ExecuteScalar("INSERT INTO Pms_UserMst (vUserName, vLoginPass, vUserTypeCode, vEmailId, vPhoneNo, isMFASms, isMFAEmail) VALUES (@name, TO_BASE64(UNHEX(SHA2('Old@123', 256))), 'PHA', @mail, '9000000002', @mfa, @mfa); SELECT LAST_INSERT_ID();", new { name, mail = name + "@localhost", mfa }));
        }

        /// <summary>
        /// A matched login answers with a JsonResult whose Data is a DataTable of the user, and a
        /// refused one with no rows, so the count is 1 or 0. An answer of another type throws
        /// InvalidCastException.
        /// </summary>
        static int Users(object answer) => ((DataTable)((System.Web.Mvc.JsonResult)answer).Data).Rows.Count;

        [Fact]
        public void OtpIsSentAndStoredAndTheLoginNeedsIt()
        {
            int id = AddUser("otp.user", "Y");
            var controller = Api<PmsLoginController>();
            controller.GetOTP("otp.user", "PHA");
            string otp = (string)Rows(controller.GetUserOTPInfo(id.ToString())).Single()["vOTP"];
            Assert.Matches("^[0-9]{6}$", otp);
            Assert.Equal("Y", (string)Rows(controller.GetUserprofile(id.ToString())).Single()["isMFAEmail"]);

            Assert.Equal(1, Users(controller.PostLoginAuthentication_2MFA(Login("otp.user", "Old@123", otp))));
            // The wrong code always differs from the real one: if the issued code happens to be
            // 123456, 654321 is sent instead.
            Assert.Equal(0, Users(controller.PostLoginAuthentication_2MFA(Login("otp.user", "Old@123", otp == "123456" ? "654321" : "123456"))));
        }

        [Fact]
        public void PasswordChangeMakesTheOldOneFail()
        {
            int id = AddUser("pwd.user", "N");
            var controller = Api<PmsLoginController>();
            Assert.Equal(1, Users(controller.PostLoginAuthentication(Login("pwd.user", "Old@123"))));

            Api<PmsChangePwdController>().Insert_ChangePassword(new BusinessDTO_ELROLIA.ChangePasswordData { iUserId = id, vNewPassword = "New@456" });
            Assert.Equal(0, Users(controller.PostLoginAuthentication(Login("pwd.user", "Old@123"))));
            Assert.Equal(1, Users(controller.PostLoginAuthentication(Login("pwd.user", "New@456"))));
        }

        [Fact]
        public void ThreeFailuresBlockAndALoginIsRecorded()
        {
            int id = AddUser("blocked.user", "N");
            var controller = Api<PmsLoginController>();
            controller.AssingLoginFailureDetails(Login("blocked.user", ""));
            // The second failure still leaves the account open and the third blocks it, so three
            // failures trigger the block.
            Assert.Equal("N", controller.AssingLoginFailureDetails(Login("blocked.user", "")).Rows[0]["cIsBlocked"]);
            Assert.Equal("Y", controller.AssingLoginFailureDetails(Login("blocked.user", "")).Rows[0]["cIsBlocked"]);
            Assert.Equal("Y", controller.ValidateBlockedData(Login("blocked.user", "")).Rows[0]["cIsBlocked"]);

            Assert.Equal(id, controller.save_UserLoginDetails(new LoginDetails { iUserId = id, vIPAddress = "127.0.0.1" }).Rows[0]["iUserId"]);
            // Recording a login for the user is expected to reset its failure counter to zero.
            Assert.Equal(0, controller.ValidateBlockedData(Login("blocked.user", "")).Rows[0]["iLoginFailure"]);
        }

        [Fact]
        public void UserLocationsAreThoseWithRights()
        {
            int id = AddUser("store.user", "N");
            var locations = Api<PmsStorageLocationController>();
            string location = locations.InsertEditPmsStorageLocation(new PmsStorageLocationDTO { vStorageLocationName = "Login store" });
            locations.PostAddUserRights(new UserRights { nStorageLocationNo = int.Parse(location), iUserNo = id, cView = "Y" });
            Assert.Equal("Login store", (string)Rows(Api<PmsLoginController>().GetUserLocation(id.ToString())).Single()["vStorageLocationName"]);
        }

        [Fact]
        public void DirectorySignInBindsWithTheGivenPassword()
        {
            var controller = Api<PmsLoginController>();
            Assert.Equal("true", Value(controller.GetADStatus("cn=admin,dc=pms,dc=local", "adminpwd")));
            Assert.Equal("false", Value(controller.GetADStatus("cn=admin,dc=pms,dc=local", "wrong")));
        }
    }
}
