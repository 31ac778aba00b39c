/*
 * Serves storage location data and per-user location rights over HTTP, delegating each action to a
 * PmsStorageLOCMasterRepo built in the constructor. Read actions wrap the repository's DataTable
 * in a 200 response or return a user list directly. Write actions return the repository's string
 * and turn a null result into 404 Not Found. Location queries take the location id from the URI,
 * and the rights queries also take a user number.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsStorageLocationController : ApiController
    {

        PmsStorageLOCMasterRepo _PmsStorageLOCMasterRepo;
        public PmsStorageLocationController()
        {
            _PmsStorageLOCMasterRepo = new PmsStorageLOCMasterRepo();
        }

        /// <summary>
        /// [FromUri] fills the DTO's properties from the query string, so the filters travel in the
        /// URL of this GET instead of in a body.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage AllStorageLocationData([FromUri]PmsStorageLocationDTO ObjStorageLocation)
        {
            DataTable dtStorageLocation = _PmsStorageLOCMasterRepo.GetAllPmsStorageMaster(ObjStorageLocation);
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageLocation);
        }

        [HttpGet]
        public HttpResponseMessage GetSelectStorageLocationData(string id)
        {
            DataTable dtStorageLocation = _PmsStorageLOCMasterRepo.GetSelectPmsStorageMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageLocation);
        }

        [HttpGet]
        public HttpResponseMessage GetAllStorageLocationMst()
        {
            DataTable dtStorageLocation = _PmsStorageLOCMasterRepo.GetAllLocationMasterRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageLocation);
        }

        [HttpGet]
        public HttpResponseMessage GetAuditTrailData(string id)
        {
            DataTable dtpmsAuditTrail = _PmsStorageLOCMasterRepo.GetSelectStorageAuditData(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtpmsAuditTrail);
        }

        /// <summary>
        /// Returns the repository's message; a null result from InsertPMSDataStorage is reported as
        /// 404 Not Found rather than as an empty string.
        /// </summary>
        [HttpPost]
        public string InsertEditPmsStorageLocation([FromBody] PmsStorageLocationDTO ObjStorageLocation)
        {
            string ObjPmsStorageLocationMaster = _PmsStorageLOCMasterRepo.InsertPMSDataStorage(ObjStorageLocation);
            if (ObjPmsStorageLocationMaster == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjPmsStorageLocationMaster;
        }

        /// <summary>
        /// Returns the repository's sequence unchanged; Web API serializes it with the
        /// content-negotiated formatter.
        /// </summary>
        [HttpGet]
        public IEnumerable<UserList> GetUserListData()
        {
            IEnumerable<UserList> lstUser = _PmsStorageLOCMasterRepo.GetUserList();
            return lstUser;
        }
        /// <summary>
        /// Adds rights for a user through InsertUserRightsData; a null result becomes 404 Not
        /// Found, as in PostEditUserRights.
        /// </summary>
        [HttpPost]
        public string PostAddUserRights([FromBody] UserRights ObjStorageLocation)
        {
            string ObjAddUserData = _PmsStorageLOCMasterRepo.InsertUserRightsData(ObjStorageLocation);
            if (ObjAddUserData == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjAddUserData;
        }

        /// <summary>
        /// id and iUserNo are simple types, so Web API binds both from the URI rather than the
        /// body.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetUserRightsDataListByLctnNo(string id, int iUserNo)
        {
            DataTable dtUserRights = _PmsStorageLOCMasterRepo.GetUserRightsListByLctnNo(id, iUserNo);
            return Request.CreateResponse(HttpStatusCode.OK, dtUserRights);
        }

        /// <summary>
        /// Takes the same URI inputs as GetUserRightsDataListByLctnNo but calls
        /// GetUserRightsForLocation, returning its table with 200 OK.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetUserRightsForLctnData(string id, int iUserNo)
        {
            DataTable dtUserRights = _PmsStorageLOCMasterRepo.GetUserRightsForLocation(id, iUserNo);
            return Request.CreateResponse(HttpStatusCode.OK, dtUserRights);
        }

        /// <summary>
        /// Mirrors PostAddUserRights but calls EditUserRightsData, with the same null-to-404 rule.
        /// </summary>
        [HttpPost]
        public string PostEditUserRights([FromBody] UserRights ObjStorageLocation)
        {
            string ObjAddUserData = _PmsStorageLOCMasterRepo.EditUserRightsData(ObjStorageLocation);
            if (ObjAddUserData == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjAddUserData;
        }

        /// <summary>
        /// Looks up the menu rows for the profile id given in the URI through the location
        /// repository.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetProfileWiseMenu(string id)
        {
            DataTable dtProfileWiseMenu = _PmsStorageLOCMasterRepo.GetProfileWiseMenu(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtProfileWiseMenu);
        }


        #region InActive Location

        /// <summary>
        /// Takes no input; the repository's query decides which locations are returned as inactive.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetInActiveLocation()
        {
            DataTable dtStorageLocationMaster = _PmsStorageLOCMasterRepo.GetInActiveLocationMasterRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageLocationMaster);
        }

        #endregion

    }
}
