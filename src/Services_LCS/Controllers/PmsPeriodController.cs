/*
 * Lists and inserts period-master records through a PmsPeriodMasterRepo created in the
 * constructor. The list comes back as a DataTable in a 200 response.
 */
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
        private PmsPeriodMasterRepo _PmsPeriodMasterRepo;

        public PmsPeriodController()
        {
            _PmsPeriodMasterRepo = new PmsPeriodMasterRepo();
        }

        public HttpResponseMessage GetAllPmsPeriod()
        {
            DataTable objPmsPeriod = _PmsPeriodMasterRepo.GetAllPmsPeriodMaster();
            return Request.CreateResponse(HttpStatusCode.OK, objPmsPeriod);
        }

        /// <summary>
        /// Returns nothing, so the caller gets no id or status from the repository; Web API answers
        /// a void action with an empty success response.
        /// </summary>
        public void InsertDataPmsPeriod(PmsPeriodDTO ObjPmsPeriod)
        {
            _PmsPeriodMasterRepo.InsertPmsPeriodMaster(ObjPmsPeriod);
        }
    }
}
