/*
 * Lookups behind the general screens. Most methods run one SQL query through DataAccess and bind
 * @-parameters from the DTO or an anonymous object by name. Stock quantities come from query text
 * and movement lists shared with PmsProductInterStorageTransferRepo and PmsStudyProductRepo, so
 * the results here follow any change to that text. A few methods hand off to other repositories.
 * ExecuteDataSet builds a read from a caller-named table, columns and filter, and Readable checks
 * a name against clsTableName and clsViewName. The class has no fields, so no state is kept
 * between calls.
 */
using BusinessDTO_ELROLIA;
using BusinessOperation_LCS.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Utility_ELROLIA;

namespace BusinessOperation_ELROLIA.Repository
{
    public class PmsGeneralRepo
    {
        /// <summary>
        /// Sums iQty over the movement rows of one type for the DTO's stock and returns the total
        /// as text: rows of 5 and 7 give "12", and no rows give "0". A DBNull iQty makes
        /// Convert.ToInt32 throw.
        /// </summary>
        static string MovedQty(string type, PmsStudyProductReceiptDTO dto)
        {
            int qty = 0;
            foreach (DataRow row in PmsProductInterStorageTransferRepo.Movements(type, dto).Rows)
                qty += Convert.ToInt32(row["iQty"]);
            return qty.ToString();
        }

        /// <summary>The saved versions of a master's record, null when there are none; a master's key is its table's first column.</summary>
        public DataTable GetAuditTrail(AuditTrailDTO ObjAuditTrailDTO)
        {
            // A null DTO, or a table name that DataAccess.HasAudit rejects, returns null before
            // any read.
            if (ObjAuditTrailDTO == null || !DataAccess.HasAudit(ObjAuditTrailDTO.vTableName))
                return null;
            // The first entry of DataAccess.Columns for the table supplies the key column name
            // passed to GetAudit, along with vRecordNo.
            DataTable dt = DataAccess.GetAudit(ObjAuditTrailDTO.vTableName, DataAccess.Columns(ObjAuditTrailDTO.vTableName)[0].ColumnName, ObjAuditTrailDTO.vRecordNo);
            return dt.Rows.Count > 0 ? dt : null;
        }

        public DataTable ReasonDescRepo(PmsReasonMstDTO objPmsReasonMstDTO)
        {
            // Creates a new PmsReasonMstRepo on each call; the ELROLIA DTO goes in as its
            // BusinessDTO_LCS base type.
            return new PmsReasonMstRepo().GetReasonMaster(objPmsReasonMstDTO);
        }

        public DataTable GetStorageAreaRepoMaster(PmsStorageAreaDTO objPmsStorageAreaDTO)
        {
            // Creates a new PmsStorageAreaRepo on each call and hands the DTO over unchanged.
            return new PmsStorageAreaRepo().GetStorageAreaMasterRepo(objPmsStorageAreaDTO);
        }

        public DataTable GetSiteParentIdRepoMaster(ProjectDetailDTO ObjProjectDetailDTO)
        {
            // Every site of the project, with its nParentSiteNo; only the DTO's vWorkSpaceID is
            // bound.
            return DataAccess.ExecuteDataTable("SELECT nSiteNo, vSiteName, nParentSiteNo FROM PmsSiteMst WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nSiteNo", ObjProjectDetailDTO);
        }

        /// <summary>The quantity left of the stock that the DTO selects.</summary>
        public string GetQtyDetailRepo(PmsStudyProductReceiptDTO objProductreceipt)
        {
            // Selected is query text spliced in whole as subquery x, and its @-parameters take the
            // DTO's fields. IFNULL turns an empty selection into 0, so the result is "0" rather
            // than empty; selected rows with 40 and 60 left give "100".
            return Convert.ToString(DataAccess.ExecuteScalar("SELECT IFNULL(SUM(iAvailableQty), 0) FROM (" + PmsProductInterStorageTransferRepo.Selected + ") x", objProductreceipt));
        }

        public string GetQtyDetailRepocitoryForProductTransfer(PmsStudyProductReceiptDTO objProductreceipt)
        {
            // The same sum as ArchiveQuantityRepo, but over "Transfer" movements instead of
            // "Archive".
            return MovedQty("Transfer", objProductreceipt);
        }

