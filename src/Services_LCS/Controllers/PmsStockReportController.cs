/*
 * Returns stock report rows for the PmsStockReportDTO posted in the body, handing the repository's
 * DataTable back directly for Web API to serialize.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsStockReportController : ApiController
    {
        PmsStockReportMasterRepo _ObjPmsStock;
        public PmsStockReportController() { _ObjPmsStock = new PmsStockReportMasterRepo(); }
        [HttpPost]
        public DataTable PostStockReportDetail([FromBody]PmsStockReportDTO objpms)
        {
            return _ObjPmsStock.GetStockReportDetailRepo(objpms);
        }
    }
}
