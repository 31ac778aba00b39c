/*
 * Study setup shapes: studies and sites, user scope, role-operation rights, operations, periods
 * and user activity records. A study can point to a parent through vParentWorkSpaceID, and a site
 * can point to a parent site through nParentSiteNo.
 */
namespace BusinessDTO_LCS
{
    public class PmsStudyMasterDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vProjectNo { get; set; }
        public string vStudyCode { get; set; }
        /// <summary>
        /// GetScopeWiseProjectForStudy drops the PmsStudyMst rows where this column is neither null
        /// nor empty.
        /// </summary>
        public string vParentWorkSpaceID { get; set; }
        public int nSponsorNo { get; set; }
        public string vProjectTypeCode { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class PmsSiteMasterDTO
    {
        public int nSiteNo { get; set; }
        public string vSiteName { get; set; }
        /// <summary>
        /// An int, so it reads 0 when not set; GetSiteParentIdRepoMaster returns it for every site
        /// of a project.
        /// </summary>
        public int nParentSiteNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class PmsGet_UserActivity
    {
        public int iUserId { get; set; }
    }

    public class PmsSave_UserActivity
    {
        public int iUserId { get; set; }
        public string vActivity { get; set; }
    }

    /// <summary>
    /// GetScopeWiseProject joins PmsScopeMst on vWorkSpaceID, filters it by iUserId and leaves out
    /// rows whose cStatusIndi is 'D'; a null status counts as kept.
    /// </summary>
    public class PmsScopeMasterDTO
    {
        public int nScopeNo { get; set; }
        public int iUserId { get; set; }
        public string vWorkSpaceID { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    /// <summary>
    /// Keyed by role code and operation code, not by user.
    /// </summary>
    public class PmsRoleOperationMatrixDTO
    {
        public string vUserTypeCode { get; set; }
        public int nOperationCode { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class PmsOperationMasterDTO
    {
        public int nOperationCode { get; set; }
        public string vOperationName { get; set; }
        public string vOperationPath { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }

    public class PmsPeriodDTO
    {
        public int nPeriodNo { get; set; }
        public string vWorkSpaceID { get; set; }
        public int iPeriod { get; set; }
        public string vPeriodName { get; set; }
        public string cStatusIndi { get; set; }
        public int iModifyBy { get; set; }
    }
}
