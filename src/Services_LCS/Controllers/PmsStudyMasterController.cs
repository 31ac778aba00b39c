/*
 * Saves study master records: the posted DTO goes to PmsStudyMasterRepo, and its string result is
 * returned, or 404 Not Found if that result is null.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsStudyMasterController : ApiController
    {

        /// <summary>
        /// Created with each controller instance, which Web API makes per request.
        /// </summary>
        PmsStudyMasterRepo _ObjPmsStudyMasterRepo = new PmsStudyMasterRepo();

        [HttpPost]
        public string save_StudyMaster(PmsStudyMasterDTO ObjPmsStudyMasterDTO)
        {
            string ObjPmsStudyMaster = _ObjPmsStudyMasterRepo.save_StudyMaster(ObjPmsStudyMasterDTO);
            if (ObjPmsStudyMaster == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjPmsStudyMaster;
        }

    }
}
