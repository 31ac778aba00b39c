/*
 * Saves site master records and reads site child counts and user activity through one
 * PmsSiteMasterRepo per controller. Only save_SiteMaster maps a null result to 404 Not Found; the
 * user-activity actions return the repository's string as it is.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsSiteMasterController : ApiController
    {

        PmsSiteMasterRepo _ObjPmsSiteMasterRepo = new PmsSiteMasterRepo();

        [HttpPost]
        public string save_SiteMaster(PmsSiteMasterDTO ObjPmsSiteMasterDTO)
        {
            string ObjPmsSiteMaster = _ObjPmsSiteMasterRepo.save_SiteMaster(ObjPmsSiteMasterDTO);
            if (ObjPmsSiteMaster == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjPmsSiteMaster;
        }

        /// <summary>
        /// id is a simple type, so Web API binds it from the URI; the repository's count goes back
        /// as the body.
        /// </summary>
        [HttpGet]
        public int GetSiteChildCount(int id)
        {
            int iSiteChildCount = _ObjPmsSiteMasterRepo.GetSiteChildCount(id);
            return iSiteChildCount;
        }

        /// <summary>
        /// Reads activity through a POST, taking the PmsGet_UserActivity filter from the request
        /// body.
        /// </summary>
        [HttpPost]
        public string UserActivity(PmsGet_UserActivity ObjGet_UserActivity)
        {
            string UserActivity = _ObjPmsSiteMasterRepo.Get_UserActivity(ObjGet_UserActivity);
            return UserActivity;
        }

        [HttpPost]
        public String SaveUserActivity(PmsSave_UserActivity ObjPmsSave_UserActivity)
        {
            string SaveUserActivity = _ObjPmsSiteMasterRepo.Save_UserActivity(ObjPmsSave_UserActivity);
            return SaveUserActivity;
        }
    }
}
