/*
 * Inserts or edits storage types, and reads them and their audit trail, through a
 * PmsStorageTypeMasterRepo made in the constructor.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsStorageTypeController : ApiController
    {

        PmsStorageTypeMasterRepo _PmsStorageTypeMasterRepo;
        public PmsStorageTypeController()
        {
            _PmsStorageTypeMasterRepo = new PmsStorageTypeMasterRepo();
        }

        [HttpPost]
        public string InsertEditStorageType([FromBody] PmsStorageTypeDTO ObjPmsStorageType)
        {
            // The repository's string is returned as it is; this action has no null-to-404 rule.
            string ObjPmsStorageTypeMaster = _PmsStorageTypeMasterRepo.InsertEditStorageType(ObjPmsStorageType);
            return ObjPmsStorageTypeMaster;
        }

        [HttpGet]
        public HttpResponseMessage GetStoragetype(string id)
        {
            // The id from the URI is passed to the repository as is, and an empty table still
            // yields 200 OK.
            DataTable dtStorageType = _PmsStorageTypeMasterRepo.GetStorageTypeMasterRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtStorageType);
        }
        [HttpGet]
        public HttpResponseMessage GetStorageTypeAuditTrail(string id)
        {
            // Audit rows for the id given in the URI come back in a 200 response.
            DataTable dtpmsAuditTrail = _PmsStorageTypeMasterRepo.GetStorageTypeAuditMasterRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtpmsAuditTrail);
        }
    }
}
