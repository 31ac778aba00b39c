/*
 * Holds table-name constants. Two of them, StudyProductBatchMst and StorageLocationMST, map to
 * names with a Pms prefix or different case, so there the constant name is not the table name.
 */
namespace Utility_LCS
{
    /// <summary>The tables that the controllers name.</summary>
    public class clsTableName
    {
        public const string RandomizationDetail = "RandomizationDetail";
        public const string StudyProductTreatmentTypeMapping = "StudyProductTreatmentTypeMapping";
        public const string WorkspaceSubjectMst = "WorkspaceSubjectMst";
        public const string StudyProductKitDispensingDtl = "StudyProductKitDispensingDtl";
        public const string StudyProductBatchMst = "PmsStudyProductBatchMst";
        public const string StorageLocationMST = "PmsStorageLocationMst";
    }
}
