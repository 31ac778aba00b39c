/*
 * Exposes product type operations over Web API by passing each request straight to a repository
 * built in the constructor and returning its result. Insert/edit returns the repository's string,
 * while the listing and audit trail calls return a DataTable in a 200 response.
 */
using BusinessOperation_LCS.Repository;
using BusinessDTO_LCS;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsProductTypeController : ApiController
    {
        //Begin If Code For Declare the Object
        private PmsProductTypeMasterRepo _PmsProductTypeMasterRepo;
        public PmsProductTypeController()
        {
            _PmsProductTypeMasterRepo = new PmsProductTypeMasterRepo();
        }
        //End If Code For Declare the Object
        public string InsertEditProductType([FromBody] ProductTypeDTO _ProductTypeDTO)
        {
            // The repository's string is returned as is, with no check for null or failure.
            var response = _PmsProductTypeMasterRepo.InsertEditProductType(_ProductTypeDTO);
            return response;
        }
        public System.Net.Http.HttpResponseMessage AllProductType(ProductTypeDTO _ProductTypeDTO)
        {
            DataTable dt = _PmsProductTypeMasterRepo.GetProductTypeRepository(_ProductTypeDTO);
            // The status is OK even when the table has no rows.
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //Begin IF Code For GetProductTypeAuditTrail
        public System.Net.Http.HttpResponseMessage GetProductTypeAuditTrail(string id)
        {
            // The id is passed on as a string, unparsed.
            DataTable dt= _PmsProductTypeMasterRepo.GetProductTypeAuditMasterRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        //End If Code For GetProductTypeAuditTrail
    }
}
