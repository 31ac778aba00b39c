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

        [HttpGet]
        public HttpResponseMessage AllStorageLocationData([FromUri]PmsStorageLocationDTO ObjStorageLocation)
        {
            DataTable dtblStudy = _PmsStorageLOCMasterRepo.GetAllPmsStorageMaster(ObjStorageLocation);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

        [HttpGet]
        public HttpResponseMessage GetSelectStorageLocationData(string id)
        {
            DataTable dtblStudy = _PmsStorageLOCMasterRepo.GetSelectPmsStorageMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

        [HttpGet]
        public HttpResponseMessage GetAllStorageLocationMst()
        {
            DataTable dtblStudy = _PmsStorageLOCMasterRepo.GetAllLocationMasterRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

        [HttpGet]
        public HttpResponseMessage GetAuditTrailData(string id)
        {
            DataTable dtblStudy = _PmsStorageLOCMasterRepo.GetSelectStorageAuditData(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

        [HttpPost]
        public string InsertEditPmsStorageLocation([FromBody] PmsStorageLocationDTO ObjStorageLocation)
        {
            string ObjPmsAuditTrailMaster = _PmsStorageLOCMasterRepo.InsertPMSDataStorage(ObjStorageLocation);
            if (ObjPmsAuditTrailMaster == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjPmsAuditTrailMaster;
        }

        [HttpGet]
        public IEnumerable<UserList> GetUserListData()
        {
            IEnumerable<UserList> dtblStudy = _PmsStorageLOCMasterRepo.GetUserList();
            return dtblStudy;
        }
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

        [HttpGet]
        public HttpResponseMessage GetUserRightsDataListByLctnNo(string id, int iUserNo)
        {
            DataTable dtblStudy = _PmsStorageLOCMasterRepo.GetUserRightsListByLctnNo(id, iUserNo);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

        [HttpGet]
        public HttpResponseMessage GetUserRightsForLctnData(string id, int iUserNo)
        {
            string location = Convert.ToString(id);
            DataTable dtblStudy = _PmsStorageLOCMasterRepo.GetUserRightsForLocation(location, iUserNo);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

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

        [HttpGet]
        public HttpResponseMessage GetProfileWiseMenu(string id)
        {
            DataTable dtStudySite = _PmsStorageLOCMasterRepo.GetProfileWiseMenu(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtStudySite);
        }


        #region InActive Location

        [HttpGet]
        public HttpResponseMessage GetInActiveLocation()
        {
            DataTable dtStorageLocationMaster = _PmsStorageLOCMasterRepo.GetInActiveLocationMasterRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageLocationMaster);
        }

        #endregion

    }
}
