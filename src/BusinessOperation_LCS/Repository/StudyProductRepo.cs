/*
 * Reads and writes the study product master, its batches and the stock figures used for transfers.
 * Each method sends SQL to DataAccess, with an anonymous object or a DTO supplying the @
 * parameters. Saves go through DataAccess.SaveMaster with a fixed column list, and the product
 * insert reuses the edit path after zeroing the key. AvailableStock is a shared subquery that
 * gives each receipt's remaining balance. The product lookup and the batch lookup both wrap it and
 * sum that balance, so changing its columns changes both. Audit reads come from
 * DataAccess.GetAudit, keyed by table name and key column.
 */
using BusinessDTO_LCS;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsStudyProductRepo
    {
        /// <summary>
        /// The column list handed to SaveMaster for both product insert and edit; the key
        /// nProductNo is passed to it separately.
        /// </summary>
        const string Columns = "vWorkSpaceID,vProductName,nProductTypeID,vProductForm,vStrength,vUnit,dApprovalDate,cStatusIndi,vRemark,iModifyBy";

        /// <summary>The received quantity of each receipt less what has moved out of it.</summary>
        public const string AvailableStock = "SELECT r.*, r.iReceivedQty - IFNULL((SELECT SUM(m.iQty) FROM PmsStudyProductMovement m WHERE m.nReceiptNo = r.nReceiptNo), 0) AS iAvailableQty FROM PmsStudyProductReceipt r";

        /// <summary>
        /// The LEFT JOIN keeps products whose nProductTypeID matches no type row, and their
        /// vProductType is then null.
        /// </summary>
        public DataTable GetAllStudyProductData(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT p.*, t.vProductType FROM PmsStudyProductMst p LEFT JOIN PmsProductTypeMst t ON t.nProductTypeID = p.nProductTypeID WHERE p.vWorkSpaceID = @id ORDER BY p.nProductNo", new { id });
        }

        /// <summary>
        /// Zeroing nProductNo keeps the shared save in EditPmsStudyProductData from targeting an
        /// existing key.
        /// </summary>
        public string InsertPmsStudyProductData(PmsStudyProductDTO objStudyProduct)
        {
            // The reset is made on the caller's own object; a null DTO skips it and reaches
            // SaveMaster as null.
            if (objStudyProduct != null)
                objStudyProduct.nProductNo = 0;
            return EditPmsStudyProductData(objStudyProduct);
        }

        /// <summary>
        /// The ?. turns a null result from SaveMaster into a null string instead of an exception.
        /// </summary>
        public string EditPmsStudyProductData(PmsStudyProductDTO objStudyProduct)
        {
            return DataAccess.SaveMaster("PmsStudyProductMst", "nProductNo", Columns, objStudyProduct, true)?.ToString();
        }

        /// <summary>
        /// ConvertDataTable fills each CProjectNo property named like a column and leaves DBNull
        /// values at the property's default.
        /// </summary>
        public IEnumerable<CProjectNo> GetProjectNoList()
        {
            return Utilities.ConvertDataTable<CProjectNo>(DataAccess.ExecuteDataTable("SELECT vWorkSpaceID, vProjectNo FROM PmsStudyMst ORDER BY vProjectNo"), "");
        }

        public IEnumerable<PmsStudyProductDTO> GetStudyProductAuditTrailData(int id)
        {
            return Utilities.ConvertDataTable<PmsStudyProductDTO>(DataAccess.GetAudit("PmsStudyProductMst", "nProductNo", id), "");
        }

        /// <summary>
        /// An id that matches no row gives an empty list rather than null.
        /// </summary>
        public IEnumerable<PmsStudyProductDTO> GetStudyProductDataById(int id)
        {
            return Utilities.ConvertDataTable<PmsStudyProductDTO>(DataAccess.ExecuteDataTable("SELECT * FROM PmsStudyProductMst WHERE nProductNo = @id", new { id }), "");
        }

        public DataTable GetSponsorNameRepo()
        {
            return DataAccess.ExecuteDataTable("SELECT nSponsorNo, vSponsorName FROM PmsSponsorMst ORDER BY vSponsorName");
        }

        /// <summary>The transfers (movements of type Transfer) of the DTO's project, of its product where it names one.</summary>
        public DataTable ProductTransferDetailRepo(ProductTransferDetail ObjProductTransferDetail)
        {
            // An nProductNo of 0 in the DTO switches off the product filter, so every transfer of
            // the workspace is returned. The join to the receipt supplies the workspace, product
            // and batch that a movement row lacks.
            return DataAccess.ExecuteDataTable("SELECT m.*, r.vWorkSpaceID, r.nProductNo, r.nStudyProductBatchNo FROM PmsStudyProductMovement m JOIN PmsStudyProductReceipt r ON r.nReceiptNo = m.nReceiptNo WHERE m.vMovementType = 'Transfer' AND r.vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR r.nProductNo = @nProductNo) ORDER BY m.nMovementNo", ObjProductTransferDetail);
        }

        /// <summary>The products of the DTO's project that have stock left.</summary>
        public DataTable StudyProductDataForTransferRepo(ProductTransferDetail objProductTransferDetail)
        {
            // Sums the per-receipt balance per product and drops products whose total is zero or
            // less. Example: two receipts of 10 and 3, with 4 moved out of the first, give 6 + 3 =
            // 9. A null DTO is replaced by a new ProductTransferDetail, so the parameters still
            // exist.
            return DataAccess.ExecuteDataTable("SELECT p.nProductNo, p.vProductName, SUM(s.iAvailableQty) AS iAvailableQty FROM (" + AvailableStock + ") s JOIN PmsStudyProductMst p ON p.nProductNo = s.nProductNo WHERE s.vWorkSpaceID = @vWorkSpaceID GROUP BY p.nProductNo, p.vProductName HAVING SUM(s.iAvailableQty) > 0", objProductTransferDetail ?? new ProductTransferDetail());
        }

        public DataTable GetApprovalDateRepository(PmsStudyProductDTO _StudyProduct)
        {
            // A null vWorkSpaceID or an nProductNo of 0 each switches off its own filter. A null
            // DTO becomes a new PmsStudyProductDTO, and that object's defaults then decide which
            // filters apply.
            return DataAccess.ExecuteDataTable("SELECT nProductNo, vProductName, dApprovalDate FROM PmsStudyProductMst WHERE (@vWorkSpaceID IS NULL OR vWorkSpaceID = @vWorkSpaceID) AND (@nProductNo = 0 OR nProductNo = @nProductNo) ORDER BY nProductNo", _StudyProduct ?? new PmsStudyProductDTO());
        }

        /// <summary>The saved versions of the DTO's product, each with vChangedColumns: the columns that differ from the version before.</summary>
        public DataTable GetStudyProductAuditTrailColor(PmsStudyProductDTO _StudyProduct)
        {
            // Versions are compared in the order that GetAudit returns them.
            DataTable dt = DataAccess.GetAudit("PmsStudyProductMst", "nProductNo", _StudyProduct.nProductNo);
            // The bookkeeping columns are left out, so a save that only changes the modifier or
            // the time lists no change. The list is taken before vChangedColumns is added, so that
            // column is never compared.
            string[] compared = dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Except(new[] { "nAuditNo", "iModifyBy", "dModifyOn" }).ToArray();
            dt.Columns.Add("vChangedColumns");
            // The loop starts at row 1 because row 0 has no earlier version, and its
            // vChangedColumns stays DBNull. Example: if vStrength goes from 5 to 10 between rows 0
            // and 1, row 1 gets "vStrength".
            for (int i = 1; i < dt.Rows.Count; i++)
                dt.Rows[i]["vChangedColumns"] = string.Join(",", compared.Where(c => !Equals(dt.Rows[i][c], dt.Rows[i - 1][c])));
            return dt;
        }

        public string GetStudyProductVerification(int id)
        {
            int rows = DataAccess.ExecuteNonQuery("UPDATE PmsStudyProductMst SET cIsVerified = 'Y' WHERE nProductNo = @id", new { id });
            // Any matched row gives "Verified"; an id that matches nothing gives "Not found".
            return rows > 0 ? "Verified" : "Not found";
        }
    }

    /// <summary>
    /// Holds the batch master lookups and saves, and the project search limited by user scope.
    /// </summary>
    public class PmsProductBatchMasterRepo
    {
        /// <summary>The projects whose number starts with projectno, of project type typecode, in the scope of user id.</summary>
        public DataTable GetProjectNoMaster(string id, string projectno, string typecode)
        {
            // CONCAT(@projectno, '%') makes the input a prefix, so "GN" matches "GN-1" and "GN-2".
            // Scope rows with cStatusIndi 'D' are excluded, while a null status counts as 'N' and
            // stays in.
            return DataAccess.ExecuteDataTable("SELECT p.vWorkSpaceID, p.vProjectNo, p.vStudyCode FROM PmsStudyMst p WHERE p.vProjectNo LIKE CONCAT(@projectno, '%') AND p.vProjectTypeCode = @typecode AND p.vWorkSpaceID IN (SELECT vWorkSpaceID FROM PmsScopeMst WHERE iUserId = @id AND IFNULL(cStatusIndi, 'N') <> 'D') ORDER BY p.vProjectNo", new { id, projectno, typecode });
        }

        /// <summary>
        /// Only forwards to GetProjectNoMaster, so both return the same rows.
        /// </summary>
        public DataTable GetProjectNoMaster_New(string id, string projectno, string typecode)
        {
            return GetProjectNoMaster(id, projectno, typecode);
        }

        public DataTable GetProtocolAndSiteByView(string vStudyCode)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM view_workspaceprotocoldetail WHERE vStudyCode = @vStudyCode", new { vStudyCode });
        }

        public DataTable GetProtocolAndSite(string vStudyCode)
        {
            // Only forwards to GetProtocolAndSiteByView.
            return GetProtocolAndSiteByView(vStudyCode);
        }

        public DataTable GetAllProductBatchDataMaster(string id)
        {
            // The LEFT JOIN keeps batches with no matching product row, and their vProductName is
            // then null.
            return DataAccess.ExecuteDataTable("SELECT b.*, p.vProductName FROM PmsStudyProductBatchMst b LEFT JOIN PmsStudyProductMst p ON p.nProductNo = b.nProductNo WHERE b.vWorkSpaceID = @id ORDER BY b.nStudyProductBatchNo", new { id });
        }

        public DataTable GetProductNameProductbatchMaster(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT nProductNo, vProductName FROM PmsStudyProductMst WHERE vWorkSpaceID = @id ORDER BY vProductName", new { id });
        }

        public DataTable GetProductBatchDataIDMaster(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsStudyProductBatchMst WHERE nStudyProductBatchNo = @id", new { id });
        }

        public DataTable GetAuditTrailMaster(string id)
        {
            return DataAccess.GetAudit("PmsStudyProductBatchMst", "nStudyProductBatchNo", id);
        }

        /// <summary>
        /// Unlike the product insert, the key is not reset here, so the DTO's own
        /// nStudyProductBatchNo reaches SaveMaster.
        /// </summary>
        public string InsertPMSDataProductbatch(PmsProductBatchDTO ObjProductBatch)
        {
            return DataAccess.SaveMaster("PmsStudyProductBatchMst", "nStudyProductBatchNo", "nProductNo,vWorkSpaceID,vBatchLotNo,dMfgDate,dExpDate,cStatusIndi,vRemark,iModifyBy", ObjProductBatch, true)?.ToString();
        }

        /// <summary>The batches of the DTO's project (and product, where it names one) that have stock left.</summary>
        public DataTable StudyProductBatchDataForTransferRepo(ProductTransferDetail objProductTransferDetail)
        {
            // Groups the AvailableStock balances per batch; receipts whose batch number has no
            // batch row drop out through the inner join. An nProductNo of 0 keeps all products of
            // the workspace.
            return DataAccess.ExecuteDataTable("SELECT b.nStudyProductBatchNo, b.vBatchLotNo, b.nProductNo, SUM(s.iAvailableQty) AS iAvailableQty FROM (" + PmsStudyProductRepo.AvailableStock + ") s JOIN PmsStudyProductBatchMst b ON b.nStudyProductBatchNo = s.nStudyProductBatchNo WHERE s.vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR s.nProductNo = @nProductNo) GROUP BY b.nStudyProductBatchNo, b.vBatchLotNo, b.nProductNo HAVING SUM(s.iAvailableQty) > 0", objProductTransferDetail ?? new ProductTransferDetail());
        }
    }
}
