/*
 * Gives each database view a string constant equal to its own name, so callers refer to a view by
 * a compile-time symbol instead of a literal. Because these are const, the values are copied into
 * each calling assembly at compile time, and a changed value takes effect only where callers are
 * rebuilt.
 */
namespace Utility_ELROLIA
{
    /// <summary>The views that the controllers name (src/Database/schema.sql).</summary>
    public class clsViewName
    {
        public const string View_RandomizationDetail = "View_RandomizationDetail";
        public const string View_StudyMst = "View_StudyMst";
        public const string View_StudyProductKitTypeMst = "View_StudyProductKitTypeMst";
        public const string View_StudyProductKitCreationSubDtl = "View_StudyProductKitCreationSubDtl";
        public const string View_StudyProductDesignMst = "View_StudyProductDesignMst";
        public const string View_StudyProductKitDesc = "View_StudyProductKitDesc";
        public const string View_StudyProductMinInventoryDtl = "View_StudyProductMinInventoryDtl";
        public const string View_StudyProductKitCreationDtl = "View_StudyProductKitCreationDtl";
        public const string View_PatientRandomization = "View_PatientRandomization";
        public const string View_GetCodeUnblindData = "View_GetCodeUnblindData";
        public const string View_RoleOperationMatrix = "View_RoleOperationMatrix";
        public const string View_DosingDetail = "View_DosingDetail";
        public const string View_WorkSpaceNodeDetail = "View_WorkSpaceNodeDetail";
        public const string View_StudyProductDispensingDtl = "View_StudyProductDispensingDtl";
        public const string View_StudyProductKitTypeMapping = "View_StudyProductKitTypeMapping";
        public const string View_WorkspaceSubjectMst = "View_WorkspaceSubjectMst";
        public const string View_BarCodeKitBox = "View_BarCodeKitBox";
        /// <summary>
        /// This name is lowercase, as is the literal in GetProtocolAndSiteByView. Where the server
        /// compares view names case-sensitively, both must match the schema exactly.
        /// </summary>
        public const string view_workspaceprotocoldetail = "view_workspaceprotocoldetail";
        public const string View_StudyProductLabelCreationDtl = "View_StudyProductLabelCreationDtl";
        public const string View_WorkspaceSubjectMstForPatientRegistration = "View_WorkspaceSubjectMstForPatientRegistration";
        public const string View_StudyProductMst = "View_StudyProductMst";
    }
}
