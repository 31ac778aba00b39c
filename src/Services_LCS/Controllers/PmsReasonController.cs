using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    /// <summary>
    /// Service Layer for PMS Reason
    /// </summary>
    public class PmsReasonController : ApiController
    {
        private PmsReasonMstRepo _PmsReasonMstRepo;
        /// <summary>
        /// The repository is created per request, since Web API creates a new controller for each
        /// call.
        /// </summary>
        public PmsReasonController()
        {
            _PmsReasonMstRepo = new PmsReasonMstRepo();
        }
        public string PostAddUpdateReasonData([FromBody]PmsReasonMstDTO objReasonMst)
        {
            var response = _PmsReasonMstRepo.InsertPmsReasonRepocitory(objReasonMst);
            // A null result from the save is reported as 404, while any non-null string, including
            // an empty one, is returned as success.
            if (response == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return response;
        }
        //Begin Code To Get The Audit Trail of the Reason Master 
        public System.Net.Http.HttpResponseMessage GetAuditTrailData(string id)
        {
            DataTable dt = _PmsReasonMstRepo.GetAuditTrailMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End Code To Get The Audit Trail of the Reason Master
        //Begin To Get All Savced Reason Data
        public System.Net.Http.HttpResponseMessage AllReasonData(PmsReasonMstDTO objReasonMst)
        {
            DataTable dt = _PmsReasonMstRepo.GetReasonMaster(objReasonMst);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        /// <summary>
        /// Public methods on an ApiController are treated as actions by Web API, so this raw
        /// DataTable variant is reachable too.
        /// </summary>
        public DataTable GetAllReasonDataTable([FromUri]PmsReasonMstDTO objReasonMst)
        {
            DataTable dt = _PmsReasonMstRepo.GetReasonMaster(objReasonMst);
            return dt;
        }
        //End To Get All Savced Reason Data
        //Begin To Get OperationType For Bind DropDowm
        public DataTable GetOperationTypeDataTable()
        {
            DataTable dt = _PmsReasonMstRepo.GetOperationDetail();
            return dt;
        }
        //End To Get OperationType For Bind DropDowm
        //Begin To Get Select Reason Master Screen Data
        public System.Net.Http.HttpResponseMessage GetSelectReasonData(string id)
        {
            // The id is passed to the repository as an unchecked string.
            DataTable dt = _PmsReasonMstRepo.GetAllReasonDataMasterIDWise(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End To Get Select Reason Master Screen Data
    }
}
