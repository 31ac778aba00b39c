/*
 * Handles login and multi-factor steps: profile, user, location and OTP lookups, password and AD
 * checks, blocked-account and login-failure records, all through one PmsLoginMstRepo. GetOTP is
 * the only action with its own logic: it finds the user, builds a six-digit code, sends it by SMS
 * and/or e-mail depending on the user's MFA flags, and only then stores it with Insert_Otp so
 * later calls such as GetUserOTPInfo can check it. The other actions pass their input to the
 * repository and return its DataTable or string, either wrapped in a 200 response or inside an MVC
 * JsonResult.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Threading;
using System.Web.Http;
using System.Web.Mvc;
using System.Text;
using Utility_LCS;
using System.Configuration;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Services_LCS.Controllers
{
    public class PmsLoginController : ApiController
    {
        private PmsLoginMstRepo _PmsLoginMstRepo;

        public PmsLoginController()
        {

            _PmsLoginMstRepo = new PmsLoginMstRepo();
        }

        /// <summary>
        /// Returns a fixed two-item array and does not touch the repository.
        /// </summary>
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        public HttpResponseMessage GetUserprofile(string id)
        {
            DataTable objdata = _PmsLoginMstRepo.GetProfile(id);
            return Request.CreateResponse(HttpStatusCode.OK, objdata);
        }

        /// <summary>
        /// Both arguments select the user and the SMS gateway settings; when no user row matches,
        /// the call returns 404 and no code is created or stored.
        /// </summary>
        public HttpResponseMessage GetOTP(string usernameotp, string usertypecode)
        {
            string as_EmailID = String.Empty;
            string as_Mobile = String.Empty;
            string as_SMSURL = String.Empty;

            string as_SMSUser = String.Empty;
            string as_SMSPwd = String.Empty;
            string as_SMSSender = String.Empty;
            string as_WebUrl = String.Empty;

            DataTable dt_userinfo = _PmsLoginMstRepo.GetUser(usernameotp, usertypecode);
            if (dt_userinfo.Rows.Count == 0)
                return Request.CreateResponse(HttpStatusCode.NotFound);

            //Generate OTP

            const string allowedChars = "1234567890";

            // The ten digits are doubled to 20 characters, so each digit appears twice and the
            // modulo below still gives every digit the same chance.
            string chars = allowedChars;
            chars += allowedChars;

            RandomNumberGenerator rnd = RandomNumberGenerator.Create();

            int length = 6;

            string forReturn = string.Empty;

            // Builds six characters; the inner loop repeats until it draws a digit not already in
            // forReturn, so the code holds six distinct digits, e.g. "530182" but never "551234".
            for (int i = 0; i <= length - 1; i++)
            {
                string next = string.Empty;

                // next starts empty and IndexOf of an empty string returns 0, so the loop always
                // draws at least once per position.
                while (!(forReturn.IndexOf(next) == -1))
                {
                    byte[] randomBytes = new byte[4];
                    rnd.GetBytes(randomBytes);
                    // Four bytes from the cryptographic generator become an unsigned 32-bit
                    // number, reduced modulo 20 to pick a position in chars.
                    int index = (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)chars.Length);
                    next = chars[index].ToString();
                }

                forReturn += next;
            }
            rnd.Dispose();
            
            string otp=forReturn;
            // Only the first matching user row is used for the id, phone and e-mail address.
            string as_UserId = Convert.ToString(dt_userinfo.Rows[0]["iuserId"]);
            as_Mobile = Convert.ToString(dt_userinfo.Rows[0]["vPhoneNo"]);
            as_EmailID = Convert.ToString(dt_userinfo.Rows[0]["vEmailId"]);
            as_WebUrl = "https://www.vendor.example";
          
            //sms

            DataTable smsdetail = _PmsLoginMstRepo.GetSmsDetails(usernameotp,usertypecode);

             // The SMS step runs only when isMFASms is exactly "Y" and a phone number is present;
             // the gateway settings come from GetSmsDetails, and if that returns no rows they stay
             // empty strings.
             if (dt_userinfo.Rows[0]["isMFASms"].ToString() == "Y")
             {
                 if (as_Mobile != "")
                 {
                    
                     string TelemarktingSMS = otp + " Is your OTP. Kindly use this OTP to access SmartR. Please do not share with anyone. Contoso Labs " + as_WebUrl;


                     if (smsdetail.Rows.Count > 0)
                     {

                         as_SMSURL = Convert.ToString(smsdetail.Rows[0]["vSMSUrl"]);
                         as_SMSUser = Convert.ToString(smsdetail.Rows[0]["vSMSUser"]);
                         as_SMSPwd = Convert.ToString(smsdetail.Rows[0]["vSMSPwd"]);
                         as_SMSSender = Convert.ToString(smsdetail.Rows[0]["vSMSSender"]);
                     }
                     else
                     {

                     }

                     // The gateway is called with a GET whose query string carries the
                     // credentials, sender, destination number and message text; the response body
                     // is read and discarded.
                     string apicmd = as_SMSURL + "username=" + as_SMSUser + "&pass=" + as_SMSPwd + "&senderid=" + as_SMSSender + "&dest_mobileno=" + as_Mobile + "&message=" + TelemarktingSMS + "&response=Y";
                     // Any failure in the SMS call is caught and ignored, so the method goes on to
                     // the e-mail step and still stores the OTP.
                     try
                     {
                         HttpWebRequest httpreq = (HttpWebRequest)WebRequest.Create(apicmd);
                         using (HttpWebResponse httpresp = (HttpWebResponse)httpreq.GetResponse())
                         using (StreamReader sr = new StreamReader(httpresp.GetResponseStream()))
                         {
                             sr.ReadToEnd();
                         }
                     }
                     catch
                     {
                     }
                 }
             }
             else
             {
             }
            //email
           
             if (dt_userinfo.Rows[0]["isMFAEmail"].ToString() == "Y")
             {
                 // The e-mail step runs only when isMFAEmail is "Y" and an address exists; sender,
                 // password and host come from the SMTPMailfrom, SMTPMailFromPWD and SmtpClient
                 // app settings.
                 if (as_EmailID != "")
                 {
                     try
                     {
                            string SMTPMAILFROM = ConfigurationManager.AppSettings["SMTPMailfrom"];
                            string SMTPMAILFROMPWD = ConfigurationManager.AppSettings["SMTPMailFromPWD"];
                            string smtpHost = ConfigurationManager.AppSettings["SmtpClient"];
                         



                         SmtpClient smtp = new SmtpClient();
                         MailMessage message = new MailMessage();

                         smtp.UseDefaultCredentials = false;

                         smtp.Credentials = new System.Net.NetworkCredential(SMTPMAILFROM, SMTPMAILFROMPWD);
                         // Port 587 with EnableSsl set makes SmtpClient upgrade the connection
                         // with STARTTLS before authenticating.
                         smtp.Port = 587;

                         smtp.EnableSsl = true;

                        smtp.Host = smtpHost;

                         message.From = new MailAddress(SMTPMAILFROM);
                         message.To.Add(as_EmailID);
                         message.Subject = "one time access For Login";
                         message.IsBodyHtml = true;

                         // The body is HTML, so the OTP is shown in bold next to the requesting
                         // user name and the server's local time.
                         string EMAILSTR = "Dear User<br><br>" +
                             "We have sent you this email in response to reset your SmartR application password as per below details.<br><br>" +
                             "<span style=\"width:100%; text-align:center; font-family:Verdana; font-size:12px;margin-left: 270px\">one time access Details</span><br>" +
                        "--------------------------------------------------------------------------------------------<br>" +

                        "Requested By&ensp;&ensp;&ensp; : " + usernameotp + "<br>" +
                        "Requested Date &ensp;: " + DateTime.Now + "<br>" +
                        "OTP &ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp;&ensp; : <b>" + otp + "</b><br><br>" +

                        "--------------------------------------------------------------------------------------------<br>" +
                        "Please contact SmartR system administrator if you have not done this request.<br><br><br>" +
                        "<b>This is an auto generated mail, please do not reply on this email id.<b><br>";


                         message.Body = EMAILSTR;

                         // Sending is tried up to three times with 5 seconds between tries: a
                         // first failure sets the count to 1 and retries, a third failure
                         // rethrows, and break leaves the loop after a successful send.
                         int retryCount = 0;
                         using (smtp)
                         using (message)
                         while (retryCount < 3)
                         {
                             try
                             {
                                 smtp.Send(message);
                             }
                             catch (System.Exception)
                             {
                                 if (++retryCount == 3)
                                     throw;
                                 Thread.Sleep(5000);
                                 continue;
                             }
                             break;
                         }

                     }
                     catch (Exception)
                     {
                         throw;
                     }

                 }
                 else
                 {
                 }

             }
             else
             {
             }

             // Reached only if no e-mail exception escaped, so a failed e-mail after three tries
             // leaves the code unstored and the request ends in an error.
             _PmsLoginMstRepo.Insert_Otp(as_UserId, otp);

             // The OTP is never returned to the caller; the response is 200 with an empty string.
             return Request.CreateResponse(HttpStatusCode.OK, string.Empty); 
        
        }

        public HttpResponseMessage GetUserOTPInfo(string id)
        {
            DataTable objdata = _PmsLoginMstRepo.GetUserOTPInfo(id);
            return Request.CreateResponse(HttpStatusCode.OK, objdata);
        }

        public HttpResponseMessage GetUserLocation(string id)
        {
            DataTable objdata = _PmsLoginMstRepo.GetUserLocation(id);
            return Request.CreateResponse(HttpStatusCode.OK, objdata);
        }


        /// <summary>
        /// JsonResult comes from System.Web.Mvc here; the user DataTable is set as its Data and the
        /// object is returned as the action's result.
        /// </summary>
        public JsonResult PostLoginAuthentication(LoginDetails objLoginDetails)
        {
            DataTable dtUser = _PmsLoginMstRepo.LoginAuthentication(objLoginDetails);

            JsonResult jb = new JsonResult();
            jb.Data = dtUser;
            return jb;
        }

        /// <summary>
        /// Same wrapping as PostLoginAuthentication, calling the repository's second-factor login
        /// check instead.
        /// </summary>
        public JsonResult PostLoginAuthentication_2MFA(LoginDetails objLoginDetails)
        {
            DataTable dtUser = _PmsLoginMstRepo.LoginAuthentication_2MFA(objLoginDetails);

            JsonResult jb = new JsonResult();
            jb.Data = dtUser;
            return jb;
        }

        /// <summary>
        /// The blocked-account check, failure recording and login-detail saving each return the
        /// repository's DataTable unchanged.
        /// </summary>
        public DataTable ValidateBlockedData([FromBody]LoginDetails objLoginDetails)
        {
            return _PmsLoginMstRepo.ValidateBlockedData(objLoginDetails);
        }

        public DataTable AssingLoginFailureDetails([FromBody]LoginDetails objLoginDetails)
        {
            return _PmsLoginMstRepo.AssingLoginFailureDetails(objLoginDetails);
        }
        public DataTable save_UserLoginDetails([FromBody]LoginDetails objLoginDetails)
        {
            return _PmsLoginMstRepo.save_UserLoginDetails(objLoginDetails);
        }
        /// <summary>
        /// The user name and password arrive as action parameters and the repository's status
        /// string is returned as a 200 body.
        /// </summary>
        public HttpResponseMessage GetADStatus(string vUserName, string vLoginPass)
        {
            string retstr = _PmsLoginMstRepo.GetADStatus(vUserName, vLoginPass);
            return Request.CreateResponse(HttpStatusCode.OK, retstr);

        }

          
    }


}
