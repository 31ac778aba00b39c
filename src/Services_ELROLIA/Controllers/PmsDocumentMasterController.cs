/*
 * Web API controller over a PmsDocumentMasterRepo created in its constructor. FileUpload hands the
 * posted GeneralDTO to FileUploadMasterRepo and returns its string, turning a null result into 404
 * Not Found. GetFilePathDataProjectWise passes id and projectno unchanged to GetFilePathMasterRepo
 * and wraps the table in a 200 OK response, so an empty lookup still reports OK.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Data;
using BusinessDTO_ELROLIA;
using BusinessOperation_ELROLIA.Repository;
using System.Web;

namespace Services_ELROLIA.Controllers
{
    public class PmsDocumentMasterController : ApiController
    {
        PmsDocumentMasterRepo _PmsDocumentMasterRepo;

        public PmsDocumentMasterController()
        {
            _PmsDocumentMasterRepo = new PmsDocumentMasterRepo();
        }

        #region "File Upload"
        /// <summary>
        /// File Upload
        /// </summary>
        /// <param name="ObjGeneralDTO"></param>
        /// <returns></returns>
        public string FileUpload([FromBody] BusinessDTO_ELROLIA.GeneralDTO ObjGeneralDTO)
        {
            string _returnData = _PmsDocumentMasterRepo.FileUploadMasterRepo(ObjGeneralDTO);

            // An empty string is still returned with status 200; only null maps to 404.
            if (_returnData == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            return _returnData;
        }
        #endregion

        #region "Get file path"
        /// <summary>
        /// Get File Path
        /// </summary>
        /// <param name="id"></param>
        /// <param name="projectno"></param>
        /// <returns></returns>
        public HttpResponseMessage GetFilePathDataProjectWise(string id, string projectno)
        {
            DataTable dt = _PmsDocumentMasterRepo.GetFilePathMasterRepo(id, projectno);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion
    }
}
