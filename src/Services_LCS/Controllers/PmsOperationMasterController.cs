/*
 * Saves an operation-master record by passing the posted DTO to a PmsOperationMasterRepo and
 * returning that repository's string result.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Net.Http;
using System.Web.Http;
using Utility_LCS;

namespace Services_LCS.Controllers
{
    public class PmsOperationMasterController : ApiController
    {
        /// <summary>
        /// Set by a field initializer rather than a constructor, so each controller instance gets
        /// its own repository.
        /// </summary>
        PmsOperationMasterRepo _ObjPmsOperationMasterRepo = new PmsOperationMasterRepo();

        public string save_OperationMaster(PmsOperationMasterDTO ObjPmsOperationMasterDTO)
        {
            return _ObjPmsOperationMasterRepo.save_OperationMaster(ObjPmsOperationMasterDTO);
        }


    }
}
