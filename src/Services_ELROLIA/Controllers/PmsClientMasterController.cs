/*
 * Web API controller that passes a client-master DTO to PmsClientMasterRepo and returns its
 * string. The DTO is a complex type, so it binds from the request body. A null result becomes a
 * 404 Not Found response instead of a value.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinessDTO_ELROLIA;
using BusinessOperation_ELROLIA.Repository;
using BusinessOperation_ELROLIA;
namespace Services_ELROLIA.Controllers
{
    public class PmsClientMasterController : ApiController
    {
        PmsClientMasterRepo _ObjPmsClientMasterRepo = new PmsClientMasterRepo();

        public string InsertDataClientMaster(PmsClientMasterDTO ObjPmsClientMasterDTO)
        {
            string _returnData = _ObjPmsClientMasterRepo.InsertDataClientMaster(ObjPmsClientMasterDTO);

            if (_returnData == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);

            }
            return _returnData;


        }
    }
}
