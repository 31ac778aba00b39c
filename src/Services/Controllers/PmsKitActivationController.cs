/*
 * Web API controller that hands kit-activation requests to a PmsKitActivationRepo it creates
 * itself. It looks up inactive kits by product number and workspace, sends a posted DTO for update
 * and returns the status string, and returns audit rows for a DTO.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using BusinessOperation.Repository;
using System.Data;
using BusinessDTO;
namespace Services.Controllers
{
    public class PmsKitActivationController : ApiController
    {
        PmsKitActivationRepo _pmsKitActivationRepo;
        public PmsKitActivationController()
        {
            _pmsKitActivationRepo = new PmsKitActivationRepo();
        }

        public DataTable GetInActiveKitDtl(string nProductNo, string vWorkSpaceID)
        {
            // Convert.ToInt16 gives 0 for a null nProductNo, and throws for non-numeric text or
            // values outside -32768..32767.
            DataTable dt = _pmsKitActivationRepo.GetInActiveKitDtl(Convert.ToInt16(nProductNo), vWorkSpaceID);
            return dt;
        }

        public string Update_KitActivation([FromBody] PmsKitActivationDTO PmsKitActivationDTO)
        {
            string sStatus = _pmsKitActivationRepo.Update_KitActivation(PmsKitActivationDTO);
            return sStatus;
        }


        public DataTable KitActivation_Audit([FromBody] PmsKitActivationDTO PmsKitActivationDTO)
        {
            DataTable dt = _pmsKitActivationRepo.KitActivation_Audit(PmsKitActivationDTO);
            return dt;
        }
    }
}
