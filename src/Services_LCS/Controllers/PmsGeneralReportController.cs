/*
 * Exposes stock, accountability, product receipt and retention reports, storage areas, pending
 * kits and e-mail setup over Web API, each action handing its request object straight to one
 * shared PmsStockReceiptReportMasterRepo and returning that repository's DataTable. The controller
 * adds no filtering or validation of its own, so every report's rules live in the repository.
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
    public class PmsGeneralReportController : ApiController
    {
        /// <summary>
        /// Created once per controller instance in the constructor; Web API builds a new controller
        /// per request, so no repository state carries between calls.
        /// </summary>
        private PmsStockReceiptReportMasterRepo _ObjPmsStockReceipt;

        public PmsGeneralReportController()
        {
            _ObjPmsStockReceipt = new PmsStockReceiptReportMasterRepo();
        }

        /// <summary>
        /// Returns the DataTable itself, leaving serialization to Web API's formatters, unlike the
        /// HttpResponseMessage actions below that set status 200 explicitly.
        /// </summary>
        public DataTable PostStockReceiptReportDetail([FromBody] GeneralReportDTO objpms)
        {
            return _ObjPmsStockReceipt.GetStockReceiptReportDetailRepo(objpms);
        }

        public DataTable PostStockReportDetail([FromBody] GeneralReportDTO objpms)
        {
            return _ObjPmsStockReceipt.GetStockReportDetailRepo(objpms);
        }

        public DataTable PostGetAccountabilityReport([FromBody] GeneralReportDTO objpms)
        {
            return _ObjPmsStockReceipt.GetGetAccountabilityReportRepo(objpms);
        }

        public DataTable ProductReceiptReport([FromBody] GeneralReportDTO objGeneralReportDTO)
        {
            return _ObjPmsStockReceipt.ProductReceiptReportRepo(objGeneralReportDTO);
        }

        /// <summary>
        /// Takes no parameters, so the storage-area list is the same for every caller; the table is
        /// wrapped in an explicit 200 OK response.
        /// </summary>
        public HttpResponseMessage GetStorageAreaDataMaster()
        {
            DataTable objdata = _ObjPmsStockReceipt.GetStorageAreaDataMasterRepo();
            return Request.CreateResponse(HttpStatusCode.OK, objdata);
        }


        public DataTable RetentionReport([FromBody] GeneralReportDTO objGeneralReportDTO)
        {
            return _ObjPmsStockReceipt.RetentionReportRepo(objGeneralReportDTO);
        }
        public HttpResponseMessage Proc_WeeklyPendingVisitWiseKit(KiTypeDTO _objKitTypeDTO)
        {
            DataTable dtPendingKit = _ObjPmsStockReceipt.Proc_WeeklyPendingVisitWiseKit(_objKitTypeDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dtPendingKit);
        }
        public DataTable PostGetEmailSetup([FromBody] EmailSetupDTO objpms)
        {
            return _ObjPmsStockReceipt.GetEmailSetup(objpms);
        }
        public DataTable PostGetUserNameProfileWise([FromBody] GeneralEmailDTO objpms)
        {
            return _ObjPmsStockReceipt.GetUserNameProfileWise(objpms);
        }

        /// <summary>
        /// Even the insert returns a DataTable, so callers read the outcome from the rows the
        /// repository sends back rather than from a status code.
        /// </summary>
        public DataTable PostInsertEmailSetup([FromBody] EmailSetupDTO objpms)
        {
            return _ObjPmsStockReceipt.InsertEmailSetup(objpms);
        }


    }
}
