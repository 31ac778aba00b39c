/*
 * Saves and reads the study setup records: studies, sites, user scopes, role-operation rights,
 * operations and periods. Studies and role rights are written with REPLACE INTO, so a row that
 * clashes on a key is replaced. The other masters go through DataAccess.SaveMaster with a fixed
 * column list. User activity is stored as appended rows, and only the latest one is read back.
 */
using BusinessDTO_LCS;
using System;
using System.Data;

namespace BusinessOperation_LCS.Repository
{
    public class PmsStudyMasterRepo
    {
        public string save_StudyMaster(PmsStudyMasterDTO ObjPmsStudyMasterDTO)
        {
            // A null DTO returns null and the table is not touched.
            if (ObjPmsStudyMasterDTO == null)
                return null;
            // REPLACE deletes a clashing row and inserts a new one, so any column not in this list
            // returns to its default on a re-save. dModifyOn is always set from NOW().
            DataAccess.ExecuteNonQuery("REPLACE INTO PmsStudyMst (vWorkSpaceID, vProjectNo, vStudyCode, vParentWorkSpaceID, nSponsorNo, vProjectTypeCode, cStatusIndi, iModifyBy, dModifyOn) VALUES (@vWorkSpaceID, @vProjectNo, @vStudyCode, @vParentWorkSpaceID, @nSponsorNo, @vProjectTypeCode, @cStatusIndi, @iModifyBy, NOW())", ObjPmsStudyMasterDTO);
            // Returns the caller's own workspace id, not a value read back from the table.
            return ObjPmsStudyMasterDTO.vWorkSpaceID;
        }
    }

    public class PmsSiteMasterRepo
    {
        public string save_SiteMaster(PmsSiteMasterDTO ObjPmsSiteMasterDTO)
        {
            return DataAccess.SaveMaster("PmsSiteMst", "nSiteNo", "vSiteName,nParentSiteNo,vWorkSpaceID,cStatusIndi,iModifyBy", ObjPmsSiteMasterDTO)?.ToString();
        }

        public int GetSiteChildCount(int id)
        {
            // Counts the sites whose parent is id; a result of 0 means the site has no children.
            return Convert.ToInt32(DataAccess.ExecuteScalar("SELECT COUNT(*) FROM PmsSiteMst WHERE nParentSiteNo = @id", new { id }));
        }

        public string Get_UserActivity(PmsGet_UserActivity ObjGet_UserActivity)
        {
            // Takes the activity with the highest nActivityNo. Convert.ToString turns a missing
            // row into an empty string.
            return Convert.ToString(DataAccess.ExecuteScalar("SELECT vActivity FROM PmsUserActivity WHERE iUserId = @iUserId ORDER BY nActivityNo DESC LIMIT 1", ObjGet_UserActivity));
        }

        public string Save_UserActivity(PmsSave_UserActivity ObjPmsSave_UserActivity)
        {
            // The insert and LAST_INSERT_ID run as one batch, so the id returned belongs to this
            // insert.
            return DataAccess.ExecuteScalar("INSERT INTO PmsUserActivity (iUserId, vActivity, dActivityOn) VALUES (@iUserId, @vActivity, NOW()); SELECT LAST_INSERT_ID();", ObjPmsSave_UserActivity).ToString();
        }
    }

    public class PmsScopeMasterRepo
    {
        public string Insert_UpdateScopeMaster(PmsScopeMasterDTO ObjPmsScopeMasterDTO)
        {
            return DataAccess.SaveMaster("PmsScopeMst", "nScopeNo", "iUserId,vWorkSpaceID,cStatusIndi,iModifyBy", ObjPmsScopeMasterDTO)?.ToString();
        }

        public DataTable GetScopeWiseProject()
        {
            return DataAccess.ExecuteDataTable("SELECT s.*, p.vProjectNo, p.vStudyCode FROM PmsScopeMst s LEFT JOIN PmsStudyMst p ON p.vWorkSpaceID = s.vWorkSpaceID ORDER BY s.nScopeNo");
        }

        public DataTable UpdateScopeWiseProject(PmsScopeMasterDTO ObjPmsScopeMaster)
        {
            // The save's return value is dropped, and the caller gets the whole scope list rather
            // than just the saved row.
            Insert_UpdateScopeMaster(ObjPmsScopeMaster);
            return GetScopeWiseProject();
        }
    }

    public class PmsRoleOperationMatrixRepo
    {
        public string save_RoleOperationMatrix(PmsRoleOperationMatrixDTO ObjPmsRoleOperationMatrixDTO)
        {
            // Returns "Saved" only if REPLACE affected a row. A null DTO short-circuits to null
            // before any SQL runs.
            return ObjPmsRoleOperationMatrixDTO != null && DataAccess.ExecuteNonQuery("REPLACE INTO PmsRoleOperationMatrix (vUserTypeCode, nOperationCode, cStatusIndi, iModifyBy, dModifyOn) VALUES (@vUserTypeCode, @nOperationCode, @cStatusIndi, @iModifyBy, NOW())", ObjPmsRoleOperationMatrixDTO) > 0 ? "Saved" : null;
        }
    }

    public class PmsOperationMasterRepo
    {
        public string save_OperationMaster(PmsOperationMasterDTO ObjPmsOperationMasterDTO)
        {
            return DataAccess.SaveMaster("PmsOperationMst", "nOperationCode", "vOperationName,vOperationPath,cStatusIndi,iModifyBy", ObjPmsOperationMasterDTO)?.ToString();
        }
    }

    public class PmsPeriodMasterRepo
    {
        public DataTable GetAllPmsPeriodMaster()
        {
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsPeriodMst ORDER BY vWorkSpaceID, iPeriod");
        }

        public int? InsertPmsPeriodMaster(PmsPeriodDTO ObjPmsPeriod)
        {
            // Returns SaveMaster's nullable int directly, where the other saves return text.
            return DataAccess.SaveMaster("PmsPeriodMst", "nPeriodNo", "vWorkSpaceID,iPeriod,vPeriodName,cStatusIndi,iModifyBy", ObjPmsPeriod);
        }
    }

    public class PmsProductArchiveMasterRepo
    {
    }
}
