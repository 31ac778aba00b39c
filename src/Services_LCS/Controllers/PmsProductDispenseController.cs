/*
 * Backs product dispensing: periods, activities, dosing and dispense details, barcode print data,
 * outer-barcode lookups, blinded-study authorization, combinational records and audit trail, all
 * through one PmsProductDispenseMasterRepo. Most actions return the repository's DataTable
 * directly. QA approval is the one step that first re-checks the modifying user's password.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS;
using BusinessOperation_LCS.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;
using Utility_LCS;
using static System.Net.WebRequestMethods;
using File = System.IO.File;

namespace Services_LCS.Controllers
{
    public class PmsProductDispenseController : ApiController
    {
        private PmsProductDispenseMasterRepo _ObjPmsDispense;

        public PmsProductDispenseController()
        {
            _ObjPmsDispense = new PmsProductDispenseMasterRepo();
        }
                
        public DataTable GetNoOfPeriod(string id)
        {
            return _ObjPmsDispense.GetNoOfPeriods(id);
        }
      
        /// <summary>
        /// The activity list is filtered by both the id and the period number and comes back as
        /// typed vActivity items instead of a DataTable.
        /// </summary>
        public IEnumerable<vActivity> GetActivityList(string id,int iPeriod)
        {
            IEnumerable<vActivity> ret= _ObjPmsDispense.GetActivityListRepo(id,iPeriod);
             return ret;
        }

        public DataTable GetDosingDetailData(string id,int iPeriod,int iNodeId)
        {
            return _ObjPmsDispense.GetDosingDetailRepo(id,iPeriod,iNodeId);
        }

        /// <summary>
        /// A dispense row is selected by id, period, day and dose number together, e.g. period 1,
        /// day 2, dose 1.
        /// </summary>
        public DataTable GetDispenseDetailData(string id, int iPeriod,int iDayNo,int iDoseNo)
        {
            return _ObjPmsDispense.GetDispenseDetailRepo(id, iPeriod, iDayNo, iDoseNo);
        }

        public DataTable PostDetailForBarcodePrint([FromBody] PmsProductDispenseDTO objpms)
        {
            return _ObjPmsDispense.GetDetailForBarcodePrintRepo(objpms);
        }

        public DataTable PostProductDetailByProjectNo([FromBody] PmsProductDispenseDTO objpms)
        {
            return _ObjPmsDispense.GetProductDetailByProjectNoRepo(objpms);
        }

        public HttpResponseMessage DispenseAuthorizationforBlindedStudy(DispenseAuthorizationforBlindedStudy objDispenseAuto)
        {
            DataTable getdispensedlindreport = _ObjPmsDispense.DispenseAuthorizationforBlindedStudy(objDispenseAuto);
            return Request.CreateResponse(HttpStatusCode.OK, getdispensedlindreport);
        }

        /// <summary>
        /// The stored login password for iModifyBy must equal the encrypted Password before the
        /// approval is saved; otherwise the string "error" is returned and nothing is written.
        /// </summary>
        public string Insert_ProductDispenseQAApprove([FromBody] ProductReceiptSelectioNData ProductReceiptSelectioNData)
        {
            string sessionpass = new PmsLoginMstRepo().GetLoginPass(ProductReceiptSelectioNData.iModifyBy);
            string encrypt_string = Utilities.EncryptPassword(ProductReceiptSelectioNData.Password);
            // DataopMode is set to Add before the password check, so the repository always
            // receives Add from this action.
            ProductReceiptSelectioNData.DataopMode =Convert.ToInt32(Utilities.DataObjOpenSaveModeEnum.Add);
            if (sessionpass == encrypt_string)
            {
                string resultProductReceipt = _ObjPmsDispense.Insert_ProductDispenseQAApprove(ProductReceiptSelectioNData);

                return resultProductReceipt;
            }
            else
            {
                return "error";
            }


        }

        public DataTable PmsProductDuringDispense([FromBody] PmsProductDispenseDTO objpms)
        {
            return _ObjPmsDispense.PmsProductDuringDispense(objpms);
        }

        //PmsGetInfoFromOuterBarcode

        public DataTable PmsGetInfoFromOuterBarcode([FromBody] PmsProductDispenseDTO objpms)
        {
            return _ObjPmsDispense.GetInfoFromOuterBarcode(objpms);
        }

        //FetchDetalForCombinational
        public DataTable PmsGetInfoForCombinational([FromBody] PmsProductDispenseDTO objpms)
        {
            return _ObjPmsDispense.PmsGetInfoForCombinational(objpms);
        }

        /// <summary>
        /// Takes a list so several combinational rows are saved in one call; the repository's
        /// string result is returned unchanged.
        /// </summary>
        public string InsertCombinationalInfo(List<combinational> objpms)
        {
                return _ObjPmsDispense.InsertCombinationalInfo(objpms);
        }

        public DataTable CombinationalInfo(combinational objpms)
        {

            return _ObjPmsDispense.CombinationalInfo(objpms);
        }

        /// <summary>
        /// The audit trail is selected with the same combinational object used to read the records.
        /// </summary>
        public DataTable AuditTrail(combinational objpms)
        {

            return _ObjPmsDispense.AuditTrail(objpms);
        }


    }
}
