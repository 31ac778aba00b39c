/*
 * Serves study product data: listings by id, audit trail, approval dates, sponsor names and
 * transfer details, plus insert, edit and verification calls, all through a PmsStudyProductRepo
 * created in the constructor. Reads return the repository's DataTable inside a 200 response or as
 * a bare result, or return an IEnumerable directly. Insert and edit map a null result to 404 Not
 * Found.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinessOperation_LCS.Repository;
using BusinessDTO_LCS;
using System.Data;


namespace Services_LCS.Controllers
{
    public class PmsStudyProductController : ApiController
    {
        PmsStudyProductRepo _objprdctRepo;
        public PmsStudyProductController()
        {
            _objprdctRepo = new PmsStudyProductRepo();
        }

        [HttpGet]
        public HttpResponseMessage GetAllStudyProductData(string id)
        {
            DataTable dtblStudyProduct = _objprdctRepo.GetAllStudyProductData(id);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudyProduct);
        }

        /// <summary>
        /// Makes the same repository call as GetAllStudyProductData, but returns the DataTable
        /// itself, so Web API serializes it without an explicit status.
        /// </summary>
        [HttpGet]
        public DataTable GetAllStudyProductDataTable(string id)
        {
            DataTable dtblStudyProduct = _objprdctRepo.GetAllStudyProductData(id);
            return dtblStudyProduct;
        }

        [HttpPost]
        public string InsertDataStudyProduct([FromBody] PmsStudyProductDTO objStudyProduct)
        {
            // InsertPmsStudyProductData's string is the reply; null becomes 404 Not Found.
            string ObjStudyProduct = _objprdctRepo.InsertPmsStudyProductData(objStudyProduct);
            if (ObjStudyProduct == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjStudyProduct;
        }


        [HttpGet]
        public IEnumerable<CProjectNo> GetProjectNoData()
        {
            IEnumerable<CProjectNo> dtblStudy = _objprdctRepo.GetProjectNoList();
            return dtblStudy;
        }

        /// <summary>
        /// The int id from the URI selects the audit rows, which are returned as DTOs rather than
        /// as a DataTable.
        /// </summary>
        [HttpGet]
        public IEnumerable<PmsStudyProductDTO> GetStudyProductAuditdata(int id)
        {
            IEnumerable<PmsStudyProductDTO> dtblStudy = _objprdctRepo.GetStudyProductAuditTrailData(id);
            return dtblStudy;
        }
        [HttpGet]
        public IEnumerable<PmsStudyProductDTO> GetStudyProductDataByProductNo(int id)
        {
            IEnumerable<PmsStudyProductDTO> dtblStudy = _objprdctRepo.GetStudyProductDataById(id);
            return dtblStudy;
        }

        /// <summary>
        /// There is no [FromBody] here, but Web API reads a complex type from the body by default,
        /// so this binds the same way as InsertDataStudyProduct.
        /// </summary>
        [HttpPost]
        public string EditDataStudyProduct(PmsStudyProductDTO objStudyProduct)
        {
            string ObjStudyProduct = _objprdctRepo.EditPmsStudyProductData(objStudyProduct);
            if (ObjStudyProduct == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjStudyProduct;
        }

        [HttpGet]
        public HttpResponseMessage GetSponsorName()
        {
            DataTable dtSponsorName = _objprdctRepo.GetSponsorNameRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dtSponsorName);
        }

        /// <summary>
        /// Sends the posted transfer detail to ProductTransferDetailRepo and returns the resulting
        /// table with 200 OK.
        /// </summary>
        [HttpPost]
        public HttpResponseMessage ProductTransferDetail([FromBody] ProductTransferDetail ObjProductTransferDetail)
        {
            DataTable dtblStudy = _objprdctRepo.ProductTransferDetailRepo(ObjProductTransferDetail);
            return Request.CreateResponse(HttpStatusCode.OK, dtblStudy);
        }

        /// <summary>
        /// [FromUri] builds the same ProductTransferDetail type from the query string for this GET.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage StudyProductDataForTransfer([FromUri]ProductTransferDetail objProductTransferDetail)
        {
            DataTable dtStudyProduct = _objprdctRepo.StudyProductDataForTransferRepo(objProductTransferDetail);
            return Request.CreateResponse(HttpStatusCode.OK, dtStudyProduct);
        }

        [HttpGet]
        public HttpResponseMessage AllApprovalDate([FromUri]PmsStudyProductDTO _StudyProduct)
        {
            DataTable dtApprovalDate = _objprdctRepo.GetApprovalDateRepository(_StudyProduct);
            return Request.CreateResponse(HttpStatusCode.OK, dtApprovalDate);
        }

        /// <summary>
        /// Query-string values fill the DTO used by GetStudyProductAuditTrailColor, and its table
        /// is returned with 200 OK.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage StudyProductAuditTrailColor([FromUri]PmsStudyProductDTO _StudyProduct)
        {
            DataTable dtAuditTrailColor = _objprdctRepo.GetStudyProductAuditTrailColor(_StudyProduct);
            return Request.CreateResponse(HttpStatusCode.OK, dtAuditTrailColor);
        }

        /// <summary>
        /// Although this is a POST, the int id is a simple type, so Web API binds it from the URI,
        /// not the body; the repository's string is returned as it is.
        /// </summary>
        [HttpPost]
        public string GetStudyProductVerification(int id)
        {
            string ObjStudyProduct = _objprdctRepo.GetStudyProductVerification(id);
            return ObjStudyProduct;
        }

    }
}
