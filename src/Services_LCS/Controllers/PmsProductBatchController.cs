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

        private PmsProductBatchMasterRepo _IpmsProductBatch;

        public PmsProductBatchController()
        {
            _IpmsProductBatch = new PmsProductBatchMasterRepo();
        }

        //Project_No

        public HttpResponseMessage GetProjectNo(string id, string projectno, string typecode)
        {
            DataTable getprojectno = _IpmsProductBatch.GetProjectNoMaster(id, projectno, typecode);
            return Request.CreateResponse(HttpStatusCode.OK, getprojectno);
        }

        public HttpResponseMessage GetProjectNo_New(string id, string projectno, string typecode)
        {
            DataTable getprojectno = _IpmsProductBatch.GetProjectNoMaster_New(id, projectno, typecode);
            return Request.CreateResponse(HttpStatusCode.OK, getprojectno);
        }

        public HttpResponseMessage GetProtocolAndSiteByView(string vStudyCode)
        {
            DataTable getprojectno = _IpmsProductBatch.GetProtocolAndSiteByView(vStudyCode);
            return Request.CreateResponse(HttpStatusCode.OK, getprojectno);
        }

        public HttpResponseMessage GetProtocolAndSite(string vStudyCode)
        {
            DataTable getprojectno = _IpmsProductBatch.GetProtocolAndSite(vStudyCode);
            return Request.CreateResponse(HttpStatusCode.OK, getprojectno);
        }

        public HttpResponseMessage GetAllProductBatchData(string id)
        {
            DataTable getproductbatch = _IpmsProductBatch.GetAllProductBatchDataMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getproductbatch);
        }

        public HttpResponseMessage GetProductNameProductBatch(string id)
        {
            DataTable getproductbatch = _IpmsProductBatch.GetProductNameProductbatchMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getproductbatch);
        }

        public HttpResponseMessage GetSelectProductBatchData(string id)
        {
            DataTable getselectproductbatch = _IpmsProductBatch.GetProductBatchDataIDMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getselectproductbatch);
        }

        public HttpResponseMessage GetAuditTrailData(string id)
        {
            DataTable getaudittrial = _IpmsProductBatch.GetAuditTrailMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getaudittrial);
        }

        public string InsertEditPmsProductBatch([FromBody] PmsProductBatchDTO ObjProductBatch)
        {
            string resultProductbatch = _IpmsProductBatch.InsertPMSDataProductbatch(ObjProductBatch);
            if (resultProductbatch == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return resultProductbatch;
        }

        public HttpResponseMessage StudyProductBatchDataForTransfer(ProductTransferDetail objProductTransferDetail)
        {
            DataTable getproductbatch = _IpmsProductBatch.StudyProductBatchDataForTransferRepo(objProductTransferDetail);
            return Request.CreateResponse(HttpStatusCode.OK, getproductbatch);
        }



    }
}