        public DataTable GetRefDocumentNo(ProjectDetailDTO objProjectDetailDTO)
        {
            // ProductBatchLocation is condition text spliced between the project test and the null
            // test, so the columns it names resolve against the receipt table aliased s. DISTINCT
            // lists each reference number once.
            return DataAccess.ExecuteDataTable("SELECT DISTINCT s.vRefDocumentNo FROM PmsStudyProductReceipt s WHERE s.vWorkSpaceID = @vWorkSpaceID AND " + PmsProductInterStorageTransferRepo.ProductBatchLocation + " AND s.vRefDocumentNo IS NOT NULL ORDER BY s.vRefDocumentNo", objProjectDetailDTO);
        }

        public DataTable GetDispatchDetails(PmsStudyProductReceiptDTO objPmsStudyProductReceiptDTO)
        {
            // Returns the "Dispatch" movement rows as they are, where MovedQty would only sum
            // their iQty.
            return PmsProductInterStorageTransferRepo.Movements("Dispatch", objPmsStudyProductReceiptDTO);
        }

        public DataTable GetTranportModeMasterRepo()
        {
            // Every transport mode row and column, in nTransportModeNo order, with no parameters.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsTransportModeMst ORDER BY nTransportModeNo");
        }

        public DataTable ProductNameMasterRepo(ProductBatchDTO ProductBatchDTO)
        {
            // Only the DTO's vWorkSpaceID reaches PmsProductBatchMasterRepo; a null DTO throws
            // NullReferenceException here.
            return new PmsProductBatchMasterRepo().GetProductNameProductbatchMaster(ProductBatchDTO.vWorkSpaceID);
        }

        public DataTable ProjectNumberMasterRepo(ProjectNameDTO _ProjectNameDTO)
        {
            // A null DTO is swapped for an empty one, so @vProjectNo is null, IFNULL turns it into
            // '' and LIKE '%' matches every non-null vProjectNo. A % or _ in the input acts as a
            // wildcard.
            return DataAccess.ExecuteDataTable("SELECT vWorkSpaceID, vProjectNo, vStudyCode FROM PmsStudyMst WHERE vProjectNo LIKE CONCAT(IFNULL(@vProjectNo, ''), '%') ORDER BY vProjectNo", _ProjectNameDTO ?? new ProjectNameDTO());
        }

        /// <summary>The projects in the user's scope, of the study code where one is given.</summary>
        public DataTable GetScopeWiseProject(string iUserId, string vStudyCode)
        {
            // A PmsScopeMst row with cStatusIndi 'D' is left out, while a null status is kept. A
            // null or empty vStudyCode drops the study-code test. A project reached by two scope
            // rows of the same user appears twice.
            return DataAccess.ExecuteDataTable("SELECT p.* FROM PmsStudyMst p JOIN PmsScopeMst s ON s.vWorkSpaceID = p.vWorkSpaceID WHERE s.iUserId = @iUserId AND IFNULL(s.cStatusIndi, 'N') <> 'D' AND (IFNULL(@vStudyCode, '') = '' OR p.vStudyCode = @vStudyCode) ORDER BY p.vProjectNo", new { iUserId, vStudyCode });
        }

        /// <summary>As GetScopeWiseProject, the studies alone (projects without a parent).</summary>
        public DataTable GetScopeWiseProjectForStudy(string iUserId, string vStudyCode)
        {
            DataTable dt = GetScopeWiseProject(iUserId, vStudyCode);
            // DataTable.Select returns an array, so rows can be removed from the table while the
            // array is walked. The rows that stay have vParentWorkSpaceID null or ''.
            foreach (DataRow row in dt.Select("vParentWorkSpaceID IS NOT NULL AND vParentWorkSpaceID <> ''"))
                dt.Rows.Remove(row);
            return dt;
        }

        public DataTable GetProductFormRepo()
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsProductFormMst ORDER BY nProductFormNo");
        }

        public DataTable GetBatchLotNoMasterRepo(string id, string vProductNo)
        {
            // Batches of one project (id) and one product, both passed as strings, with their
            // dExpDate, in vBatchLotNo order.
            return DataAccess.ExecuteDataTable("SELECT nStudyProductBatchNo, vBatchLotNo, dExpDate FROM PmsStudyProductBatchMst WHERE vWorkSpaceID = @id AND nProductNo = @vProductNo ORDER BY vBatchLotNo", new { id, vProductNo });
        }

        public DataTable GetDateTimeFormatRepo(int id)
        {
            // An unknown id gives an empty table, not null.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsDateTimeFormatMst WHERE nDateTimeFormatNo = @id", new { id });
        }

