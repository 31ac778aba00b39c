using BusinessDTO_LCS;
using System;
using System.Data;
using Utility_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsProductInterStorageTransferRepo
    {
        /// <summary>The movements of this repository's kind.</summary>
        protected virtual string MovementType { get { return "Transfer"; } }

        /// <summary>The receipts s of the DTO's product, batch and location, where it names them.</summary>
        public const string ProductBatchLocation = "(@nProductNo = 0 OR s.nProductNo = @nProductNo) AND (@nStudyProductBatchNo = 0 OR s.nStudyProductBatchNo = @nStudyProductBatchNo) AND (@nStorageLocationNo = 0 OR s.nStorageLocationNo = @nStorageLocationNo)";

        /// <summary>The stock that a receipt DTO selects: its receipt where it names one, else its project, product, batch and location.</summary>
        public const string Selected = "SELECT s.* FROM (" + PmsStudyProductRepo.AvailableStock + ") s WHERE (@nReceiptNo = 0 OR s.nReceiptNo = @nReceiptNo) AND (@vWorkSpaceID IS NULL OR s.vWorkSpaceID = @vWorkSpaceID) AND " + ProductBatchLocation;

        /// <summary>The movements of one kind out of the stock that the DTO selects, of one document where it names one.</summary>
        public static DataTable Movements(string type, PmsStudyProductReceiptDTO dto)
        {
            return DataAccess.ExecuteDataTable("SELECT m.*, x.vWorkSpaceID, x.nProductNo, x.nStudyProductBatchNo FROM PmsStudyProductMovement m JOIN (" + Selected + ") x ON x.nReceiptNo = m.nReceiptNo WHERE m.vMovementType = @type AND (@vRefDocumentNo IS NULL OR m.vRefDocumentNo = @vRefDocumentNo) ORDER BY m.nMovementNo",
                new { type, dto.nReceiptNo, dto.vWorkSpaceID, dto.nProductNo, dto.nStudyProductBatchNo, dto.nStorageLocationNo, dto.vRefDocumentNo });
        }

        public DataTable FromStorageLocationRepo()
        {
            return new PmsStorageLOCMasterRepo().GetAllLocationMasterRepo();
        }

        /// <summary>The active locations other than vLocationCode that have a storage type of the same name as nStorageTypeId.</summary>
        public DataTable ToStorageLocationRepo(string nStorageTypeId, string vLocationCode)
        {
            return DataAccess.ExecuteDataTable("SELECT l.* FROM PmsStorageLocationMst l WHERE l.cActiveFlag = 'Y' AND IFNULL(l.vLocationCode, '') <> @vLocationCode AND EXISTS (SELECT 1 FROM PmsStorageTypeMst t JOIN PmsStorageTypeMst f ON f.vStorageTypeName = t.vStorageTypeName WHERE t.nStorageLocationNo = l.nStorageLocationNo AND f.nStorageTypeId = @nStorageTypeId) ORDER BY l.nStorageLocationNo", new { nStorageTypeId, vLocationCode });
        }

        /// <summary>The products of project id that have been received.</summary>
        public DataTable GetProductNameRepoMaster(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT DISTINCT p.nProductNo, p.vProductName FROM PmsStudyProductMst p JOIN PmsStudyProductReceipt r ON r.nProductNo = p.nProductNo WHERE r.vWorkSpaceID = @id ORDER BY p.vProductName", new { id });
        }

        /// <summary>The batches of product id received for project projectno.</summary>
        public DataTable GetBatchLotNoRepoMaster(string id, string projectno)
        {
            return DataAccess.ExecuteDataTable("SELECT DISTINCT b.nStudyProductBatchNo, b.vBatchLotNo, b.dExpDate FROM PmsStudyProductBatchMst b JOIN PmsStudyProductReceipt r ON r.nStudyProductBatchNo = b.nStudyProductBatchNo WHERE r.nProductNo = @id AND r.vWorkSpaceID = @projectno ORDER BY b.vBatchLotNo", new { id, projectno });
        }

        public DataTable GetTooltipDataRepoMaster(string id)
        {
            return DataAccess.ExecuteDataTable("SELECT m.*, f.vStorageLocationName AS vFromLocation, t.vStorageLocationName AS vToLocation FROM PmsStudyProductMovement m LEFT JOIN PmsStorageLocationMst f ON f.nStorageLocationNo = m.nFromLocationNo LEFT JOIN PmsStorageLocationMst t ON t.nStorageLocationNo = m.nToLocationNo WHERE m.nReceiptNo = @id ORDER BY m.nMovementNo", new { id });
        }

        /// <summary>The stock (receipts with what is left of them) that the DTO selects.</summary>
        public DataTable GetProductInterStorageTransferDataRepoMaster(ProjectDetailDTO ProjectDetailDTO)
        {
            return DataAccess.ExecuteDataTable("SELECT s.*, p.vProductName, b.vBatchLotNo, l.vStorageLocationName FROM (" + PmsStudyProductRepo.AvailableStock + ") s LEFT JOIN PmsStudyProductMst p ON p.nProductNo = s.nProductNo LEFT JOIN PmsStudyProductBatchMst b ON b.nStudyProductBatchNo = s.nStudyProductBatchNo LEFT JOIN PmsStorageLocationMst l ON l.nStorageLocationNo = s.nStorageLocationNo"
                + " WHERE s.vWorkSpaceID = @vWorkSpaceID AND " + ProductBatchLocation + " ORDER BY s.nReceiptNo", ProjectDetailDTO);
        }

        /// <summary>The movements of this kind of the DTO's project, of one document where it names one.</summary>
        public DataTable PrintProductInterStorageTransferDataRepoMaster(PrintDTO PrintDTO)
        {
            return Movements(MovementType, new PmsStudyProductReceiptDTO { vWorkSpaceID = PrintDTO.vWorkSpaceID, vRefDocumentNo = PrintDTO.vRefDocumentNo });
        }

        /// <summary>"Y" once QA approved the receipt, "R" once QA rejected it, else "N".</summary>
        public string CheckIsQAReviewDone(PmsStudyProductReceiptDTO objPmsStudyProductReceipt)
        {
            return Convert.ToString(DataAccess.ExecuteScalar("SELECT cIsQAReview FROM PmsStudyProductReceipt WHERE nReceiptNo = @nReceiptNo", objPmsStudyProductReceipt));
        }

        public string GetUnitDetailRepo(PmsStudyProductReceiptDTO objProductreceipt)
        {
            return Convert.ToString(DataAccess.ExecuteScalar("SELECT vUnit FROM PmsStudyProductReceipt WHERE nReceiptNo = @nReceiptNo", objProductreceipt));
        }

        /// <summary>The quantity left of the receipt.</summary>
        public string CheckAvailableStock(PmsStudyProductReceiptDTO objProductreceipt)
        {
            return Convert.ToString(DataAccess.ExecuteScalar("SELECT iAvailableQty FROM (" + PmsStudyProductRepo.AvailableStock + ") s WHERE s.nReceiptNo = @nReceiptNo", objProductreceipt));
        }
    }

    public class PmsQualityCheckMasterRepo : PmsProductInterStorageTransferRepo
    {
        protected override string MovementType { get { return "QC"; } }

        public DataTable ToStorageLocationRepo()
        {
            return FromStorageLocationRepo();
        }

        /// <summary>The quality-check movements of the DTO's project, of its product, batch and location where it names them.</summary>
        public DataTable GetQualityMovementDataRepoMaster(ProjectDetailDTO ProjectDetailDTO)
        {
            return Movements(MovementType, new PmsStudyProductReceiptDTO { vWorkSpaceID = ProjectDetailDTO.vWorkSpaceID, nProductNo = ProjectDetailDTO.nProductNo,
                nStudyProductBatchNo = ProjectDetailDTO.nStudyProductBatchNo, nStorageLocationNo = ProjectDetailDTO.nStorageLocationNo });
        }
    }

    public class PmsProductDispatchRepo
    {
        public DataTable GetDocTypeRepo()
        {
            return DataAccess.ExecuteDataTable("SELECT vDocTypeCode, vDocTypeName FROM PmsDocTypeMst ORDER BY vDocTypeCode");
        }

        /// <summary>The dispatches of the DTO's project, within its dates where it gives them.</summary>
        public DataTable ProductDispatchData(ProjectDispatchDTO ProjectDispatchDTO)
        {
            return DataAccess.ExecuteDataTable("SELECT m.*, r.vWorkSpaceID, r.nProductNo, r.nStudyProductBatchNo, p.vProductName FROM PmsStudyProductMovement m JOIN PmsStudyProductReceipt r ON r.nReceiptNo = m.nReceiptNo LEFT JOIN PmsStudyProductMst p ON p.nProductNo = r.nProductNo WHERE m.vMovementType = 'Dispatch' AND r.vWorkSpaceID = @vWorkSpaceID AND (@dFromDate IS NULL OR m.dMovementDate >= @dFromDate) AND (@dToDate IS NULL OR m.dMovementDate < @dToDate + INTERVAL 1 DAY) ORDER BY m.nMovementNo", ProjectDispatchDTO);
        }

        /// <summary>The project numbers, and the sites of the DTO's project to send to.</summary>
        public DataSet GetToProjectNoRepo(ProjectDispatchDTO objProjectDispatchDTO)
        {
            return DataAccess.ExecuteDataSet("SELECT vWorkSpaceID, vProjectNo FROM PmsStudyMst ORDER BY vProjectNo; SELECT nSiteNo, vSiteName FROM PmsSiteMst WHERE vWorkSpaceID = @vWorkSpaceID ORDER BY nSiteNo;", objProjectDispatchDTO ?? new ProjectDispatchDTO());
        }
    }

    public class PmsProductReturnMasterRepo
    {
        /// <summary>Records the QA review of a returned receipt: approved (Add) or rejected (Edit).</summary>
        public string InsertPmsProductReturnDtlQA(ProductReceiptSelectioNData ProductReceiptSelectioNData)
        {
            bool approved = ProductReceiptSelectioNData.DataopMode == (int)Utilities.DataObjOpenSaveModeEnum.Add;
            DataAccess.ExecuteNonQuery("UPDATE PmsStudyProductReceipt SET cIsQAReview = @review, iModifyBy = @iModifyBy, dModifyOn = NOW() WHERE nReceiptNo = @nReceiptNo",
                new { review = approved ? ProductReceiptSelectioNData.cIsQAReview : "R", ProductReceiptSelectioNData.iModifyBy, ProductReceiptSelectioNData.nReceiptNo });
            return approved ? "Approved" : "Rejected";
        }
    }
}
