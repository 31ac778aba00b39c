/*
 * Serves project numbers, protocol and site data, product batches, product names, audit trails and
 * transfer data for product batches, each through one PmsProductBatchMasterRepo. Read actions take
 * their keys as strings and wrap the repository's DataTable in a 200 response. The insert/edit
 * action is the only one that maps a repository result to an HTTP error.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace Services_LCS.Controllers
{



    public class PmsProductBatchController : ApiController
    {

        /// <summary>
        /// Created in the constructor and used by every action in this controller.
        /// </summary>
        private PmsProductBatchMasterRepo _PmsProductBatchMasterRepo;

        public PmsProductBatchController()
        {
            _PmsProductBatchMasterRepo = new PmsProductBatchMasterRepo();
        }

        //Project_No

        public HttpResponseMessage GetProjectNo(string id, string projectno, string typecode)
        {
            DataTable getprojectno = _PmsProductBatchMasterRepo.GetProjectNoMaster(id, projectno, typecode);
            return Request.CreateResponse(HttpStatusCode.OK, getprojectno);
        }

        public HttpResponseMessage GetProjectNo_New(string id, string projectno, string typecode)
        {
            DataTable getprojectno = _PmsProductBatchMasterRepo.GetProjectNoMaster_New(id, projectno, typecode);
            return Request.CreateResponse(HttpStatusCode.OK, getprojectno);
        }

        /// <summary>
        /// Both protocol-and-site actions take a study code; the ByView action calls a different
        /// repository method, so the two can return different rows for the same code.
        /// </summary>
        public HttpResponseMessage GetProtocolAndSiteByView(string vStudyCode)
        {
            DataTable getprotocolandsite = _PmsProductBatchMasterRepo.GetProtocolAndSiteByView(vStudyCode);
            return Request.CreateResponse(HttpStatusCode.OK, getprotocolandsite);
        }

        public HttpResponseMessage GetProtocolAndSite(string vStudyCode)
        {
            DataTable getprotocolandsite = _PmsProductBatchMasterRepo.GetProtocolAndSite(vStudyCode);
            return Request.CreateResponse(HttpStatusCode.OK, getprotocolandsite);
        }

        public HttpResponseMessage GetAllProductBatchData(string id)
        {
            DataTable getproductbatch = _PmsProductBatchMasterRepo.GetAllProductBatchDataMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getproductbatch);
        }

        public HttpResponseMessage GetProductNameProductBatch(string id)
        {
            DataTable getproductbatch = _PmsProductBatchMasterRepo.GetProductNameProductbatchMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getproductbatch);
        }

        public HttpResponseMessage GetSelectProductBatchData(string id)
        {
            DataTable getselectproductbatch = _PmsProductBatchMasterRepo.GetProductBatchDataIDMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getselectproductbatch);
        }

        public HttpResponseMessage GetAuditTrailData(string id)
        {
            DataTable getaudittrail = _PmsProductBatchMasterRepo.GetAuditTrailMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getaudittrail);
        }

        /// <summary>
        /// A null result from the repository becomes a 404 thrown as HttpResponseException; any
        /// other string, including an error message, is returned as the body.
        /// </summary>
        public string InsertEditPmsProductBatch([FromBody] PmsProductBatchDTO ObjProductBatch)
        {
            string resultProductbatch = _PmsProductBatchMasterRepo.InsertPMSDataProductbatch(ObjProductBatch);
            if (resultProductbatch == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return resultProductbatch;
        }

        /// <summary>
        /// The transfer details come from the request body as a ProductTransferDetail object and
        /// are handed to the repository unchanged.
        /// </summary>
        public HttpResponseMessage StudyProductBatchDataForTransfer(ProductTransferDetail objProductTransferDetail)
        {
            DataTable getproductbatch = _PmsProductBatchMasterRepo.StudyProductBatchDataForTransferRepo(objProductTransferDetail);
            return Request.CreateResponse(HttpStatusCode.OK, getproductbatch);
        }



    }
}