        /// <summary>The project settings of user id.</summary>
        public DataTable GetSetProjectDetails(int id)
        {
            // The LEFT JOINs keep a setting whose project or location has no matching row, with a
            // null vProjectNo or vStorageLocationName.
            return DataAccess.ExecuteDataTable("SELECT s.*, p.vProjectNo, l.vStorageLocationName FROM PmsSetProjectMst s LEFT JOIN PmsStudyMst p ON p.vWorkSpaceID = s.vWorkSpaceID LEFT JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = s.nStorageLocationNo WHERE s.iUserId = @id", new { id });
        }

        public DataTable Insert_SetProjectMst(SetProjectDTO objSetProjectDTO)
        {
            // A null DTO returns null before anything is written.
            if (objSetProjectDTO == null)
                return null;
            // REPLACE INTO deletes any row that clashes with this one on a unique key and then
            // inserts it, so a repeated call for the same key replaces the earlier choice. The
            // user's settings are then read back through GetSetProjectDetails.
            DataAccess.ExecuteNonQuery("REPLACE INTO PmsSetProjectMst (iUserId, vWorkSpaceID, nStorageLocationNo, dModifyOn) VALUES (@iUserId, @vWorkSpaceID, @nStorageLocationNo, NOW())", objSetProjectDTO);
            return GetSetProjectDetails(objSetProjectDTO.iUserId);
        }

        /// <summary>The product types of location id.</summary>
        public DataTable GetProductTypeMasterRepo(string id)
        {
            // id is a storage location number, passed as a string.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsProductTypeMst WHERE nStorageLocationNo = @id ORDER BY vProductType", new { id });
        }

        /// <summary>The product types of the products of project id.</summary>
        public DataTable GetProductTypeMasterRepo_New(string id)
        {
            // DISTINCT turns a type used by several products of the project into one row; types
            // with no product in the project are not listed.
            return DataAccess.ExecuteDataTable("SELECT DISTINCT t.* FROM PmsProductTypeMst t JOIN PmsStudyProductMst p ON p.nProductTypeID = t.nProductTypeID WHERE p.vWorkSpaceID = @id ORDER BY t.vProductType", new { id });
        }

        /// <summary>For each receipt of the DTO's product in its project: received, left, and the quantity verified (moved for verification).</summary>
        public DataTable GetQtyDetailVerificationRepo(ProductVerificationQty ProductVerificationQty)
        {
            // AvailableStock is query text from PmsStudyProductRepo used as subquery s. It has to
            // expose the selected columns along with vWorkSpaceID and nProductNo for this query to
            // run.
            return DataAccess.ExecuteDataTable("SELECT s.nReceiptNo, s.nStudyProductBatchNo, s.iReceivedQty, s.iAvailableQty FROM (" + PmsStudyProductRepo.AvailableStock + ") s WHERE s.vWorkSpaceID = @vWorkSpaceID AND s.nProductNo = @nProductNo ORDER BY s.nReceiptNo", ProductVerificationQty);
        }

        /// <summary>Where the stock that the DTO selects lies, location by location, with what is left.</summary>
        public DataTable QuantityAllocationRepo(PmsStudyProductReceiptDTO ObjStudyProduct)
        {
            // Sums what is left per location: receipts at location 3 with 10 and 5 left give one
            // row of 15. The LEFT JOIN keeps a location that is missing from
            // PmsStorageLocationMst, with a null name.
            return DataAccess.ExecuteDataTable("SELECT x.nStorageLocationNo, l.vStorageLocationName, SUM(x.iAvailableQty) AS iAvailableQty FROM (" + PmsProductInterStorageTransferRepo.Selected + ") x LEFT JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = x.nStorageLocationNo GROUP BY x.nStorageLocationNo, l.vStorageLocationName ORDER BY x.nStorageLocationNo", ObjStudyProduct);
        }

        public string ArchiveQuantityRepo(PmsStudyProductReceiptDTO objProductreceipt)
        {
            // The same sum as GetQtyDetailRepocitoryForProductTransfer, but over "Archive"
            // movements.
            return MovedQty("Archive", objProductreceipt);
        }

        /// <summary>Whether a client may name the table or view in a generic read: one that clsTableName or clsViewName names.</summary>
        public static bool Readable(string name)
        {
            // Reflection reads every public static field of clsTableName, inherited ones included,
            // plus the public fields of clsViewName. Their string values are compared with name by
            // exact, case-sensitive equality.
            return typeof(clsTableName).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Concat(typeof(clsViewName).GetFields()).Any(f => (string)f.GetValue(null) == name);
        }

