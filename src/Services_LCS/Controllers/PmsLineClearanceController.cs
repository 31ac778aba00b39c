/*
 * Reads and saves line-clearance records through a PmsLineClearanceRepo. Insert requests carry
 * their rows as a JSON string in vData, which is turned into a DataTable and then into typed
 * TableTypeLineClearance rows before the repository is called. The QA variant first re-checks the
 * modifying user's password against the stored login password.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using BusinessOperation_LCS.Repository;
using Newtonsoft.Json;
using System.Data;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using Utility_LCS;
using System.Diagnostics.Contracts;
using System.Security.Cryptography;
namespace Services_LCS.Controllers
{
    public class PmsLineClearanceController : ApiController
    {
        private PmsLineClearanceRepo _ObjPmsLineClearance;

        public PmsLineClearanceController()
        {
            _ObjPmsLineClearance = new PmsLineClearanceRepo();
        }

        public DataSet LineClearanceData([FromBody]PmsLineClearanceDTO objpms)
        {
                return _ObjPmsLineClearance.GetLineClearanceData(objpms);
        }

        public string InsertPmsLineClearance([FromBody]PmsLineClearanceDTO objpms)
        {
            // vData must hold a JSON array that Json.NET can read as a DataTable; the typed rows
            // are stored on objpms.Table, which the repository then reads, so this step has to run
            // before the insert.
            objpms.Table = Utilities.ConvertDataTable<TableTypeLineClearance>(JsonConvert.DeserializeObject<System.Data.DataTable>(objpms.vData), "");
            string result = _ObjPmsLineClearance.InsertPmsLineClearance(objpms);
            return result;
        }

        /// <summary>
        /// Acts as a signature check: the stored password for iModifyBy is fetched and compared
        /// with the encrypted form of the supplied Password, and only on an exact string match are
        /// rows converted and saved.
        /// </summary>
        public string InsertPmsLineClearanceForQA([FromBody] PmsLineClearanceDTO objpms)
        {
            string sessionpass = new PmsLoginMstRepo().GetLoginPass(objpms.iModifyBy);
            string encrypt_string = Utilities.EncryptPassword(objpms.Password);

            if (sessionpass == encrypt_string)
            {
                objpms.Table = Utilities.ConvertDataTable<TableTypeLineClearance>(JsonConvert.DeserializeObject<System.Data.DataTable>(objpms.vData), "");

                string result = _ObjPmsLineClearance.InsertPmsLineClearanceForQA(objpms);
                return result;
            }
            else
            {
                // On a mismatch nothing is written, and the caller gets the plain string "error"
                // instead of an HTTP error status.
                return "error";
            }


        }

        //audit
        public DataTable LineClearanceAuditData([FromBody]PmsLineClearanceDTO objpms)
        {
            DataTable dtAudit = _ObjPmsLineClearance.LineClearanceAuditData(objpms);
            return dtAudit;
        }


    }
}
