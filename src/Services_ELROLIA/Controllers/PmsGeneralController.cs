/*
 * Web API controller whose actions mostly pass a request DTO or URL values to one PmsGeneralRepo
 * and return its DataTable or string, bare or in a 200 OK response. AuditTrail and
 * Insert_SetProjectMst turn a null table into 404. ExecuteDataSet answers 403 unless
 * PmsGeneralRepo.Readable accepts the first table name. SendEmail drives the one multi-step path:
 * SendEmailForTranstrion fetches recipients for the operation and splits them into blinded and
 * unblinded lists. It then converts the JSON payload to rows, renders HTML through GetEmailBody
 * and sends over SMTP configured in app settings. SendEmail packs the outcome into a one-row
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BusinessDTO_ELROLIA;
using BusinessOperation_ELROLIA.Repository;
using System.Data;
using System.Web.Configuration;
using System.Net.Mail;
using System.Configuration;
using System.Text;
using Utility_ELROLIA;

namespace Services_ELROLIA.Controllers
{
    public class PmsGeneralController : ApiController
    {
        /// <summary>
        /// Created with the controller; Web API builds a new controller per request, so each
        /// request gets its own repository instance.
        /// </summary>
        PmsGeneralRepo objPmsGeneralRepo = new PmsGeneralRepo();

        #region "Audit trail"
        /// <summary>
        /// Audit trail
        /// </summary>
        /// <param name="ObjAuditTrailDTO"></param>
        /// <returns></returns>
        public DataTable AuditTrail([FromBody] BusinessDTO_ELROLIA.AuditTrailDTO ObjAuditTrailDTO)
        {
            DataTable dtReturn = objPmsGeneralRepo.GetAuditTrail(ObjAuditTrailDTO);
            // A null table becomes 404 Not Found; an empty but non-null table is still returned
            // normally.
            if (dtReturn == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);
            }
            return dtReturn;
        }

        #endregion

        #region "Reason Location Wise"
        /// <summary>
        /// Reason Location Wise
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage ReasonLocationWise(PmsReasonMstDTO objPmsReasonMstDTO)
        {
            // The DTO has no [FromBody], but Web API binds complex types from the body by default,
            // so it is read from the posted body like the other DTO actions.
            DataTable dt = objPmsGeneralRepo.ReasonDescRepo(objPmsReasonMstDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "All Storage Area"
        /// <summary>
        /// All Storage Area
        /// </summary>
        /// <param name="objPmsStorageAreaDTO"></param>
        /// <returns></returns>
        public HttpResponseMessage ALLStorageAreaData(PmsStorageAreaDTO objPmsStorageAreaDTO)
        {
            DataTable dt = objPmsGeneralRepo.GetStorageAreaRepoMaster(objPmsStorageAreaDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Get Site Parent Id"
        /// <summary>
        /// Get SiteParentId 
        /// </summary>
        /// <param name="ObjProjectDetailDTO"></param>
        /// <returns></returns>
        [System.Web.Http.HttpPost]
        public HttpResponseMessage GetSiteParentId(ProjectDetailDTO ObjProjectDetailDTO)
        {
            // The [HttpPost] attribute above limits this action to POST; the table goes back with
            // 200 even when empty.
            DataTable dt = objPmsGeneralRepo.GetSiteParentIdRepoMaster(ObjProjectDetailDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Get Quantity Details"

        public string QtyDetail([FromBody] BusinessDTO_ELROLIA.PmsStudyProductReceiptDTO objProductreceipt)
        {
            // The repository's string is returned as-is, so any formatting or error text comes
            // from GetQtyDetailRepo.
            string sQty = objPmsGeneralRepo.GetQtyDetailRepo(objProductreceipt);
            return sQty;
        }

        // DAta of Product transfer
        public string QtyDetailForProductTransfer([FromBody] BusinessDTO_ELROLIA.PmsStudyProductReceiptDTO objProductreceipt)
        {
            // Same shape as QtyDetail, but it calls the repository's product-transfer quantity
            // query.
            string sQty = objPmsGeneralRepo.GetQtyDetailRepocitoryForProductTransfer(objProductreceipt);
            return sQty;
        }

        #endregion

        #region "Ref document number"
        /// <summary>
        /// Ref document number
        /// </summary>
        /// <param name="objProjectDetailDTO"></param>
        /// <returns></returns>
        public DataTable RefDocumentNo([FromBody] BusinessDTO_ELROLIA.ProjectDetailDTO objProjectDetailDTO)
        {
            // Returned bare rather than wrapped in HttpResponseMessage, so the configured
            // formatter serializes the table; unlike AuditTrail, there is no null-to-404 mapping.
            DataTable dt = objPmsGeneralRepo.GetRefDocumentNo(objProjectDetailDTO);
            return dt;
        }
        #endregion

        #region "Dispatch Details"
        /// <summary>
        /// Dispatch Details
        /// </summary>
        /// <param name="objPmsStudyProductReceiptDTO"></param>
        /// <returns></returns>
        public DataTable DispatchDetails([FromBody] BusinessDTO_ELROLIA.PmsStudyProductReceiptDTO objPmsStudyProductReceiptDTO)
        {
            DataTable dt = objPmsGeneralRepo.GetDispatchDetails(objPmsStudyProductReceiptDTO);
            return dt;
        }
        #endregion

        #region "Transport Mode"
        /// <summary>
        /// Get All Transport Mode
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage GetAllTransportMode()
        {
            // Takes no input; the whole repository result goes back with 200.
            DataTable dt = objPmsGeneralRepo.GetTranportModeMasterRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Product Name"
        /// <summary>
        /// Product Name
        /// </summary>
        /// <param name="ProductBatchDTO"></param>
        /// <returns></returns>
        public HttpResponseMessage ProductName([FromBody] ProductBatchDTO ProductBatchDTO)
        {
            DataTable dt = objPmsGeneralRepo.ProductNameMasterRepo(ProductBatchDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Project Number"
        /// <summary>
        /// Project Number
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage ProjectNumber([FromBody] BusinessDTO_ELROLIA.ProjectNameDTO _ProjectNameDTO)
        {
            DataTable dt = objPmsGeneralRepo.ProjectNumberMasterRepo(_ProjectNameDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "GetScopeWise Project"
        /// <summary>
        /// GetScopeWise Project
        /// </summary>
        /// <param name="iUserId"></param>
        /// <param name="vStudyCode"></param>
        /// <returns></returns>
        public HttpResponseMessage GetScopeWiseProject(string iUserId, string vStudyCode)
        {
            // Both values stay strings here; any conversion of iUserId is left to the repository.
            DataTable dt = objPmsGeneralRepo.GetScopeWiseProject(iUserId, vStudyCode);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "GetScopeWise Project For Study"
        /// <summary>
        /// GetScopeWise Project
        /// </summary>
        /// <param name="iUserId"></param>
        /// <param name="vStudyCode"></param>
        /// <returns></returns>
        public HttpResponseMessage GetScopeWiseProjectForStudy(string iUserId, string vStudyCode)
        {
            // Same parameters as GetScopeWiseProject, but it uses a separate repository query.
            DataTable dt = objPmsGeneralRepo.GetScopeWiseProjectForStudy(iUserId, vStudyCode);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Product Form"
        /// <summary>
        /// Product Form
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage GetProductForm()
        {
            DataTable dt = objPmsGeneralRepo.GetProductFormRepo();
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Get Batch Lot No"
        /// <summary>
        /// Get Batch Lot No
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HttpResponseMessage GetBatchLotNo(string id, string vProductNo)
        {
            // id and vProductNo are passed through unchanged as strings.
            DataTable dt = objPmsGeneralRepo.GetBatchLotNoMasterRepo(id, vProductNo);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Get date time format"
        /// <summary>
        /// Get date time format
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HttpResponseMessage GetDateTimeFormat(int id)
        {
            DataTable dt = objPmsGeneralRepo.GetDateTimeFormatRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Get Set Project Details"
        /// <summary>
        /// Get Set Project Details
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HttpResponseMessage GetSetProjectDetails(int id)
        {
            DataTable dt = objPmsGeneralRepo.GetSetProjectDetails(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Insert Set Project Mst"
        /// <summary>
        /// Insert Set Project Mst
        /// </summary>
        /// <param name="objSetProjectDTO"></param>
        /// <returns></returns>
        public DataTable Insert_SetProjectMst([FromBody] BusinessDTO_ELROLIA.SetProjectDTO objSetProjectDTO)
        {
            DataTable dtReturn = objPmsGeneralRepo.Insert_SetProjectMst(objSetProjectDTO);
            // Same null-to-404 rule as AuditTrail; any non-null table, even an empty one, is
            // returned to the caller.
            if (dtReturn == null)
            {
                throw new HttpResponseException(HttpStatusCode.NotFound);

            }
            return dtReturn;
        }
        #endregion

        #region "Get Product Type ByLocation Wise"
        /// <summary>
        /// Get Product Type
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage GetProductType(string id)
        {
            DataTable dt = objPmsGeneralRepo.GetProductTypeMasterRepo(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }

        public HttpResponseMessage GetProductType_New(string id)
        {
            DataTable dt = objPmsGeneralRepo.GetProductTypeMasterRepo_New(id);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Qty Detail For Verification"
        /// <summary>
        /// Qty Detail For Verification
        /// </summary>
        /// <param name="ProductVerificationQty"></param>
        /// <returns></returns>
        public HttpResponseMessage QtyDetailForVerification([FromBody] BusinessDTO_ELROLIA.ProductVerificationQty ProductVerificationQty)
        {
            DataTable dt = objPmsGeneralRepo.GetQtyDetailVerificationRepo(ProductVerificationQty);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "QuantityAllocation"
        /// <summary>
        /// Quantity Allocation
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage QuantityAllocation([FromBody] BusinessDTO_ELROLIA.PmsStudyProductReceiptDTO ObjStudyProduct)
        {
            DataTable dt = objPmsGeneralRepo.QuantityAllocationRepo(ObjStudyProduct);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "ArchiveQuantity"
        public string ArchiveQuantity([FromBody] BusinessDTO_ELROLIA.PmsStudyProductReceiptDTO objProductreceipt)
        {
            string sQty = objPmsGeneralRepo.ArchiveQuantityRepo(objProductreceipt);
            return sQty;
        }
        #endregion

        #region "Execute DataSet"
        public DataSet ExecuteDataSet(BusinessDTO_ELROLIA.ExecuteDataTable objExecuteDataTable)
        {
            // Gate before any query: the static Readable check on Table_Name_1 must pass, or the
            // request ends with 403 Forbidden and the repository's ExecuteDataSet is never called.
            if (!PmsGeneralRepo.Readable(objExecuteDataTable.Table_Name_1))
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            DataSet dtReturn = objPmsGeneralRepo.ExecuteDataSet(objExecuteDataTable);
            return dtReturn;

        }
        #endregion

        #region "Visit wise dispensed kit no"
        public HttpResponseMessage DispensedKitNoVisitWise(BusinessDTO_ELROLIA.StudyProductKitCreationDTO ObjStudyProductKitCreationDTO)
        {
            DataTable dt = objPmsGeneralRepo.DispensedKitNoVisitWise(ObjStudyProductKitCreationDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Transfer Qty For Receipt"       
        /// <summary>
        /// Transfer Qty For Receipt
        /// </summary>
        /// <returns></returns>
        public HttpResponseMessage Proc_GetTransferQtyForReceipt([FromBody] BusinessDTO_ELROLIA.PmsStudyProductReceiptDTO _PmsStudyProductReceiptDTO)
        {
            DataTable dt = objPmsGeneralRepo.Proc_GetTransferQtyForReceipt(_PmsStudyProductReceiptDTO);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion

        #region "Send Email"
        /// <summary>
        /// Wraps SendEmailForTranstrion for the client, turning its bool and message into one row
        /// with ReturnStatus and ReturnMessage columns. Columns added without a type are string
        /// columns, so a success comes back as ReturnStatus "True" with the success message.
        /// </summary>
        public DataTable SendEmail(SendEmailDTO objSendEmailDTO)
        {
            String ErrMessage = String.Empty;
            DataTable dt = new DataTable();
            // ErrMessage is set through ref on every return path of the called method, so it
            // always carries either the success text or the failure reason.
            bool Status = SendEmailForTranstrion(objSendEmailDTO.vWorkSpaceID, objSendEmailDTO.vOperation, objSendEmailDTO.nTransactionNo, objSendEmailDTO.vData, objSendEmailDTO.vProtocolNo, ref ErrMessage);
            dt.Columns.Add("ReturnStatus");
            dt.Columns.Add("ReturnMessage");
            DataRow drow = dt.NewRow();
            drow["ReturnStatus"] = Status;
            drow["ReturnMessage"] = ErrMessage;
            dt.Rows.Add(drow);
            return dt;
        }
        #endregion

        #region "Send Email For Transtrion"
        /// <summary>
        /// Returns true only after each recipient group that has addresses has been sent to; every
        /// false return sets sMessage to the reason. Errors from lookup, JSON conversion or client
        /// setup land in the outer catch, and errors during sending land in the inner one; both
        /// report ex.Message.
        /// </summary>
        public bool SendEmailForTranstrion(string vWorkSpaceID, string vOperation, string nTransactionNo, string vData, string vProtocolNo, ref string sMessage)
        {
            try
            {
                // Passed to GetEmailBody as the header flag. Every branch that leads to a send
                // sets it false, so mail from this method carries no column-name row.
                bool isAllBlind = true;

                // Both tables start empty. If no branch below matches, both have zero rows and the
                // method stops at the "Transaction not find." check.
                DataTable dtBlind = new DataTable();
                DataTable dtUnblind = new DataTable();

                #region Email Receipients from Pms_UserMst

                // vOperation holds the operation name before an optional '#' suffix, e.g. "Patient
                // Registration#Y". An update is looked up under the plain registration name, so
                // both share one recipient list.
                string sOpName = vOperation.Split('#')[0] == "Patient Registration Update" ? "Patient Registration" : vOperation.Split('#')[0];
                DataTable dt = objPmsGeneralRepo.GetEmailForTransaction(vWorkSpaceID, sOpName);

                string sBlindEmail = string.Empty;
                string sUnblindEmail = string.Empty;

                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Rows without an address are skipped. Convert.ToString turns a database
                        // null into "", so null addresses are skipped too.
                        if (Convert.ToString(dr["vEmailId"]) == "")
                            continue;
                        // A Blinded or empty role goes to the blinded list, and any other role to
                        // the unblinded list. Each address gets a trailing comma, e.g. a@x and b@y
                        // give "a@x,b@y,".
                        if (Convert.ToString(dr["vUserRole"]) == "Blinded" ||  Convert.ToString(dr["vUserRole"]) == "")
                        {
                            sBlindEmail = sBlindEmail + Convert.ToString(dr["vEmailId"]) + ",";
                        }
                        else
                        {
                            sUnblindEmail = sUnblindEmail + Convert.ToString(dr["vEmailId"]) + ",";
                        }
                    }
                    // Drop the final comma to give "a@x,b@y", a comma-separated form that
                    // MailAddressCollection.Add accepts in one call.
                    if (sBlindEmail != "") sBlindEmail = sBlindEmail.Remove(sBlindEmail.Length - 1);
                    if (sUnblindEmail != "") sUnblindEmail = sUnblindEmail.Remove(sUnblindEmail.Length - 1);
                }
                // If neither list has a usable address, the call ends with false before any data
                // is parsed or any mail is built.
                if (sBlindEmail == "" && sUnblindEmail == "")
                {
                    sMessage = "Email Id not define.";
                    return false;
                }

                string sOtherValue = "", sBlindSubject = "", sUnblindSubject = "";
                // Registration: blinded recipients always get the screening subject. The unblinded
                // subject reads Rescreening when the part after '#' is "Y", and Screening
                // otherwise. Both tables are parsed from the same JSON vData.
                if (vOperation.Split('#')[0] == "Patient Registration")
                {
                    isAllBlind = false;
                    sOtherValue = "Please find the below details";
                    sBlindSubject = "Automated IWRS message - Protocol No:" + vProtocolNo + " - Patient Screening Successful.";
                    if (sUnblindEmail != "")
                    {
                        // Read only when unblinded recipients exist; an operation text with no '#'
                        // makes index 1 throw, and the outer catch reports that as a false result.
                        if (vOperation.Split('#')[1] == "Y")
                            sUnblindSubject = "Automated IWRS message - Protocol No:" + vProtocolNo + " - Patient Rescreening Successful.";
                        else
                            sUnblindSubject = "Automated IWRS message - Protocol No:" + vProtocolNo + " - Patient Screening Successful.";
                        dtUnblind = Utilities.ConvertJSONToDataTable(vData);
                    }

                    dtBlind = Utilities.ConvertJSONToDataTable(vData);

                }
                else if (vOperation.Split('#')[0] == "Patient Registration Update")
                {
                    isAllBlind = false;
                    sOtherValue = "Please find the below details";
                    sBlindSubject = "Automated IWRS message - Protocol No:" + vProtocolNo + " - Patient Details Updated Successfully.";
                    dtBlind = Utilities.ConvertJSONToDataTable(vData);
                    // Unblinded recipients get the same subject and the same DataTable object as
                    // the blinded ones.
                    sUnblindSubject = sBlindSubject;
                    dtUnblind = dtBlind;

                }
                else if (vOperation == "Randomization/Dispensing Visit")
                {
                    if (sBlindEmail != "")
                    {
                        isAllBlind = false;
                        sOtherValue = "Please find the below details";
                        sBlindSubject = "Automated IWRS message - Protocol No:" + vProtocolNo + " - Randomization/Dispensing Visit Successful.";
                        dtBlind = Utilities.ConvertJSONToDataTable(vData);
                    }
                    if (sUnblindEmail != "")
                    {
                        isAllBlind = false;
                        sOtherValue = "Please find the below details";
                        sUnblindSubject = "Automated IWRS message - Protocol No:" + vProtocolNo + " - Unblinded Transaction-Randomization/Dispensing Visit Successful.";
                        dtUnblind = Utilities.ConvertJSONToDataTable(vData);
                    }
                }

                // Stops with false when the operation matched no branch or the JSON gave no rows
                // for either group.
                if (dtBlind.Rows.Count <= 0 && dtUnblind.Rows.Count <= 0)
                {
                    sMessage = "Transaction not find.";
                    return false;
                }

                #endregion End Email Receipients from Pms_UserMst

                // The sender address comes from appSettings and also serves as the SMTP user name
                // below; if it is missing or empty, the call stops with false.
                var SMTPMailfrom = ConfigurationManager.AppSettings["SMTPMailfrom"];
                if (SMTPMailfrom == null || SMTPMailfrom == "")
                {
                    sMessage = "EmailSetup not difine.";
                    return false;
                }

                System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();

                mail.From = new System.Net.Mail.MailAddress(SMTPMailfrom);
                // Starts with the blinded subject. The same message object is reused, so the
                // subject is replaced before the unblinded send.
                mail.Subject = sBlindSubject;

                mail.IsBodyHtml = true;

                SmtpClient client = new SmtpClient();

                client.UseDefaultCredentials = false;
                client.Credentials = new System.Net.NetworkCredential(ConfigurationManager.AppSettings["SMTPMailfrom"], ConfigurationManager.AppSettings["SMTPMailFromPWD"]);
                // Convert.ToInt32 turns a missing SMTPPort into 0, which the SmtpClient Port
                // setter rejects with an exception that the outer catch reports. A missing
                // SMTPEnableSSL converts to false.
                client.Port = Convert.ToInt32(ConfigurationManager.AppSettings["SMTPPort"]);
                client.Host = ConfigurationManager.AppSettings["SmtpClient"];
                client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                client.EnableSsl = Convert.ToBoolean(ConfigurationManager.AppSettings["SMTPEnableSSL"]);

                string sSPBody = string.Empty;
                // This inner try reports send failures as ex.Message, while the finally disposes
                // the message and client on every path.
                try
                {
                    if (sBlindEmail != "")
                    {
                        sSPBody = GetEmailBody(dtBlind, sOtherValue, isAllBlind, vOperation);

                        mail.To.Add(sBlindEmail);
                        mail.Body = sSPBody;

                        // Up to three attempts, 5 s apart. The filter catches failures of attempts
                        // 0 and 1 only. A third failure leaves the loop for the catch below and
                        // returns false, and the unblinded group is then not mailed.
                        for (int i = 0; i < 3; i++)
                        {
                            try
                            {
                                client.Send(mail);
                                break;
                            }
                            catch (Exception) when (i < 2)
                            {
                                System.Threading.Thread.Sleep(5000); // 5 sec
                            }
                        }
                        // Clear the recipients so the reused message for the unblinded send goes
                        // only to that list.
                        mail.To.Clear();
                    }
                    if (sUnblindEmail != "")
                    {
                        // The unblinded body uses dtUnblind, which for an update is the same table
                        // as dtBlind.
                        sSPBody = GetEmailBody(dtUnblind, sOtherValue, isAllBlind, vOperation);

                        mail.To.Add(sUnblindEmail);
                        mail.Body = sSPBody;
                        mail.Subject = sUnblindSubject;

                        // Same three-attempt retry as the blinded send. A final failure here
                        // returns false even though the blinded mail has already gone out.
                        for (int i = 0; i < 3; i++)
                        {
                            try
                            {
                                client.Send(mail);
                                break;
                            }
                            catch (Exception) when (i < 2)
                            {
                                System.Threading.Thread.Sleep(5000); // 5 sec
                            }
                        }
                        mail.To.Clear();
                    }
                    // Reached once each non-empty group has been sent, possibly after retries.
                    sMessage = "Email Send succussfully.";
                    return true;
                }
                catch (Exception ex)
                {
                    sMessage = ex.Message;
                    return false;
                }
                finally
                {
                    mail.Dispose();
                    client.Dispose();
                }
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                return false;
            }
        }        
        #endregion

        #region "Get Email Body"
        /// <summary>
        /// Builds a complete HTML page: styles, a greeting table carrying sOtherValue, a bordered
        /// table of targetTable's rows and a fixed sign-off. bHedaer adds a header row of column
        /// names, and vOperation selects per-column rules for three operations.
        /// </summary>
        public string GetEmailBody(DataTable targetTable, string sOtherValue, bool bHedaer, string vOperation = "")
        {
            string sBody = string.Empty;
            string sHeader = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>");
            sb.Append("<html><head>");
            sb.Append("<title>");
            sb.Append("Page-");
            // A fresh GUID in the title gives each generated page a different title.
            sb.Append(Guid.NewGuid().ToString());
            sb.Append("</title>");
            sb.Append("<style>");
            sb.Append("body{ font-family:'Times New Roman','Times Roman','Verdana';}");
            sb.Append("table{border-collapse: collapse;border-width: 1px;border-color:rgb(0,0,0);}");
            sb.Append("thead{}");
            sb.Append("th{padding:8px 30px 8px 8px;border-bottom-color:rgb(0,0,0);border-width: 0px 1px 2px 1px;}");
            sb.Append("td{padding:5px 30px 5px 5px;}");
            sb.Append("</style>");            
            sb.Append("</head>");
            sb.Append("<body>");
            sHeader += "    <table align='left' cellspacing='2' border='0' width='100%' style='table-layout: fixed;'>";
            sHeader += "        <tr>";
            sHeader += "\t\t\t\t<td> Dear User,</td>";
            sHeader += "        </tr>";
            sHeader += "        <tr>";
            sHeader += "\t\t\t\t<td> " + sOtherValue + " </td>";
            sHeader += "\t\t\t\t<td> </td>";
            sHeader += "        </tr>";
            sHeader += "    </table>";
            sHeader += "\t<br><br><br>";
            sb.Append(sHeader);
            sb.Append("<table border='1' cellpadding='0' style='margin-top:20px;border-collapse: collapse;border-color:rgb(0,0,0) ;border-width:thin;border-style:solid;width:100%'>");
            if (bHedaer)
            {
                sb.Append("<thead><tr>");
                // Each column name is HTML-encoded into its own header cell.
                foreach (DataColumn column in targetTable.Columns)
                {
                    sb.Append("<th style='border='1'>" + WebUtility.HtmlEncode(column.ColumnName));
                    sb.Append("</th>");
                }
                sb.Append("</tr></thead>");
            }
            sb.Append("<tbody>");
            foreach (DataRow row in targetTable.Rows)
            {
                sb.Append("<tr>");
                foreach (DataColumn column in targetTable.Columns)
                {
                    bool bColumn = false;

                    // For these three operations some columns get special handling; setting
                    // bColumn to true stops the generic cell below from being written.
                    if (vOperation == "Manual Site Resupply" || vOperation == "Product Dispatch" || vOperation == "Site Shipment Confirmation")
                    {
                        // For every operation here except Product Dispatch, Transaction No and
                        // Initiated By are marked handled but no cell is written, so those values
                        // are left out of each row.
                        if (vOperation != "Product Dispatch")
                        {
                            if (column.ColumnName == "Transaction No" || column.ColumnName == "Initiated By")
                            {
                                bColumn = true;
                            }
                        }
                        // Kit lists are split on commas and rejoined with a line break after every
                        // sixth value: "K1,...,K7" becomes "K1,K2,K3,K4,K5,K6<br>K7". Each value
                        // is HTML-encoded, and spaces around the commas are kept.
                        if (column.ColumnName == "Kit No" || column.ColumnName == "Damage Kit No")
                        {
                            bColumn = true;
                            string sKitValue = row[column.ColumnName].ToString();

                            string[] strKit = sKitValue.Split(',');
                            string sTemp = "";
                            int iv = 0;
                            bool bre = false;
                            foreach (string strval in strKit)
                            {
                                if (iv == 5)
                                {
                                    iv = 0;
                                    sTemp = sTemp + WebUtility.HtmlEncode(strval) + "<br>";
                                    bre = false;
                                }
                                else
                                {
                                    iv++;
                                    sTemp = sTemp + WebUtility.HtmlEncode(strval) + ",";
                                    bre = true;
                                }

                            }
                            // bre is true when the last value was followed by a comma, which is
                            // then removed. With a multiple of six values the list ends with
                            // "<br>" and nothing is removed.
                            if (bre)
                            {
                                sTemp = sTemp.Remove(sTemp.Length - 1);
                            }
                            sb.Append("<td>");
                            sb.Append(sTemp);
                            sb.Append("</td>");
                        }
                    }


                    if (!bColumn)
                    {
                        sb.Append("<td>");
                        // Empty values, including database nulls, become &nbsp; so the bordered
                        // cell still renders; all other values are HTML-encoded.
                        sb.Append(string.IsNullOrEmpty(row[column.ColumnName].ToString()) ? "&nbsp;" : WebUtility.HtmlEncode(row[column.ColumnName].ToString()));
                        sb.Append("</td>");
                    }
                }
                sb.Append("</tr>");
            }
            sb.Append("</tbody>");
            sb.Append("</table>");
            // sBody holds the fixed footer that is appended after the data table.
            sBody += "\t<br>";
            sBody += "\t<table align='left' cellspacing='2' border='0' width='100%' style='table-layout: fixed;'>";
            sBody += "\t\t<tr>";
            sBody += "\t\t\t\t<td>This is an automatically generated email, please do not reply.</td>";
            sBody += "\t\t</tr>\t\t";
            sBody += "\t\t<tr>";
            sBody += "\t\t\t\t<td>&nbsp;</td>";
            sBody += "\t\t</tr>\t\t";
            sBody += "\t\t<tr>";
            sBody += "\t\t\t\t<td>Regards,</td>";
            sBody += "\t\t</tr>\t\t";
            sBody += "\t\t<tr>";
            sBody += "\t\t\t\t<td>IWRS Team</td>";
            sBody += "\t\t</tr>";
            sBody += "\t</table>";
            sb.Append(sBody);
            sb.Append("</body>");
            sb.Append("</html>");

            return sb.ToString();
        }
        #endregion

        #region "Check Same User Transaction"
        /// <summary>
        /// Check Same User Transaction
        /// </summary>
        /// <param name="ObjSameUserTransaction"></param>
        /// <returns></returns>
        [System.Web.Http.HttpPost]
        public HttpResponseMessage CheckSameUserTransaction(BusinessDTO_ELROLIA.SameUserTransaction ObjSameUserTransaction)
        {
            // The attribute above makes this action POST-only; the repository table goes back with
            // 200 whatever it contains.
            DataTable dt = objPmsGeneralRepo.CheckSameUserTransaction(ObjSameUserTransaction);
            return Request.CreateResponse(HttpStatusCode.OK, dt);
        }
        #endregion
    }
}
