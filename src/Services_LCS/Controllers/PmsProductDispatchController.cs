/*
 * Supplies dispatch data through a PmsProductDispatchRepo: document type codes, dispatch rows for
 * a ProjectDispatchDTO, and project-number and send-to lists. Each result is returned inside a 200
 * response.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;


namespace Services_LCS.Controllers
{
    public class PmsProductDispatchController:ApiController
    {
        private PmsProductDispatchRepo _PmsProductDispatchRepo;

        public PmsProductDispatchController()
        {
            _PmsProductDispatchRepo = new PmsProductDispatchRepo();
        }

        public HttpResponseMessage GetDocTypeCode()
        {
            DataTable getdoctype = _PmsProductDispatchRepo.GetDocTypeRepo();
            return Request.CreateResponse(HttpStatusCode.OK, getdoctype);
        }

        public HttpResponseMessage ProductDispatchData(ProjectDispatchDTO ProjectDispatchDTO)
        {
            
                DataTable getproductdispatchdata = _PmsProductDispatchRepo.ProductDispatchData(ProjectDispatchDTO);
                return Request.CreateResponse(HttpStatusCode.OK, getproductdispatchdata);                
        }

        /// <summary>
        /// Returns a DataSet rather than a DataTable, so the response can hold several tables at
        /// once, and the caller must pick the one it needs.
        /// </summary>
        public HttpResponseMessage ProjectNoAndSendTo(ProjectDispatchDTO objProjectDispatchDTO)
        {
            DataSet getTrialCode = _PmsProductDispatchRepo.GetToProjectNoRepo(objProjectDispatchDTO);
            return Request.CreateResponse(HttpStatusCode.OK, getTrialCode);
        }
    }
}
