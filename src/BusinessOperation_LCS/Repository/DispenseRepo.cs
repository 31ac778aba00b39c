/*
 * Handles data access for dispensing study product and for the line clearance of a project, all
 * through DataAccess with "@Name" parameters filled from the DTO's properties.
 * PmsProductDispenseMasterRepo reads periods, dosing activities and details, and dispense
 * movements, which are joined to receipts because receipts carry the project and product. It also
 * reads available stock by product or outer barcode, sets QA approval, and saves combinational
 * product rows with an audit copy. PmsLineClearanceRepo upserts one row per check point and copies
 * each written row to PmsLineClearance_Audit in the same batch.
 */
using BusinessDTO_LCS;
using System.Collections.Generic;
using System.Data;
using Utility_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsProductDispenseMasterRepo
    {
        /// <summary>The stock of the DTO's project with its product, batch, expiry and outer-label barcode.</summary>
        const string StockDetail = "SELECT s.nReceiptNo, s.vWorkSpaceID, s.nProductNo, p.vProductName, b.vBatchLotNo, b.dExpDate, s.vBarcode, s.vUnit, s.iAvailableQty FROM (" + PmsStudyProductRepo.AvailableStock + ") s LEFT JOIN PmsStudyProductMst p ON p.nProductNo = s.nProductNo LEFT JOIN PmsStudyProductBatchMst b ON b.nStudyProductBatchNo = s.nStudyProductBatchNo ";

        /// <summary>The dispensing movements of the DTO's project, of one subject where it names one.</summary>
        const string Dispensed = "SELECT m.*, r.nProductNo, p.vProductName FROM PmsStudyProductMovement m JOIN PmsStudyProductReceipt r ON r.nReceiptNo = m.nReceiptNo LEFT JOIN PmsStudyProductMst p ON p.nProductNo = r.nProductNo WHERE m.vMovementType = 'Dispense' AND r.vWorkSpaceID = @vWorkSpaceID AND (@vSubjectNo IS NULL OR m.vSubjectNo = @vSubjectNo) ORDER BY m.nMovementNo";

        public DataTable GetNoOfPeriods(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT iPeriod, vPeriodName FROM PmsPeriodMst WHERE vWorkSpaceID = @id ORDER BY iPeriod", new { id });
        }

        public IEnumerable<vActivity> GetActivityListRepo(string id, int iPeriod)
        {
            // DISTINCT is needed because PmsDosingDetail holds a row per day and dose, so a node's
            // activity would otherwise repeat.
            return Utilities.ConvertDataTable<vActivity>(DataAccess.ExecuteDataTable("SELECT DISTINCT iNodeId, vActivityName FROM PmsDosingDetail WHERE vWorkSpaceID = @id AND iPeriod = @iPeriod ORDER BY iNodeId", new { id, iPeriod }), "");
        }

        public DataTable GetDosingDetailRepo(string id, int iPeriod, int iNodeId)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsDosingDetail WHERE vWorkSpaceID = @id AND iPeriod = @iPeriod AND iNodeId = @iNodeId ORDER BY iDayNo, iDoseNo", new { id, iPeriod, iNodeId });
        }

        public DataTable GetDispenseDetailRepo(string id, int iPeriod, int iDayNo, int iDoseNo)
        {
            // The movement table supplies no project filter here, so the receipt join provides
            // vWorkSpaceID and nProductNo; only 'Dispense' movements count.
            return DataAccess.ExecuteDataTable("SELECT m.*, r.nProductNo FROM PmsStudyProductMovement m JOIN PmsStudyProductReceipt r ON r.nReceiptNo = m.nReceiptNo WHERE m.vMovementType = 'Dispense' AND r.vWorkSpaceID = @id AND m.iPeriod = @iPeriod AND m.iDayNo = @iDayNo AND m.iDoseNo = @iDoseNo ORDER BY m.nMovementNo", new { id, iPeriod, iDayNo, iDoseNo });
        }

        public DataTable GetDetailForBarcodePrintRepo(PmsProductDispenseDTO objpms)
        {
            // StockDetail ends with a space, so the WHERE is appended directly; nProductNo 0
            // returns stock of every product.
            return DataAccess.ExecuteDataTable(StockDetail + "WHERE s.vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR s.nProductNo = @nProductNo) ORDER BY s.nReceiptNo", objpms);
        }

        public DataTable GetProductDetailByProjectNoRepo(PmsProductDispenseDTO objpms)
        {
            // Only vWorkSpaceID and nProductNo are copied into the new DTO.
            return new PmsProductInterStorageTransferRepo().GetProductInterStorageTransferDataRepoMaster(new ProjectDetailDTO { vWorkSpaceID = objpms.vWorkSpaceID, nProductNo = objpms.nProductNo });
        }

        public DataTable DispenseAuthorizationforBlindedStudy(DispenseAuthorizationforBlindedStudy objDispenseAuto)
        {
            // This shares the Dispensed query with PmsProductDuringDispense; a null vSubjectNo on
            // the DTO returns the whole project's dispensing.
            return DataAccess.ExecuteDataTable(Dispensed, objDispenseAuto);
        }

        /// <summary>Records the QA approval of the dispensing from the receipt.</summary>
        public string Insert_ProductDispenseQAApprove(ProductReceiptSelectioNData ProductReceiptSelectioNData)
        {
            // Every dispense movement of the receipt is marked as reviewed. The reply is
            // "Approved" however many rows changed, zero included.
            DataAccess.ExecuteNonQuery("UPDATE PmsStudyProductMovement SET cIsQAReview = 'Y', iModifyBy = @iModifyBy WHERE nReceiptNo = @nReceiptNo AND vMovementType = 'Dispense'", ProductReceiptSelectioNData);
            return "Approved";
        }

        public DataTable PmsProductDuringDispense(PmsProductDispenseDTO objpms)
        {
            return DataAccess.ExecuteDataTable(Dispensed, objpms);
        }

        public DataTable GetInfoFromOuterBarcode(PmsProductDispenseDTO objpms)
        {
            // The barcode alone selects the stock, with no project filter.
            return DataAccess.ExecuteDataTable(StockDetail + "WHERE s.vBarcode = @vBarcode", objpms);
        }

        public DataTable PmsGetInfoForCombinational(PmsProductDispenseDTO objpms)
        {
            return new PmsStudyProductRepo().GetAllStudyProductData(objpms.vWorkSpaceID);
        }

        public string InsertCombinationalInfo(List<combinational> objpms)
        {
            // SaveMaster inserts when nCombinationalNo is 0 or below and updates otherwise, then
            // appends the saved row to PmsCombinational_Audit. The reply is "Saved" whatever
            // SaveMaster returns, and an empty list writes nothing.
            foreach (combinational item in objpms)
                DataAccess.SaveMaster("PmsCombinational", "nCombinationalNo", "vWorkSpaceID,nProductNo,nCombinedProductNo,iQty,cStatusIndi,iModifyBy", item, true);
            return "Saved";
        }

        public DataTable CombinationalInfo(combinational objpms)
        {
            // The product master is joined twice, as p and q, to name both the product and the
            // product it is combined with; nProductNo 0 means all products.
            return DataAccess.ExecuteDataTable("SELECT c.*, p.vProductName, q.vProductName AS vCombinedProductName FROM PmsCombinational c LEFT JOIN PmsStudyProductMst p ON p.nProductNo = c.nProductNo LEFT JOIN PmsStudyProductMst q ON q.nProductNo = c.nCombinedProductNo WHERE c.vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR c.nProductNo = @nProductNo) ORDER BY c.nCombinationalNo", objpms);
        }

        public DataTable AuditTrail(combinational objpms)
        {
            // nProductNo 0 means every product, and nAuditNo order gives the oldest first.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsCombinational_Audit WHERE vWorkSpaceID = @vWorkSpaceID AND (@nProductNo = 0 OR nProductNo = @nProductNo) ORDER BY nAuditNo", objpms);
        }
    }

    public class PmsLineClearanceRepo
    {
        public DataSet GetLineClearanceData(PmsLineClearanceDTO objpms)
        {
            return DataAccess.ExecuteDataSet("SELECT * FROM PmsLineClearance WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nLineClearanceNo", objpms);
        }

        public string InsertPmsLineClearance(PmsLineClearanceDTO objpms)
        {
            // The two public inserts differ only in the cIsQAReview flag: 'N' here and 'Y' for QA.
            return Save(objpms, "N");
        }

        public string InsertPmsLineClearanceForQA(PmsLineClearanceDTO objpms)
        {
            return Save(objpms, "Y");
        }

        /// <summary>Saves each check point of the project (one row per check point), reviewed by QA or not, with a copy in the audit table.</summary>
        string Save(PmsLineClearanceDTO objpms, string cIsQAReview)
        {
            // Each row runs a two-statement batch. When the insert hits a unique key, the update
            // sets nLineClearanceNo = LAST_INSERT_ID(nLineClearanceNo), so LAST_INSERT_ID then
            // names the existing row. Either way, the second INSERT copies the row just written
            // into the audit table, with NULL filling its first column ahead of t.*. A null Table
            // throws at the foreach.
            foreach (TableTypeLineClearance row in objpms.Table)
                DataAccess.ExecuteNonQuery("INSERT INTO PmsLineClearance (vWorkSpaceID, vCheckPoint, cStatus, vRemark, cIsQAReview, iModifyBy, dModifyOn) VALUES (@vWorkSpaceID, @vCheckPoint, @cStatus, @vRemark, @cIsQAReview, @iModifyBy, NOW())"
                    + " ON DUPLICATE KEY UPDATE nLineClearanceNo = LAST_INSERT_ID(nLineClearanceNo), cStatus = VALUES(cStatus), vRemark = VALUES(vRemark), cIsQAReview = VALUES(cIsQAReview), iModifyBy = VALUES(iModifyBy), dModifyOn = NOW();"
                    + " INSERT INTO PmsLineClearance_Audit SELECT NULL, t.* FROM PmsLineClearance t WHERE nLineClearanceNo = LAST_INSERT_ID();",
                    new { objpms.vWorkSpaceID, row.vCheckPoint, row.cStatus, row.vRemark, cIsQAReview, objpms.iModifyBy });
            // "Saved" is returned even when Table is empty and nothing was written.
            return "Saved";
        }

        public DataTable LineClearanceAuditData(PmsLineClearanceDTO objpms)
        {
            // Rows come oldest first by nAuditNo.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsLineClearance_Audit WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nAuditNo", objpms);
        }
    }
}
