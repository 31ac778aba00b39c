/*
 * Saves a role-operation matrix by passing the posted DTO to a PmsRoleOperationMatrixRepo created
 * with the controller, and returns the repository's string.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsRoleOperationMatrixController : ApiController
    {
        PmsRoleOperationMatrixRepo _ObjPmsRoleOperationMatrixRepo = new PmsRoleOperationMatrixRepo();

        [HttpPost]
        public string save_RoleOperationMatrix(PmsRoleOperationMatrixDTO ObjPmsRoleOperationMatrixDTO)
        {
            string ObjRoleOperationMatrix = _ObjPmsRoleOperationMatrixRepo.save_RoleOperationMatrix(ObjPmsRoleOperationMatrixDTO);
            // A null result from the repository is turned into 404 Not Found instead of an empty
            // reply.
            if (ObjRoleOperationMatrix == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return ObjRoleOperationMatrix;
        }
    }
}
