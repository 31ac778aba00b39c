using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsPeriodController : ApiController
    {
        private PmsPeriodMasterRepo _IPmsPeriod;

        public PmsPeriodController()
        {
            _IPmsPeriod = new PmsPeriodMasterRepo();
        }

        public HttpResponseMessage GetAllPmsPeriod()
        {
            DataTable objPmsPeriod = _IPmsPeriod.GetAllPmsPeriodMaster();
            return Request.CreateResponse(HttpStatusCode.OK, objPmsPeriod);
        }

        public void InsertDataPmsPeriod(PmsPeriodDTO ObjPmsPeriod)
        {
            _IPmsPeriod.InsertPmsPeriodMaster(ObjPmsPeriod);
        }
    }
}
