/*
 * Request shapes for stock receipt and movement lookups. PmsGeneralRepo hands
 * PmsStudyProductReceiptDTO to the shared stock and movement queries, whose @-parameters take its
 * like-named fields. ProjectDetailDTO does the same for the site and reference document lookups.
 */
using System;

namespace BusinessDTO_LCS
{
    /// <summary>
    /// GetSiteParentIdRepoMaster binds only vWorkSpaceID from this; GetRefDocumentNo adds whatever
    /// the shared ProductBatchLocation condition names.
    /// </summary>
    public class ProjectDetailDTO
    {
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
        public int nStudyProductBatchNo { get; set; }
        public int nStorageLocationNo { get; set; }
    }

    public class PrintDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vRefDocumentNo { get; set; }
    }

    /// <summary>
    /// Each int reads 0 when the client leaves it out, and the shared queries receive that 0 as a
    /// value.
    /// </summary>
    public class PmsStudyProductReceiptDTO
    {
        public int nReceiptNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
        public int nStudyProductBatchNo { get; set; }
        public int nStorageLocationNo { get; set; }
        public string vRefDocumentNo { get; set; }
    }

    /// <summary>
    /// Both dates are nullable, so either one may be sent as null.
    /// </summary>
    public class ProjectDispatchDTO
    {
        public string vWorkSpaceID { get; set; }
        public DateTime? dFromDate { get; set; }
        public DateTime? dToDate { get; set; }
    }

    /// <summary>
    /// Carries a Password and a vRemark along with the receipt number, a DataopMode int and the
    /// cIsQAReview flag string.
    /// </summary>
    public class ProductReceiptSelectioNData
    {
        public int nReceiptNo { get; set; }
        public string cIsQAReview { get; set; }
        public int DataopMode { get; set; }
        public string Password { get; set; }
        public string vRemark { get; set; }
        public int iModifyBy { get; set; }
    }
}
