/*
 * Inserts sponsor master records by passing the posted DTO to InsertDataClientMaster on
 * PmsSponserMasterRepo and returning its string.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsSponserMasterController : ApiController
    {
        PmsSponserMasterRepo _ObjPmsSponserMasterRepo = new PmsSponserMasterRepo();

        [HttpPost]
        public string InsertDataSponserMaster(PmsSponserMasterDTO ObjPmsSponserMasterDTO)
        {
            string ObjPmsSponserMaster = _ObjPmsSponserMasterRepo.InsertDataClientMaster(ObjPmsSponserMasterDTO);
            // A null result is reported as 404 Not Found instead of an empty body.
            if (ObjPmsSponserMaster == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjPmsSponserMaster;
        }

    }
}
