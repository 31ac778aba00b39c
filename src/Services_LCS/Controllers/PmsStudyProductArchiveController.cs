/*
 * Wires a PmsProductArchiveMasterRepo into a Web API controller, creating one repository for each
 * controller instance in the constructor.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Net.Http;
using System.Web.Http;

namespace Services_LCS.Controllers
{
    public class PmsStudyProductArchiveController : ApiController
    {
        PmsProductArchiveMasterRepo _PmsProductArchiveMasterRepo;
        public PmsStudyProductArchiveController()
        {
            _PmsProductArchiveMasterRepo = new PmsProductArchiveMasterRepo();
        }
    }
}
