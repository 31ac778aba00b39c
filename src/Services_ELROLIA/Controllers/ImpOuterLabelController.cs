/*
 * Web API controller with one action. It passes the posted IMPOuterLabel DTO to
 * ImpOuterLabelMasterRepo.ImpOuterLabelDetail and returns the resulting DataTable in a 200 OK
 * response, so an empty or null table still goes back with status OK.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinessOperation_ELROLIA.Repository;
using System.Data;
using BusinessDTO_ELROLIA;
namespace Services_ELROLIA.Controllers
{
    public class ImpOuterLabelController : ApiController
    {
        ImpOuterLabelMasterRepo _ImpOuterLabel;

        public ImpOuterLabelController()
        {
            _ImpOuterLabel = new ImpOuterLabelMasterRepo();
        }

        public HttpResponseMessage ImpOuterLabelDetail([FromBody] BusinessDTO_ELROLIA.IMPOuterLabel objIMPOuterLabel)
        {
            DataTable dt = _ImpOuterLabel.ImpOuterLabelDetail(objIMPOuterLabel);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
    }
}
