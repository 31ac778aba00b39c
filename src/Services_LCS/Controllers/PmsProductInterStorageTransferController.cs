/*
 * Supports moving product between storage locations: it lists source and destination locations,
 * product names, batch or lot numbers, tooltip details, transfer and print data, and checks
 * QA-review status, units and available stock. Every action calls one
 * PmsProductInterStorageTransferRepo. Lookups return a DataTable in a 200 response, while the
 * checks return the repository's string as is.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Utility_LCS;


namespace Services_LCS.Controllers
{
    public class PmsProductInterStorageTransferController : ApiController
    {
        private PmsProductInterStorageTransferRepo _PmsProductInterStorageTransferRepo;

        public PmsProductInterStorageTransferController()
        {
            _PmsProductInterStorageTransferRepo = new PmsProductInterStorageTransferRepo();
        }

        /// <summary>
        /// The source list takes no filter, and the destination list is narrowed by a storage type
        /// id and location code.
        /// </summary>
        public HttpResponseMessage GetFromStorageLocationName()
        {
            DataTable getstoragedata = _PmsProductInterStorageTransferRepo.FromStorageLocationRepo();
            return Request.CreateResponse(HttpStatusCode.OK, getstoragedata);
        }

        public HttpResponseMessage GetToStorageLocationName(string nStorageTypeId,string vLocationCode)
        {
            DataTable getstoragedata = _PmsProductInterStorageTransferRepo.ToStorageLocationRepo(nStorageTypeId, vLocationCode);
            return Request.CreateResponse(HttpStatusCode.OK, getstoragedata);
        }

        public HttpResponseMessage GetProductName(string id)
        {
            DataTable getproductname = _PmsProductInterStorageTransferRepo.GetProductNameRepoMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, getproductname);
        }

        /// <summary>
        /// Batch and lot numbers depend on both the id and the project number.
        /// </summary>
        public HttpResponseMessage GetBatchLotNo(string id,string projectno)
        {
            DataTable getbatchlotno = _PmsProductInterStorageTransferRepo.GetBatchLotNoRepoMaster(id, projectno);
            return Request.CreateResponse(HttpStatusCode.OK, getbatchlotno);
        }


        public HttpResponseMessage GetToolTipData(string id)
        {
            DataTable gettooltipdata = _PmsProductInterStorageTransferRepo.GetTooltipDataRepoMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, gettooltipdata);
        }

        public HttpResponseMessage ProductInterStorageTransferData([FromBody] ProjectDetailDTO ProjectDetailDTO)
        {
            DataTable getproductdata = _PmsProductInterStorageTransferRepo.GetProductInterStorageTransferDataRepoMaster(ProjectDetailDTO);
            return Request.CreateResponse(HttpStatusCode.OK, getproductdata);
        }


        /// <summary>
        /// Print data is read with a separate PrintDTO and returned the same way as the screen
        /// data.
        /// </summary>
        public HttpResponseMessage ProductInterStorageTransferPrint([FromBody] PrintDTO PrintDTO)
        {
            DataTable getproductdata = _PmsProductInterStorageTransferRepo.PrintProductInterStorageTransferDataRepoMaster(PrintDTO);
            return Request.CreateResponse(HttpStatusCode.OK, getproductdata);
        }

        /// <summary>
        /// The QA-review, unit and stock checks all take a PmsStudyProductReceiptDTO, and the
        /// caller must read their plain string results.
        /// </summary>
        public string CheckIsQAReviewDone([FromBody] PmsStudyProductReceiptDTO objPmsStudyProductReceipt)
        {

            string resultProductReceipt = _PmsProductInterStorageTransferRepo.CheckIsQAReviewDone(objPmsStudyProductReceipt);
            return resultProductReceipt;
        }

        public string UnitDetail([FromBody] PmsStudyProductReceiptDTO objProductreceipt)
        {
            var resultUnit = _PmsProductInterStorageTransferRepo.GetUnitDetailRepo(objProductreceipt);
            return resultUnit;
        }

        public string CheckAvailableStock([FromBody] PmsStudyProductReceiptDTO objProductreceipt)
        {
            string resultstock = _PmsProductInterStorageTransferRepo.CheckAvailableStock(objProductreceipt);
            return resultstock;
        }
    }
}
