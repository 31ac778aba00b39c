/*
 * Reads storage locations, storage types, storage areas and their audit trail, and inserts or
 * edits storage areas, all through one PmsStorageAreaRepo per controller. Every GET wraps the
 * repository's DataTable in a 200 response without checking it, so empty results still return OK.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsStorageAreaController : ApiController
    {
        PmsStorageAreaRepo _PmsStorageArea;
        public PmsStorageAreaController()
        {
            _PmsStorageArea = new PmsStorageAreaRepo();
        }

        [HttpGet]
        public HttpResponseMessage GetStorageLocation()
        {
            DataTable dtStorageLocation = _PmsStorageArea.GetStorageLocationRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageLocation);
        }

        /// <summary>
        /// Passes the URI id to GetStorageAreaRepo and returns that table.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetStorageType(string id)
        {
            DataTable dtStorageType = _PmsStorageArea.GetStorageAreaRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageType);
        }

        [HttpPost]
        public string InsertEditPmsStorageArea([FromBody] PmsStorageAreaDTO ObjPmsStorageArea)
        {
            // Returns the repository's string unchanged; this action has no null-to-404 rule.
            string ObjPmsStorageAreaMaster = _PmsStorageArea.InsertEditStorageArearepo(ObjPmsStorageArea);
            return ObjPmsStorageAreaMaster;
        }

        /// <summary>
        /// [FromUri] lets the list filter come from query-string values that match the DTO's
        /// property names.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage AllStorageArea([FromUri]PmsStorageAreaDTO ObjPmsStorageArea)
        {
            DataTable dtStorageArea = _PmsStorageArea.GetStorageAreaMasterRepo(ObjPmsStorageArea);
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageArea);
        }

        [HttpGet]
        public HttpResponseMessage GetAuditTrail(string id)
        {
            DataTable dtpmsAuditTrail = _PmsStorageArea.GetStorageAreaAuditTrail(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtpmsAuditTrail);
        }

        //To Get Location Type
        [HttpGet]
        public HttpResponseMessage GetLocationType(string id)
        {
            DataTable _objDt = _PmsStorageArea.GetLocationTypeRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, _objDt);
        }

        /// <summary>
        /// Fetches storage data for the id in the URI through GetAllStorageDataMasterIDWise.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetSelectStorageData(string id)
        {
            DataTable dtStorageArea = _PmsStorageArea.GetAllStorageDataMasterIDWise(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageArea);
        }


    }
}
