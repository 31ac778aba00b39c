/*
 * Exposes scope master data. Two POST actions save a posted scope DTO through PmsScopeMasterRepo,
 * and a GET returns the scope-wise project rows.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinessOperation_LCS.Repository;
using BusinessDTO_LCS;
using System.Data;
using Newtonsoft.Json;

namespace Services_LCS.Controllers
{
    public class PmsScopeMasterController : ApiController
    {
        PmsScopeMasterRepo _ObjPmsScopeMasterRepo;
        public PmsScopeMasterController()
        {
            _ObjPmsScopeMasterRepo = new PmsScopeMasterRepo();
        }
      
        [HttpPost]
        public string InsertDataUserMaster(PmsScopeMasterDTO ObjPmsScopeMasterDTO)
        {

            // Calls Insert_UpdateScopeMaster; a null string from it becomes 404 Not Found.
            string ObjPmsScopeMaster = _ObjPmsScopeMasterRepo.Insert_UpdateScopeMaster(ObjPmsScopeMasterDTO);
            if (ObjPmsScopeMaster == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjPmsScopeMaster;
        }



        /// <summary>
        /// The repository's DataTable is wrapped in a 200 response without a check, so an empty
        /// table still returns OK.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetScopeData()
        {
            DataTable dtblScope = _ObjPmsScopeMasterRepo.GetScopeWiseProject();
            return Request.CreateResponse(HttpStatusCode.OK, dtblScope);
        }

        [HttpPost]
        public HttpResponseMessage InsertUpdateScopeMaster([FromBody]PmsScopeMasterDTO ObjPmsScopeMaster)
        {
            // Unlike InsertDataUserMaster, this save returns the table from UpdateScopeWiseProject
            // rather than a message string.
            DataTable dtblScope = _ObjPmsScopeMasterRepo.UpdateScopeWiseProject(ObjPmsScopeMaster);
            return Request.CreateResponse(HttpStatusCode.OK, dtblScope);
        }
    }
}
