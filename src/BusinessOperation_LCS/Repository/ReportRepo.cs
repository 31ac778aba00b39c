using BusinessDTO_LCS;
using System.Data;

namespace BusinessOperation_LCS.Repository
{
    public class PmsStockReceiptReportMasterRepo
    {
        /// <summary>The stock (receipts, with what is left of them, and their product, batch and location) that a report's DTO selects.</summary>
        const string Stock = "SELECT s.*, p.vProductName, b.vBatchLotNo, b.dExpDate, l.vStorageLocationName" + StockFrom;

        const string StockFrom = " FROM (" + PmsStudyProductRepo.AvailableStock + ") s LEFT JOIN PmsStudyProductMst p ON p.nProductNo = s.nProductNo LEFT JOIN PmsStudyProductBatchMst b ON b.nStudyProductBatchNo = s.nStudyProductBatchNo LEFT JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = s.nStorageLocationNo"
            + " WHERE (@vWorkSpaceID IS NULL OR s.vWorkSpaceID = @vWorkSpaceID) AND (@nProductNo = 0 OR s.nProductNo = @nProductNo) AND (@nStorageLocationNo = 0 OR s.nStorageLocationNo = @nStorageLocationNo) AND (@dFromDate IS NULL OR s.dReceiptDate >= @dFromDate) AND (@dToDate IS NULL OR s.dReceiptDate < @dToDate + INTERVAL 1 DAY)";

        const string Groups = " GROUP BY s.vWorkSpaceID, s.nProductNo, p.vProductName, s.nStudyProductBatchNo, b.vBatchLotNo";

        static string Moved(string type)
        {
            return "SUM((SELECT IFNULL(SUM(m.iQty), 0) FROM PmsStudyProductMovement m WHERE m.nReceiptNo = s.nReceiptNo AND m.vMovementType = '" + type + "')) AS i" + type + "Qty";
        }

        public DataTable GetStockReceiptReportDetailRepo(GeneralReportDTO objpms)
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM (" + Stock + ") x ORDER BY nReceiptNo", objpms);
        }

        /// <summary>Stock by product, batch and location: received, issued (moved out) and what is left.</summary>
        public DataTable GetStockReportDetailRepo(GeneralReportDTO objpms)
        {
            return DataAccess.ExecuteDataTable("SELECT s.vWorkSpaceID, s.nProductNo, p.vProductName, s.nStudyProductBatchNo, b.vBatchLotNo, s.nStorageLocationNo, l.vStorageLocationName, SUM(s.iReceivedQty) AS iReceivedQty, SUM(s.iReceivedQty - s.iAvailableQty) AS iIssuedQty, SUM(s.iAvailableQty) AS iStockQty"
                + StockFrom + Groups + ", s.nStorageLocationNo, l.vStorageLocationName", objpms);
        }

        /// <summary>For each product and batch: received, what went out by kind of movement, and the balance.</summary>
        public DataTable GetGetAccountabilityReportRepo(GeneralReportDTO objpms)
        {
            return DataAccess.ExecuteDataTable("SELECT s.vWorkSpaceID, s.nProductNo, p.vProductName, s.nStudyProductBatchNo, b.vBatchLotNo, SUM(s.iReceivedQty) AS iReceivedQty, " + Moved("Dispense") + ", " + Moved("Dispatch") + ", " + Moved("Transfer") + ", " + Moved("Return") + ", SUM(s.iAvailableQty) AS iBalanceQty"
                + StockFrom + Groups, objpms);
        }

        /// <summary>What was received of each product and batch.</summary>
        public DataTable ProductReceiptReportRepo(GeneralReportDTO objGeneralReportDTO)
        {
            return DataAccess.ExecuteDataTable("SELECT s.vWorkSpaceID, s.nProductNo, p.vProductName, s.nStudyProductBatchNo, b.vBatchLotNo, COUNT(*) AS iReceipts, SUM(s.iReceivedQty) AS iReceivedQty"
                + StockFrom + Groups, objGeneralReportDTO);
        }

        public DataTable GetStorageAreaDataMasterRepo()
        {
            return new PmsStorageAreaRepo().GetStorageAreaMasterRepo(null);
        }

        /// <summary>The retention samples (movements of kind Retention) taken from the stock that the DTO selects.</summary>
        public DataTable RetentionReportRepo(GeneralReportDTO objGeneralReportDTO)
        {
            return DataAccess.ExecuteDataTable("SELECT m.*, x.vProductName, x.vBatchLotNo, x.dExpDate, x.vStorageLocationName FROM PmsStudyProductMovement m JOIN (" + Stock + ") x ON x.nReceiptNo = m.nReceiptNo WHERE m.vMovementType = 'Retention' ORDER BY m.nMovementNo", objGeneralReportDTO);
        }

        /// <summary>For the KiTypeDTO's project: the visits of its subjects (screening date + day of the dosing plan) in the coming week whose kits are not dispensed yet.</summary>
        public DataTable Proc_WeeklyPendingVisitWiseKit(KiTypeDTO _objKitTypeDTO)
        {
            return DataAccess.ExecuteDataTable("SELECT s.vSubjectId, d.vActivityName AS vVisitName, DATE(s.dScreeningDate + INTERVAL d.iDayNo DAY) AS dVisitDate, COUNT(*) AS iKits FROM WorkspaceSubjectMst s JOIN PmsDosingDetail d ON d.vWorkSpaceID = s.vWorkSpaceID"
                + " WHERE s.vWorkSpaceID = @vWorkSpaceID AND DATE(s.dScreeningDate + INTERVAL d.iDayNo DAY) BETWEEN CURDATE() AND CURDATE() + INTERVAL 7 DAY"
                + " AND NOT EXISTS (SELECT 1 FROM StudyProductKitDispensingDtl k WHERE k.vWorkSpaceID = s.vWorkSpaceID AND k.vSubjectId = s.vSubjectId AND k.vVisitName = d.vActivityName)"
                + " GROUP BY s.vSubjectId, d.vActivityName, dVisitDate ORDER BY dVisitDate, s.vSubjectId", _objKitTypeDTO);
        }

        public DataTable GetEmailSetup(EmailSetupDTO objpms)
        {
            return DataAccess.ExecuteDataTable("SELECT e.*, u.vUserName, u.vEmailId FROM PmsEmailSetup e JOIN Pms_UserMst u ON u.iUserId = e.iUserId WHERE e.vWorkSpaceID = @vWorkSpaceID AND (@vOperation IS NULL OR e.vOperation = @vOperation) ORDER BY e.nEmailSetupNo", objpms);
        }

        public DataTable GetUserNameProfileWise(GeneralEmailDTO objpms)
        {
            return DataAccess.ExecuteDataTable("SELECT iUserId, vUserName, vEmailId FROM Pms_UserMst WHERE vUserTypeCode = @vUserTypeCode ORDER BY vUserName", objpms);
        }

        /// <summary>Saves that the user gets the mail of the operation in the project; returns the set-up of that operation.</summary>
        public DataTable InsertEmailSetup(EmailSetupDTO objpms)
        {
            DataAccess.ExecuteNonQuery("INSERT INTO PmsEmailSetup (vWorkSpaceID, vOperation, iUserId, cStatusIndi, iModifyBy, dModifyOn) VALUES (@vWorkSpaceID, @vOperation, @iUserId, @cStatusIndi, @iModifyBy, NOW())", objpms);
            return GetEmailSetup(objpms);
        }
    }

    public class PmsStockReportMasterRepo : PmsStockReceiptReportMasterRepo { }
}
