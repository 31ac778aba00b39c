/*
 * Web API controller that hands a posted ChangePasswordData to a PmsChangePwd instance created in
 * its constructor. It returns the DataSet produced inside a 200 OK response, so any result,
 * including a null one, comes back with status OK and callers read the outcome from the returned
 * tables.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Data;
using BusinessDTO_ELROLIA;
using BusinessOperation_ELROLIA.Repository;

namespace Services_ELROLIA.Controllers
{
    public class PmsChangePwdController : ApiController
    {
        PmsChangePwd objPmsChangePwd;

        public PmsChangePwdController()
        {
            objPmsChangePwd = new PmsChangePwd();
        }

        #region "Insert Change Password"
        /// <summary>
        /// Insert Change Password
        /// </summary>
        /// <param name="_PmsChangePasswordDTO"></param>
        /// <returns></returns>
        public HttpResponseMessage Insert_ChangePassword([FromBody] ChangePasswordData _PmsChangePasswordDTO)
        {
            DataSet dt = objPmsChangePwd.Insert_ChangePassword(_PmsChangePasswordDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion
    }
}
