/*
 * Adds a sponsor stamped with the current time, with status N unless one is given, and returns the
 * new row's number as text; a null DTO gives null.
 */
using BusinessDTO_LCS;

namespace BusinessOperation_LCS.Repository
{
    public class PmsSponserMasterRepo
    {
        public string InsertDataClientMaster(PmsSponserMasterDTO ObjPmsSponserMasterDTO)
        {
            return ObjPmsSponserMasterDTO == null ? null : DataAccess.ExecuteScalar("INSERT INTO PmsSponsorMst (vSponsorName, cStatusIndi, iModifyBy, dModifyOn) VALUES (@vSponsorName, IFNULL(@cStatusIndi, 'N'), @iModifyBy, NOW()); SELECT LAST_INSERT_ID();", ObjPmsSponserMasterDTO).ToString();
        }
    }
}
