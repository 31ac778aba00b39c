/*
 * Study product, batch and project lookup shapes. Products and batches belong to a project through
 * vWorkSpaceID, and a batch belongs to its product through nProductNo. Their dates are nullable,
 * so an unknown date can be null rather than DateTime.MinValue.
 */
using System;

namespace BusinessDTO_LCS
{
    public class PmsStudyProductDTO
    {
        public int nProductNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public string vProductName { get; set; }
        public int nProductTypeID { get; set; }
        public string vProductForm { get; set; }
        public string vStrength { get; set; }
        public string vUnit { get; set; }
        public DateTime? dApprovalDate { get; set; }
        public string cIsVerified { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
        public DateTime? dModifyOn { get; set; }
    }

    /// <summary>
    /// Same two fields as ELROLIA's ProjectNameDTO, but a separate type.
    /// </summary>
    public class CProjectNo
    {
        public string vWorkSpaceID { get; set; }
        public string vProjectNo { get; set; }
    }

    public class ProductTransferDetail
    {
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
    }

    /// <summary>
    /// GetBatchLotNoMasterRepo lists PmsStudyProductBatchMst rows by the same project and product
    /// pair, with dExpDate, ordered by vBatchLotNo.
    /// </summary>
    public class PmsProductBatchDTO
    {
        public int nStudyProductBatchNo { get; set; }
        public int nProductNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public string vBatchLotNo { get; set; }
        public DateTime? dMfgDate { get; set; }
        public DateTime? dExpDate { get; set; }
        public string cStatusIndi { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }
}
