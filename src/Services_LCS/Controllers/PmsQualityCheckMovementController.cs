using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    /// <summary>
    /// Serves lookup and movement data for quality-check stock movements; every action reads
    /// through one repository.
    /// </summary>
    public class PmsQualityCheckMovementController : ApiController
    {
        //Begin Declaration to bind object
        private PmsQualityCheckMasterRepo _PmsQualityCheckMasterRepo;
        /// <summary>
        /// The repository is created here rather than injected, so this controller can't be given a
        /// substitute one.
        /// </summary>
        public PmsQualityCheckMovementController()
        {
            _PmsQualityCheckMasterRepo = new PmsQualityCheckMasterRepo();
        }
        //End Declaration to bind object

        //Begin To Bind To StorageLocation
        public System.Net.Http.HttpResponseMessage GetFromStorageLocationName()
        {
            // Source and destination locations come from separate repository calls, so the two
            // lists may differ.
            DataTable dt = _PmsQualityCheckMasterRepo.FromStorageLocationRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End To Bind To StorageLocation

        //Begin To Bind To Destination StorageLocation
        public System.Net.Http.HttpResponseMessage GetToStorageLocationName()
        {
            DataTable dt = _PmsQualityCheckMasterRepo.ToStorageLocationRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End To Bind To Destination StorageLocation

        //Begin To Bind To ProductName
        public System.Net.Http.HttpResponseMessage GetProductName(string id)
        {
            // Any empty result comes back as an empty table with status 200, not as a not-found
            // response.
            DataTable dt = _PmsQualityCheckMasterRepo.GetProductNameRepoMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End To Bind To ProductName

        //Begin To Bind To BachLOt
        public System.Net.Http.HttpResponseMessage GetBatchLotNo(string id, string projectno)
        {
            DataTable dt = _PmsQualityCheckMasterRepo.GetBatchLotNoRepoMaster(id, projectno);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End To Bind To BachLOt

        //Begin To Bind Movement Data For Tooltip
        public System.Net.Http.HttpResponseMessage GetToolTipData(string id)
        {
            DataTable dt = _PmsQualityCheckMasterRepo.GetTooltipDataRepoMaster(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End To Bind Movement Data For Tooltip
        public System.Net.Http.HttpResponseMessage QualityMovementData([FromBody]ProjectDetailDTO ProjectDetailDTO)
        {
            DataTable dt = _PmsQualityCheckMasterRepo.GetQualityMovementDataRepoMaster(ProjectDetailDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        /// Begn Code To Check Whether the QA-Review is Done If Done Then Can Not Modified the Grid
        public string CheckIsQAReviewDone([FromBody]PmsStudyProductReceiptDTO objPmsStudyProductReceipt)
        {
            string strResult = _PmsQualityCheckMasterRepo.CheckIsQAReviewDone(objPmsStudyProductReceipt);
            return strResult;
        }
        /// End Code To Check Whether the QA-Review is Done If Done Then Can Not Modified the Grid
        /// Begn Code To Check the Unit Detail Of the ProductName
        public string UnitDetail([FromBody]PmsStudyProductReceiptDTO objProductreceipt)
        {
            string strResult = _PmsQualityCheckMasterRepo.GetUnitDetailRepo(objProductreceipt);
            return strResult;
        }
        ///End Code To Check the Unit Detail Of the ProductName
    }
}
