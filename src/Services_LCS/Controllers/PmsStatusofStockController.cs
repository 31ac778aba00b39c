/*
 * Inserts or edits status-of-stock entries, and reads them and their audit trail, through a
 * PmsStatusofStockMasterRepo created in the constructor.
 */
using BusinessOperation_LCS.Repository;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinessDTO_LCS;
using System.Data;
namespace Services_LCS.Controllers
{
    public class PmsStatusofStockController : ApiController
    {
        PmsStatusofStockMasterRepo _PmsStatusofStockMasterRepo;
        public PmsStatusofStockController()
        {
            _PmsStatusofStockMasterRepo = new PmsStatusofStockMasterRepo();
        }

        [HttpPost]
        public string InsertEditStatusofStock([FromBody]StatusOfStockDTO _StatusOfStockDTO)
        {

            // There is no null check here: the repository's string is sent back unchanged.
            string ObjPmsStatusofStockMaster = _PmsStatusofStockMasterRepo.InsertEditStatusofStock(_StatusOfStockDTO);
            return ObjPmsStatusofStockMaster;
        }

        /// <summary>
        /// [FromUri] binds the DTO's properties from the query string, so the filter travels in the
        /// URL of this GET.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage AllStatusofStock([FromUri]StatusOfStockDTO _StatusOfStockDTO)
        {
            DataTable dtStatusofStock = _PmsStatusofStockMasterRepo.GetStatusofStockRepository(_StatusOfStockDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dtStatusofStock);
        }

        /// <summary>
        /// The id string from the URI is passed straight to the audit query, and the resulting
        /// table is returned with 200 OK.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage GetStatusofStockAuditTrail(string id)
        {
            DataTable dtpmsAuditTrail = _PmsStatusofStockMasterRepo.GetStatusofStockAuditMasterRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtpmsAuditTrail);
        }


    }

}
