/*
 * Request shapes for the general lookups in PmsGeneralRepo. Seven of the classes here are empty
 * subclasses that reuse a BusinessDTO_LCS type unchanged under this namespace, and an instance of
 * one is also an instance of its base type; the rest are small key sets.
 */
namespace BusinessDTO_ELROLIA
{
    /// <summary>The record whose saved versions are asked for: the master table and the record's number.</summary>
    public class AuditTrailDTO
    {
        public string vTableName { get; set; }
        /// <summary>
        /// Matched in the column that GetAuditTrail takes as the key: for a table whose first
        /// column is nReasonNo, "7" reads the versions whose nReasonNo is 7.
        /// </summary>
        public string vRecordNo { get; set; }
    }

    public class PmsReasonMstDTO : BusinessDTO_LCS.PmsReasonMstDTO { }

    public class PmsStorageAreaDTO : BusinessDTO_LCS.PmsStorageAreaDTO { }

    public class ProjectDetailDTO : BusinessDTO_LCS.ProjectDetailDTO { }

    public class PmsStudyProductReceiptDTO : BusinessDTO_LCS.PmsStudyProductReceiptDTO { }

    /// <summary>
    /// Named differently from its base PmsProductBatchDTO; ProductNameMasterRepo reads only its
    /// vWorkSpaceID.
    /// </summary>
    public class ProductBatchDTO : BusinessDTO_LCS.PmsProductBatchDTO { }

    public class ExecuteDataTable : BusinessDTO_LCS.ExecuteDataTable { }

    public class StudyProductKitCreationDTO : BusinessDTO_LCS.StudyProductKitCreationDTO { }

    public class ProjectNameDTO
    {
        public string vWorkSpaceID { get; set; }
        /// <summary>
        /// ProjectNumberMasterRepo matches this as a prefix of vProjectNo: "P1" finds "P1" and
        /// "P10", and null matches every project with a number.
        /// </summary>
        public string vProjectNo { get; set; }
    }

    /// <summary>
    /// One user's chosen project and storage location, written with REPLACE INTO by
    /// Insert_SetProjectMst.
    /// </summary>
    public class SetProjectDTO
    {
        public int iUserId { get; set; }
        public string vWorkSpaceID { get; set; }
        public int nStorageLocationNo { get; set; }
    }

    public class ProductVerificationQty
    {
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
    }

    public class SendEmailDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vOperation { get; set; }
        public string nTransactionNo { get; set; }
        public string vData { get; set; }
        public string vProtocolNo { get; set; }
    }

    public class SameUserTransaction
    {
        /// <summary>
        /// Looked up as nMovementNo in PmsStudyProductMovement by CheckSameUserTransaction.
        /// </summary>
        public int nTransactionNo { get; set; }
        public int iUserId { get; set; }
    }
}