        /// <summary>The generic read: the rows (columns columnName_1, else all) of table or view Table_Name_1 that match Filter_1.</summary>
        public DataSet ExecuteDataSet(ExecuteDataTable objExecuteDataTable)
        {
            var parameters = new Dictionary<string, object>();
            // DataAccess.Pairs builds the condition text from Filter_1 with the "f" parameter
            // prefix and the " AND " joiner, and fills parameters, which are sent along with the
            // query.
            string filter = DataAccess.Pairs(objExecuteDataTable.Filter_1, "f", " AND ", parameters);
            string columns = "*";
            if (!string.IsNullOrEmpty(objExecuteDataTable.columnName_1))
                columns = string.Join(", ", Array.ConvertAll(objExecuteDataTable.columnName_1.Split(','), c => DataAccess.Name(c.Trim())));
            // The table name also goes through DataAccess.Name. WHERE is added only when Pairs
            // returned text; otherwise every row is read.
            return DataAccess.ExecuteDataSet("SELECT " + columns + " FROM " + DataAccess.Name(objExecuteDataTable.Table_Name_1) + (filter == "" ? "" : " WHERE " + filter), parameters);
        }

        public DataTable ExecuteDataTable(ExecuteDataTable objExecuteDataTable)
        {
            // The first table of the generic read's result set.
            return ExecuteDataSet(objExecuteDataTable).Tables[0];
        }

        /// <summary>The kits dispensed to the subject, visit by visit.</summary>
        public DataTable DispensedKitNoVisitWise(StudyProductKitCreationDTO ObjStudyProductKitCreationDTO)
        {
            // Rows with cStatusIndi 'C' are left out, and rows with a null status are kept.
            // GROUP_CONCAT lists a visit's kits in nKitDispensingNo order, so K3 at 5 and K1 at 7
            // give "K3,K1". dDispensedOn is the earliest dModifyOn, and visits come in the order
            // of their first dispensing.
            return DataAccess.ExecuteDataTable("SELECT vVisitName, GROUP_CONCAT(vKitNo ORDER BY nKitDispensingNo) AS vKitNo, MIN(dModifyOn) AS dDispensedOn FROM StudyProductKitDispensingDtl WHERE vWorkSpaceID = @vWorkSpaceID AND vSubjectId = @vSubjectId AND IFNULL(cStatusIndi, 'N') <> 'C' GROUP BY vVisitName ORDER BY MIN(nKitDispensingNo)", ObjStudyProductKitCreationDTO);
        }

        public DataTable Proc_GetTransferQtyForReceipt(PmsStudyProductReceiptDTO _PmsStudyProductReceiptDTO)
        {
            // Returns the transfer movement rows as they are; MovedQty sums these same rows for
            // GetQtyDetailRepocitoryForProductTransfer.
            return PmsProductInterStorageTransferRepo.Movements("Transfer", _PmsStudyProductReceiptDTO);
        }

        /// <summary>The recipients set up for the operation in the project, with their role.</summary>
        public DataTable GetEmailForTransaction(string vWorkSpaceID, string sOpName)
        {
            // The inner join drops a setup whose user has no Pms_UserMst row. Setups with
            // cStatusIndi 'D' are left out, and those with a null status are kept.
            return DataAccess.ExecuteDataTable("SELECT u.vEmailId, u.vUserRole FROM PmsEmailSetup e JOIN Pms_UserMst u ON u.iUserId = e.iUserId WHERE e.vWorkSpaceID = @vWorkSpaceID AND e.vOperation = @sOpName AND IFNULL(e.cStatusIndi, 'N') <> 'D'", new { vWorkSpaceID, sOpName });
        }

        /// <summary>cIsSameUser: Y when the user did that transaction (movement).</summary>
        public DataTable CheckSameUserTransaction(SameUserTransaction ObjSameUserTransaction)
        {
            // Always yields exactly one row. The value is 'N' when no movement has that
            // nMovementNo or when another iModifyBy saved it.
            return DataAccess.ExecuteDataTable("SELECT IF(EXISTS (SELECT 1 FROM PmsStudyProductMovement WHERE nMovementNo = @nTransactionNo AND iModifyBy = @iUserId), 'Y', 'N') AS cIsSameUser", ObjSameUserTransaction);
        }
    }
}
